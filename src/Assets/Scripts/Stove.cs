/*
 * Runs a stove that holds up to three pieces of firewood and can burn. Dropping a draggable object
 * adds wood, a hovering lighter that is burning sets the wood alight, and a click on a burning
 * stove clears the wood and puts the fire out. The wood count and fire flag are mirrored into
 * GameController and restored in Start. The fire's scale, light range and volume grow with the
 * count. Only one firewood sprite shows at a time, the one for the current count.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// dect if the firewood be placed
/// if the lighter is moved over it it turns on the fire on the stove .. 
/// </summary>
public class Stove : MonoBehaviour, IPointerClickHandler
{

    #region variables
    [SerializeField]
    SpriteRenderer[] _firewoods;

    [SerializeField]
    float _scaleForOneWood;
    [SerializeField]
    float _scaleForTwoWood;
    [SerializeField]
    float _scaleForThreeWood;

    [SerializeField]
    AudioClip _placeFirewoodInStoveSound;

    int _numberOfFirewoodSprites;
    ReceiveDropEffect _thisStoveDrop;
    ReceiveHoverEffect _thisStoveHover;
    int _numberOfFirewoodInStove;
    SpriteRenderer _fireInStove;
    Vector3 _scaledVector;
    bool _isOnFire;
    Light _fireLight;
    BoxCollider2D _thisBoxCollider2D;
    AudioSource _thisAudioSource;
    #endregion

    void Awake()
    {
        _thisStoveDrop = GetComponent<ReceiveDropEffect>();
        _thisStoveHover = GetComponent<ReceiveHoverEffect>();
        _numberOfFirewoodSprites = _firewoods.Length;
        // The fourth child must hold the fire's SpriteRenderer.
        _fireInStove = transform.GetChild(3).GetComponent<SpriteRenderer>();
        _fireLight = GetComponentInChildren<Light>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    void Start()
    {

        _thisStoveDrop.dropObjectEvent += PlacedFirewoodInStove;
        _thisStoveHover.hoverObjectEvent += SetFireToWoodOnStove;
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
        // All firewood sprites are hidden first, so that only the sprite for the stored count is
        // shown afterwards.
        ResetNumberOfFirewoodInStove();

        SetNumberOfFirewoodInStove(GameController.Instance.numberOfFirewoodsInStove);
        if (_numberOfFirewoodInStove > 0)
        {
            EnableFirewoodAtIndex(_numberOfFirewoodInStove - 1, true);

        }

        // The stored fire state is restored. TurnOnFire with a count of 0 sets a zero scale but
        // still enables the fire.
        _isOnFire = GameController.Instance.isFireInStoveOn;
        if (_isOnFire)
        {
            TurnOnFire(_numberOfFirewoodInStove);
        }
        else
        {
            TurnOffFire();
        }

    }


    void PlacedFirewoodInStove(GameObject go)
    {
        DragableObject newDragableObject = go.GetComponent<DragableObject>();
        // Any dropped object with a DragableObject counts as firewood. Once the count reaches 3,
        // further drops are ignored.
        if (newDragableObject != null && _numberOfFirewoodInStove < 3)
        {
            SetNumberOfFirewoodInStove(_numberOfFirewoodInStove + 1);
            _thisAudioSource.PlayOneShot(_placeFirewoodInStoveSound);
            EnableFirewoodAtIndex(_numberOfFirewoodInStove - 1, true);
            if (_isOnFire)
            {
                // Adding wood to a burning stove resizes the fire and calls Play again, which
                // restarts the crackle.
                TurnOnFire(_numberOfFirewoodInStove);
            }
        }
    }

    void SetFireToWoodOnStove(GameObject go, bool isOver)
    {
        if (isOver)
        {
            Lighter newLighter = go.GetComponent<Lighter>();
            // Lighting needs a burning lighter, at least one piece of wood and a fire that is not
            // already lit. It runs only when the pointer enters, and reads the Lighter component
            // straight from the hovering object.
            if (!_isOnFire && newLighter.IsFireOn && _numberOfFirewoodInStove > 0)
            {
                TurnOnFire(_numberOfFirewoodInStove);

            }
        }
    }

    void ResetNumberOfFirewoodInStove()
    {
        for (int i = 0; i < _numberOfFirewoodSprites; i++)
        {
            EnableFirewoodAtIndex(i, false);
        }
    }

    void EnableFirewoodAtIndex(int index, bool enable)
    {
        _firewoods[index].enabled = enable;
        // Enabling index i hides only i-1, and that disabling call does not recurse further.
        // Because wood is added one piece at a time after a full reset, exactly one sprite is
        // visible. For example, going from 2 to 3 shows index 2 and hides index 1, while index 0
        // was hidden earlier.
        if (enable && index > 0)
        {
            EnableFirewoodAtIndex(index - 1, false);
        }
    }

    void TurnOnFire(int numberOfFirewood)
    {
        // For example, two pieces give _scaleForTwoWood, range 30 and volume 0.2. Counts outside 1
        // to 3 give a zero scale but leave the light range and volume as they were.
        switch (numberOfFirewood)
        {
            case 1:
                _scaledVector = _scaleForOneWood * Vector3.one;
                _fireLight.range = 20;
                _thisAudioSource.volume = 0.1f;
                break;
            case 2:
                _scaledVector = _scaleForTwoWood * Vector3.one;
                _fireLight.range = 30;
                _thisAudioSource.volume = 0.2f;
                break;
            case 3:
                _scaledVector = _scaleForThreeWood * Vector3.one;
                _fireLight.range = 50;
                _thisAudioSource.volume = 0.3f;
                break;
            default:
                _scaledVector = Vector3.zero;
                break;
        }

        _fireInStove.transform.localScale = _scaledVector;

        SetFireTurnOn(true);
        _thisAudioSource.Play();

    }

    void TurnOffFire()
    {
        _scaledVector = Vector3.zero;
        _fireInStove.transform.localScale = _scaledVector;
        SetFireTurnOn(false);
        _thisAudioSource.Stop();
    }

    void SetFireTurnOn(bool turnOn)
    {
        _fireInStove.enabled = turnOn;
        _isOnFire = turnOn;
        _fireLight.enabled = turnOn;
        // The flag is written to GameController so that Start can restore it.
        GameController.Instance.isFireInStoveOn = turnOn;
    }

    /// <summary>
    /// deflating the stove if clicked on
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click on an unlit stove does nothing, so its wood stays in place.
        if (_isOnFire)
        {
            ResetNumberOfFirewoodInStove();
            SetNumberOfFirewoodInStove(0);
            TurnOffFire();
        }
    }

    void SetNumberOfFirewoodInStove(int number)
    {
        _numberOfFirewoodInStove = number;
        // The count is mirrored to GameController, which Start reads back.
        GameController.Instance.numberOfFirewoodsInStove = number;
    }

    void EnableCollider(bool enable)
    {
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }


}

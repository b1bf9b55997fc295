/*
 * Turns a draggable lighter on for as long as it is being dragged. Starting a drag shows the lit
 * sprite and the flame child, widens the collider and plays its audio. Ending the drag reverses
 * the sprite, flame, flag and collider. Candles and the stove read IsFireOn from their hover
 * handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// lighter starts to burn as soon as drag across the game scene
/// </summary>
public class Lighter : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{


    #region variables

    bool _isFireOn;
    SpriteRenderer _thisSpriteRenderer;
    SpriteRenderer _thisLighterFire;
    BoxCollider2D _thisBoxCollider2D;
    AudioSource _thisAudioSource;

    [SerializeField]
    Sprite _fireIsOn;
    [SerializeField]
    Sprite _fireIsOff;
    #endregion

    public bool IsFireOn
    {
        get { return _isFireOn; }
    }

    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        // The first child must carry the flame's SpriteRenderer. It stays hidden until a drag
        // begins.
        _thisLighterFire = transform.GetChild(0).GetComponent<SpriteRenderer>();
        _thisLighterFire.enabled = false;
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        EnableFire(true);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EnableFire(false);
    }


    void EnableFire(bool enable)
    {
        if (enable)
        {
            _thisSpriteRenderer.sprite = _fireIsOn;
            _thisLighterFire.enabled = true;
            _isFireOn = true;
            // The collider widens from 0.29 to 0.56 while lit, keeping the same height of 0.44.
            _thisBoxCollider2D.size = new Vector2(0.56f, 0.44f);
            _thisAudioSource.Play();

        }
        else
        {
            _thisSpriteRenderer.sprite = _fireIsOff;
            _thisLighterFire.enabled = false;
            _isFireOn = false;
            _thisBoxCollider2D.size = new Vector2(0.29f, 0.44f);

        }

    }


}

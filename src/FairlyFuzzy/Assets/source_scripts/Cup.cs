/*
 * Drinkable cup. It fills when it touches a water stream, or when a pour-liquid child hands it a
 * pitcher's colour, and it empties when clicked. When dropped on Fuzzy while full, it empties,
 * switches to its drinking sprite and hands itself to Fuzzy. Starting a new drag restores the
 * normal sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Cup : MonoBehaviour, IBeginDragHandler, IFuzzyActionOnDrop, IPointerClickHandler
{

    [SerializeField]
    private SpriteRenderer _thisCupContentRenderer;

    [SerializeField]
    private Sprite _normalCup, _drinkingCup;

    private bool _hasContentInCup;

    private AudioSource _thisAudioSource;

    private MovableObject _thisMovableObject;

    private SpriteRenderer _thisSpriteRenderer;
    private bool _isShowingDrinkingCup;


    /// <summary>
    /// Half-transparent white, used as the content tint when the cup is filled from water.
    /// </summary>
    private Color _waterColor = new Color(1f, 1f, 1f, 0.5f);

    void Awake()
    {
        _thisCupContentRenderer.enabled = false;
        _thisAudioSource = GetComponent<AudioSource>();
        _thisMovableObject = GetComponent<MovableObject>();
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _isShowingDrinkingCup = false;
    }


    void Start()
    {
        // Hands this cup to the MovableObject as its IFuzzyActionOnDrop handler, so DroppedOnFuzzy
        // is reached through that component.
        _thisMovableObject.SetDropOnFyzzy(this);
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (_hasContentInCup)
        {
            EnableContentInCup(false);
        }
    }

    /// <summary>
    /// Only a call for the movable object begin drag
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only the sprite is reverted here; the content flag stays as it is, since drinking
        // already emptied the cup.
        if (_isShowingDrinkingCup)
            SetCupToNormal(true);
    }

    public void EnableContentInCup(bool enable)
    {
        _thisCupContentRenderer.enabled = enable;
        // Renderer visibility and the flag always change together, so a visible content sprite
        // means the cup counts as full.
        _hasContentInCup = enable;
    }

    public void SetColorOfContent(Color colorToUse)
    {
        _thisCupContentRenderer.color = colorToUse;
    }

    public void PlayPourLiquidSound(bool play)
    {
        if (play)
        {
            _thisAudioSource.Play();
        }
        else
        {
            _thisAudioSource.Stop();
        }
    }

    public FuzzyOnDropAction DroppedOnFuzzy(Fuzzy fuzzy)
    {
        // An empty cup returns NoAction and keeps its sprite; a full one is emptied before Fuzzy
        // takes it.
        if (_hasContentInCup)
        {
            EnableContentInCup(false);
            SetCupToNormal(false);
            fuzzy.FuzzyHoldsACup(this);
            return FuzzyOnDropAction.Drink;
        }
        return FuzzyOnDropAction.NoAction;
    }

    public void SetCupToNormal(bool useNormal)
    {
        _thisSpriteRenderer.sprite = useNormal ? _normalCup : _drinkingCup;
        // Tracks the drinking sprite so that the next drag start knows to swap back.
        _isShowingDrinkingCup = !useNormal;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        var getWater = col.gameObject.GetComponentInParent<Water>();
        if (getWater != null)
        {
            SetColorOfContent(_waterColor);
            EnableContentInCup(true);
        }
    }
}

/*
 * Swaps a candle between an unlit and a lit sprite and switches its child light to match. The
 * hover component's event lights the candle when the hovering object's lighter is burning. A click
 * on a lit candle puts it out again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// if fire is on, set first sprite as off and on click on candle, set second candle sprite as lit if lighter is on ..
/// </summary>
public class Candles : MonoBehaviour, IPointerClickHandler
{


    #region variables
    [SerializeField]
    Sprite[] _candlesSprites;
    SpriteRenderer _thisSpriteRenderer;
    ReceiveHoverEffect _thisCandles;
    bool _isOnFire;
    Light _thisCandleLight;
    #endregion

    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisCandles = GetComponent<ReceiveHoverEffect>();
        _thisCandleLight = GetComponentInChildren<Light>();
    }

    void Start()
    {
        // The candle starts unlit before the hover handler is subscribed, so the sprite, the flag
        // and the light agree from the start.
        SetFireToCandle(false);
        _thisCandles.hoverObjectEvent += SetFireToCandle;
    }

    /// <summary>
    /// This is the hover callback. It acts only when the pointer enters (isOver true), and it reads
    /// the Lighter component straight from the hovering object.
    /// </summary>
    void SetFireToCandle(GameObject go, bool isOver)
    {
        if (isOver)
        {
            Lighter newLighter = go.GetComponent<Lighter>();
            if (newLighter.IsFireOn)
            {
                SetFireToCandle(true);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_isOnFire)
        {
            SetFireToCandle(false);
        }
    }

    /// <summary>
    /// Index 0 of the sprite array is the unlit candle and index 1 the lit one, so the array needs
    /// at least two entries. The flag and the light follow the same value, and the click handler
    /// reads that flag.
    /// </summary>
    void SetFireToCandle(bool setFire)
    {
        if (setFire)
        {
            _thisSpriteRenderer.sprite = _candlesSprites[1];
        }
        else
        {
            _thisSpriteRenderer.sprite = _candlesSprites[0];
        }

        _isOnFire = setFire;
        _thisCandleLight.enabled = setFire;
    }
}

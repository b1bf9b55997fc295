/*
 * Shows a snow sprite on the first child for a fixed time when the globe is dragged fast enough.
 * Update hides it again once that time has passed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SnowGloble : MonoBehaviour, IDragHandler
{

    private SpriteRenderer _snowSpriteRenderer;
    private bool _haveTriggeredSnow;

    [SerializeField]
    private float _snowAnimationTime;

    [SerializeField]
    private float _minimumDragDelta;

    private float _startTime;

    private float _absXValue, _absYValue;

    void Awake()
    {
        _snowSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        EnableSnow(false);
    }

    void Update()
    {
        if (_haveTriggeredSnow)
        {
            if (Time.time - _startTime > _snowAnimationTime)
                EnableSnow(false);
        }
    }

    private void EnableSnow(bool enable)
    {
        _snowSpriteRenderer.enabled = enable;
        _haveTriggeredSnow = enable;
    }


    public void OnDrag(PointerEventData eventData)
    {
        // Drags are ignored while snow is showing, so shaking cannot extend the effect.
        if (_haveTriggeredSnow) return;

        _absXValue = Mathf.Abs(eventData.delta.x);
        _absYValue = Mathf.Abs(eventData.delta.y);

        // The delta is the pointer movement since the last drag event. For example, with a minimum
        // of 5, a delta of (3, -7) triggers on the y axis.
        if (_absXValue > _minimumDragDelta || _absYValue > _minimumDragDelta)
        {
            _startTime = Time.time;
            EnableSnow(true);
        }
    }
}

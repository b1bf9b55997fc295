/*
 * Lets a book page be dragged past world X zero to turn it, squashing the page horizontally as it
 * moves. The two pages communicate through static events. Starting a drag draws this page above
 * the other one, and a completed turn hands the current scale to the opposite page so that page
 * grows back. A drag that ends short of the turn lets this page grow back to full width in Update.
 * Sprites and the spread counter come from the parent BedtimeStoryBook.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TurnPage : MonoBehaviour, IEndDragHandler, IBeginDragHandler, IDragHandler
{
    [SerializeField]
    private BedtimeStoryBook.PageSide _thisPageSide;
    [SerializeField]
    private float _dragingRange;
    [SerializeField]
    private float _turningBackSpeed;

    private Vector3 _draggingPosition;
    private float _draggingValue;
    private float _currentScale;
    private SpriteRenderer _thisSpriteRenderer;
    private BoxCollider2D _thisBoxCollider2D;
    private BedtimeStoryBook _thisBedtimeStoryBook;
    private bool _isDraggingOnThisPage;
    private bool _wasLastDraggingOnThisPageSide;

    private bool _shouldScalePageUp;

    private delegate void UpdateSortingOrder(BedtimeStoryBook.PageSide pageSide);
    /// <summary>
    /// These events are static, so every TurnPage instance subscribes to the same ones. OnDestroy
    /// removes the handlers so that destroyed pages are not called.
    /// </summary>
    private static event UpdateSortingOrder updateSortingOrderEvent;
    private delegate void ScalePage(BedtimeStoryBook.PageSide pageSide, float scaleValue);
    private static event ScalePage scalePageEvent;

    private void Awake()
    {
        _thisBedtimeStoryBook = GetComponentInParent<BedtimeStoryBook>();
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        // Starts true so that the first drag frame that has not passed the turn reloads the
        // current page sprite.
        _wasLastDraggingOnThisPageSide = true;
        updateSortingOrderEvent += UpdateThisPageSortingOrder;
        scalePageEvent += StartScalingUpPage;
    }

    private void OnDestroy()
    {
        updateSortingOrderEvent -= UpdateThisPageSortingOrder;
        scalePageEvent -= StartScalingUpPage;
    }

    void OnEnable()
    {
        SetScale(1);
    }

    private void Update()
    {
        if (_shouldScalePageUp)
        {
            _currentScale += _turningBackSpeed * Time.deltaTime;
            SetScale(_currentScale);
            // SetScale clamps to 1, so this equality is reached exactly and ends the animation.
            // For example, a speed of 2 grows the scale from 0.5 to 1 in a quarter second.
            if (_currentScale == 1)
            {
                _shouldScalePageUp = false;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        updateSortingOrderEvent(_thisPageSide);
        _shouldScalePageUp = false;
        _thisBedtimeStoryBook.PlaySound(_thisPageSide);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The turn is read from world X. For the right page with a range of 4, a pointer at x -2
        // gives -0.5, which means the page has passed the turn and is drawn at half width. The
        // left page negates X so that the same rule applies.
        _draggingPosition = Camera.main.ScreenToWorldPoint(eventData.position);

        if (_thisPageSide == BedtimeStoryBook.PageSide.RightPage)
        {
            _draggingValue = _draggingPosition.x / _dragingRange;
        }
        else
        {
            _draggingValue = (-_draggingPosition.x) / _dragingRange;
        }

        ChangePageWhileTurning(_draggingValue);
        SetScale(Mathf.Abs(_draggingValue));
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A release past the turn flips the spread, which reloads both page sprites. It then gives
        // the other page the current scale to grow back from, and restores this page at once.
        if (_draggingValue < 0)
        {
            _thisBedtimeStoryBook.FlipPages(_thisPageSide);
            scalePageEvent(_thisPageSide, _currentScale);
            SetScale(1);
        }
        else
        {
            _shouldScalePageUp = true;
        }
        _wasLastDraggingOnThisPageSide = true;
    }

    private void ChangePageWhileTurning(float draggingValue)
    {
        // The sprite is swapped only when the pointer changes side. Once past the turn, the page
        // shows the neighbouring spread's sprite; coming back, it shows the current sprite again.
        _isDraggingOnThisPage = draggingValue < 0;
        if (_isDraggingOnThisPage != _wasLastDraggingOnThisPageSide)
        {
            _wasLastDraggingOnThisPageSide = _isDraggingOnThisPage;
            SetSpriteForPage(_thisBedtimeStoryBook.GetSpriteForPage(_thisPageSide, _wasLastDraggingOnThisPageSide));
        }
    }

    private void UpdateThisPageSortingOrder(BedtimeStoryBook.PageSide pageSide)
    {
        _thisSpriteRenderer.sortingOrder = pageSide == _thisPageSide ? 3 : 2;
    }

    private void StartScalingUpPage(BedtimeStoryBook.PageSide pageSide, float scaleValue)
    {
        if(pageSide != _thisPageSide)
        {
            _currentScale = scaleValue;
            _shouldScalePageUp = true;
        }
    }

    private void SetScale(float scale)
    {
        _currentScale = Mathf.Clamp01(scale);
        transform.localScale = new Vector3(_currentScale, 1, 1);
    }

    public void SetSpriteForPage(Sprite newSprite)
    {
        if (_thisSpriteRenderer != null)
        {
            _thisSpriteRenderer.sprite = newSprite;
        }
    }

    public void EnableCollider(bool enable)
    {
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }

}

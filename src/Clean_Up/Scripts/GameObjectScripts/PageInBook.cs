/*
 * Turns book pages from a click or a horizontal swipe on a page sprite. Both are forwarded to the
 * parent BedtimeStoryBook's FlipPages with this page's side, so a right page moves the book
 * forward and a left page moves it back. The page's side can be read from outside, and its
 * collider and sprite can be set from outside.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PageInBook : MonoBehaviour, IEndDragHandler, IDragHandler, IPointerClickHandler
{
    [SerializeField]
    private BedtimeStoryBook.PageSide _thisPageSide;
    [SerializeField]
    private float _minimumDeltaValueForSwipe;
    private BoxCollider2D _thisBoxCollider2D;
    private SpriteRenderer _thisSpriteRenderer;
    private BedtimeStoryBook _thisBedtimeStoryBook;

    public BedtimeStoryBook.PageSide PageSideOfThisPage
    {
        get
        {
            return _thisPageSide;
        }
    }

    private void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisBedtimeStoryBook = GetComponentInParent<BedtimeStoryBook>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        _thisBedtimeStoryBook.FlipPages(_thisPageSide);
    }

    /// <summary>
    /// Kept empty because Unity's EventSystem sends end-drag events only to an object that handles
    /// drag. Without this handler, OnEndDrag would not fire.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        return;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        FlipPageIfSwiped(eventData.position.x - eventData.pressPosition.x);
    }

    /// <summary>
    /// The swipe is measured in screen pixels from press to release. A right swipe turns only a
    /// left page and a left swipe only a right page. For example, with a minimum of 50, pressing at
    /// x 300 and releasing at 240 gives -60, which flips only a right page.
    /// </summary>
    private void FlipPageIfSwiped(float xValue)
    {
        bool isSwipeToTheRight = xValue > 0;
        float swipeAbsoluteValue = Mathf.Abs(xValue);
        if (swipeAbsoluteValue >= _minimumDeltaValueForSwipe)
        {
            if (isSwipeToTheRight)
            {
                if (_thisPageSide == BedtimeStoryBook.PageSide.LeftPage)
                {
                    _thisBedtimeStoryBook.FlipPages(_thisPageSide);
                }
            }
            else
            {
                if (_thisPageSide == BedtimeStoryBook.PageSide.RightPage)
                {
                    _thisBedtimeStoryBook.FlipPages(_thisPageSide);
                }
            }
        }
    }

    public void EnableCollider(bool enable)
    {
        _thisBoxCollider2D.enabled = enable;
    }

    public void UpdateSpriteOnPage(Sprite newSprite)
    {
        _thisSpriteRenderer.sprite = newSprite;
    }
}

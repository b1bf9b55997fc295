/*
 * Drives a picture book that Fuzzy holds. The book's own sprite shows it closed, or open to the
 * front or side depending on the way Fuzzy faces. _allPages is read as pairs of left and right
 * page sprites, one pair per spread. FlipPages is called by the page objects after a click, a
 * swipe or a finished drag, and moves the spread counter within its bounds. UpdatePageGraphics
 * then sends the new sprites to the two turnable pages and to the two renderers beneath them,
 * which show the spreads further on. Each time the book is held it resets to the first spread.
 */
using UnityEngine;

public class BedtimeStoryBook : MonoBehaviour, IChangeSprite
{
    [SerializeField]
    private Sprite _bookClosed;
    [SerializeField]
    private Sprite _bookFrontReading;
    [SerializeField]
    private Sprite _bookSideReading;
    [SerializeField]
    private Sprite[] _allPages;
    [SerializeField]
    private TurnPage _rightPageToTurn;
    [SerializeField]
    private TurnPage _leftPageToTurn;
    [SerializeField]
    private SpriteRenderer _nextRightPage;
    [SerializeField]
    private SpriteRenderer _nextLeftPage;
    [SerializeField]
    private AudioClip _rightPageTurnSound;
    [SerializeField]
    private AudioClip _leftPageTurnSound;
    private int _highestValueForPageCounter;
    private int _pageCounter;
    private int _numberOfPages;
    private SpriteRenderer _thisSpriteRenderer;
    private ObjectWithActivity _thisObjectWithActivity;
    private AudioSource _thisAudioSource;
    private FuzzyDirection _lastUsedFuzzyDirection;

    public enum PageSide
    {
        LeftPage,
        RightPage
    }

    private void Awake()
    {
        // With 8 page sprites this gives 3, so the counter runs from 0 to 3 over the spreads
        // (0,1), (2,3), (4,5) and (6,7).
        _highestValueForPageCounter = _allPages.Length / 2 - 1;
        _numberOfPages = _allPages.Length;
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisObjectWithActivity = GetComponent<ObjectWithActivity>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        GetComponent<MovableObject>().SetChangeSprite(this);
        // Whenever ObjectWithActivity raises hidedActivity, the mirroring is reapplied from the
        // last stored facing.
        _thisObjectWithActivity.hidedActivity += UpdateGraphic;
    }

    /// <summary>
    /// Called through IChangeSprite when Fuzzy holds the book. The facing must be stored before
    /// UpdateGraphic runs, because it reads that value to mirror the book when Fuzzy faces Back.
    /// The activity button is offered only for a real drop.
    /// </summary>
    public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
    {
        _thisSpriteRenderer.sprite = fuzzy.LastUsedFuzzyDirection == FuzzyDirection.Front ?  _bookFrontReading : _bookSideReading;
        _lastUsedFuzzyDirection = fuzzy.LastUsedFuzzyDirection;
        UpdateGraphic();
        if(wasDropped)
        {
            _thisObjectWithActivity.ActiateActivityButtonFromFuzzy(fuzzy);
        }
        ResetBook();
    }

    public void ChangeSpriteOnRemove()
    {
        _thisSpriteRenderer.sprite = _bookClosed;
    }

    private void UpdateGraphic()
    {
        Vector3 scale = transform.localScale;
        scale.x = _lastUsedFuzzyDirection == FuzzyDirection.Back ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    private void ResetBook()
    {
        _pageCounter = 0;
        UpdatePageGraphics(_pageCounter);
    }


    public void PlaySound(PageSide pageSide)
    {
        if(pageSide == PageSide.RightPage)
        {
            _thisAudioSource.PlayOneShot(_rightPageTurnSound);
        }else
        {
            _thisAudioSource.PlayOneShot(_leftPageTurnSound);
        }
    }

    /// <summary>
    /// Returns the sprite a page shows while it is being turned. For counter 2, the right page
    /// gives index 5 now and 6 as next, and the left page gives 4 now and 3 as next.
    /// </summary>
    public Sprite GetSpriteForPage(PageSide pageSide, bool getNext)
    {
        int pageCopy = _pageCounter * 2;
        int currentIndex = pageCopy + 1;
        if (pageSide == PageSide.RightPage)
        {
            currentIndex += getNext ? 1 : 0;
            return _allPages[currentIndex];
        }

        pageCopy -= getNext ? 1 : 0;
        return _allPages[pageCopy];
    }

    public void FlipPages(PageSide pageSide)
    {
        int pageCounterCopy = _pageCounter;
        pageCounterCopy += pageSide == PageSide.RightPage ? 1 : -1;
        // Clamping means a turn past the first or last spread leaves the counter unchanged, but
        // the graphics are still refreshed.
        _pageCounter = Mathf.Clamp(pageCounterCopy, 0, _highestValueForPageCounter);
        UpdatePageGraphics(_pageCounter);
    }

    private void UpdatePageGraphics(int pageCounter)
    {
        int leftPageIndex = pageCounter * 2;
        int rightPageIndex = leftPageIndex + 1;

        _leftPageToTurn.SetSpriteForPage(_allPages[leftPageIndex]);
        _rightPageToTurn.SetSpriteForPage(_allPages[rightPageIndex]);

        // The left page can be turned only after the first spread, and the right page only before
        // the last one.
        _leftPageToTurn.EnableCollider(pageCounter > 0);
        _rightPageToTurn.EnableCollider(pageCounter < _highestValueForPageCounter);

        SetSpriteForNextPage(leftPageIndex, false);
        SetSpriteForNextPage(rightPageIndex, true);
    }


    /// <summary>
    /// Sets the renderers under the turnable pages to the sprite two indices away. With 8 sprites,
    /// right index 7 gives 9, which is clamped to 7; left index 0 gives -2, which is clamped to 0.
    /// </summary>
    private void SetSpriteForNextPage(int index, bool rightPage)
    {
        int valueToSet = 0;

        if (rightPage)
        {
            valueToSet = index + 2;
            if (valueToSet > _numberOfPages - 1)
            {
                valueToSet = _numberOfPages - 1;
            }

            _nextRightPage.sprite = _allPages[valueToSet];
        }
        else
        {
            valueToSet = index - 2;
            if (valueToSet < 0)
            {
                valueToSet = 0;
            }

            _nextLeftPage.sprite = _allPages[valueToSet];
        }
    }
}

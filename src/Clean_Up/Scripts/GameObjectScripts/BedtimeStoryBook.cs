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
        _highestValueForPageCounter = _allPages.Length / 2 - 1;
        _numberOfPages = _allPages.Length;
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisObjectWithActivity = GetComponent<ObjectWithActivity>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        GetComponent<MovableObject>().SetChangeSprite(this);
        _thisObjectWithActivity.hidedActivity += UpdateGraphic;
    }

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
        Vector3 _scale = transform.localScale;
        _scale.x = _lastUsedFuzzyDirection == FuzzyDirection.Back ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x);
        transform.localScale = _scale;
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

    public Sprite GetSpriteForPage(PageSide pageSide, bool getNext)
    {
        int _pageCopy = _pageCounter * 2;
        int _currentIndex = _pageCopy + 1;
        if (pageSide == PageSide.RightPage)
        {
            _currentIndex += getNext ? 1 : 0;
            return _allPages[_currentIndex];
        }

        _pageCopy -= getNext ? 1 : 0;
        return _allPages[_pageCopy];
    }

    public void FlipPages(PageSide pageSide)
    {
        int _pageCounterCopy = _pageCounter;
        _pageCounterCopy += pageSide == PageSide.RightPage ? 1 : -1;
        _pageCounter = Mathf.Clamp(_pageCounterCopy, 0, _highestValueForPageCounter);
        UpdatePageGraphics(_pageCounter);
    }

    private void UpdatePageGraphics(int pageCounter)
    {
        int _leftPageIndex = pageCounter * 2;
        int _righPageIndex = _leftPageIndex + 1;

        _leftPageToTurn.SetSpriteForPage(_allPages[_leftPageIndex]);
        _rightPageToTurn.SetSpriteForPage(_allPages[_righPageIndex]);

        _leftPageToTurn.EnableCollider(pageCounter > 0);
        _rightPageToTurn.EnableCollider(pageCounter < _highestValueForPageCounter);

        SetSpriteForNextPage(_leftPageIndex, false);
        SetSpriteForNextPage(_righPageIndex, true);
    }


    private void SetSpriteForNextPage(int index, bool rightPage)
    {
        int _valueToSet = 0;

        if (rightPage)
        {
            _valueToSet = index + 2;
            if (_valueToSet > _numberOfPages - 1)
            {
                _valueToSet = _numberOfPages - 1;
            }

            _nextRightPage.sprite = _allPages[_valueToSet];
        }
        else
        {
            _valueToSet = index - 2;
            if (_valueToSet < 0)
            {
                _valueToSet = 0;
            }

            _nextLeftPage.sprite = _allPages[_valueToSet];
        }
    }
}

/*
 * Shows one fuzzy as a UI icon that forwards pointer input to FuzzyPanelController. Pressing shows
 * the real fuzzy at the pressed world point, and releasing without a drag hides it again.
 * Beginning a drag hands the fuzzy to the panel controller and records its placement in the
 * current room. Each icon registers itself with the controller in Start, so the controller
 * instance must exist by then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragFuzzyIcon : MonoBehaviour,
    IBeginDragHandler,
    IDragHandler,
    IPointerDownHandler,
    IPointerUpHandler

{
    [SerializeField]
    private FuzzyName _nameOfThisFuzzy;

    private Vector3 _clickedPosition;

    private Image _thisImage;

    /// <summary>
    /// Set when a drag begins and cleared on pointer up, so OnPointerUp can tell a tap from a drag.
    /// </summary>
    private bool _startedDraggingThisIcon;

    public bool isEmpty;

    private CanvasGroup _thisCanvasGroup;

    public FuzzyName NameOfThisFuzzy { get { return _nameOfThisFuzzy; } }

    // Use this for initialization
    void Awake()
    {
        _thisImage = GetComponent<Image>();
        _thisCanvasGroup = GetComponent<CanvasGroup>();
        _startedDraggingThisIcon = false;
    }

    void Start()
    {
        FuzzyPanelController.Instance.AddFuzzyIcon(_nameOfThisFuzzy, this);
    }

    public void SetSprite(Sprite newSprite)
    {
        _thisImage.sprite = newSprite;
    }

    public void SetColor(Color newColor)
    {
        _thisImage.color = newColor;
    }

    public void EnableCollider(bool enable)
    {
        // Toggles raycast blocking on the CanvasGroup; with false the icon stops receiving pointer
        // events.
        _thisCanvasGroup.blocksRaycasts = enable;
    }

    #region Mouse
    public void OnPointerDown(PointerEventData eventData)
    {
        _clickedPosition = GameController.Instance.ConvertScreenToWorldCoordinate(eventData.position);
        FuzzyPanelController.Instance.ShowRealFuzzyThenClickedOnIconAtPosition(_nameOfThisFuzzy, _clickedPosition);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_startedDraggingThisIcon)
        {
            FuzzyPanelController.Instance.EnableFuzzy(false, _nameOfThisFuzzy);
        }

        _startedDraggingThisIcon = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _startedDraggingThisIcon = true;
        FuzzyPanelController.Instance.StartedDraggingFuzzyFromIcon(this, _nameOfThisFuzzy, eventData);

        // saving the last location of this fuzzy
        GameController.Instance.SetPlacementOfFuzzyToCurrentRoom(_nameOfThisFuzzy);
    }

    /// <summary>
    /// Left empty, but implementing IDragHandler is what lets the EventSystem pick this icon as the
    /// drag target, so OnBeginDrag is raised.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

    }
    #endregion
}

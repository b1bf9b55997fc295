/*
 * Turns pointer events on one dial button into calls on the parent Phone. Pressing shows this
 * button's marker and reports its value through TriggerColliderEvent. While any button is pressed,
 * the phone's pressedButtonEvent keeps only the matching button's collider enabled. Dragging feeds
 * world positions to the phone so it rotates the disk, and ending the drag asks it to turn back. A
 * trigger contact marks the release zone, and letting go while inside it dials this button's
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// lock the button movest wih circle childs .. 
/// by movest with the click on one button the order saves the number and shows it 
/// </summary>
public class DialButton : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IPointerUpHandler, IEndDragHandler
{

    #region variables
    [SerializeField]
    int _thisButtonValue;

    [SerializeField]
    float _stopAngel;

    Vector3 _draggingPosition;
    SpriteRenderer _thisDraggingMarker;
    CircleCollider2D _thisCircleCollider2D;
    float _buttonAngel;
    Phone _thisPhone;
    bool _isInsideReleaseZone;

    #endregion

    void Awake()
    {
        _thisPhone = GetComponentInParent<Phone>();
        _thisDraggingMarker = GetComponent<SpriteRenderer>();
        _thisCircleCollider2D = GetComponent<CircleCollider2D>();
        // This is the button's angle around the dial's local origin, computed once from its
        // resting local position and passed on every drag.
        _buttonAngel = DraggingAngel(transform.localPosition);
    }

    void Start()
    {

        _thisPhone.pressedButtonEvent += UpdateColliderOnButtons;
        _thisDraggingMarker.enabled = false;
    }

    # region Implementing interface IBeginDragHandler,IDragHandler,IEndDragHandler,IPointerDownHandler,IPointerUpHandler

    public void OnPointerDown(PointerEventData eventData)
    {
        PressingDialButton(true);

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PressingDialButton(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        _draggingPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        // The z value is zeroed because ScreenToWorldPoint keeps the camera's depth, and the dial
        // works in the 2D plane.
        _draggingPosition.z = 0;
        _thisPhone.DragDialDiskToRotate(_draggingPosition, _buttonAngel, _stopAngel);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _thisPhone.SetToTurnBack();
    }

    #endregion

    /// <summary>
    /// aktivate objects on pointer down event 
    /// set up the colliders, show the point and dialled numbers
    /// </summary>
    /// <param name="isPressing">If set to <c>true</c> is pressing.</param>
    void PressingDialButton(bool isPressing)
    {
        _thisDraggingMarker.enabled = isPressing;
        _thisPhone.TriggerColliderEvent(isPressing, _thisButtonValue);
        // The number is dialled only if the pointer is released while the trigger reports the
        // release zone. The flag is cleared first, so a single contact dials at most once.
        if (!isPressing && _isInsideReleaseZone)
        {
            _isInsideReleaseZone = false;
            _thisPhone.DialNumber(_thisButtonValue);
        }

    }

    /// <summary>
    /// Returns degrees counterclockwise from the +x axis, in the range -180 to 180. For example,
    /// local position (0, 1) gives Atan2(1, 0) = π/2, which is 90 degrees.
    /// </summary>
    float DraggingAngel(Vector3 dragingPoint)
    {
        return Mathf.Atan2(dragingPoint.y,dragingPoint.x) * 180f / Mathf.PI;
    }

    void UpdateColliderOnButtons(bool isPressing,int buttonValue)
    {
        // While a button is pressed, only the button whose value matches keeps its collider. When
        // isPressing is false, every button's collider is enabled again.
        EnableCollider(!isPressing || buttonValue == _thisButtonValue);
    }

    void EnableCollider(bool enable)
    {
        _thisCircleCollider2D.enabled = enable;
    }

    void OnTriggerEnter2D(Collider2D Col)
    {       
            // Any trigger contact counts as reaching the release zone, whatever the other collider
            // is.
            _isInsideReleaseZone = true;
                   _thisPhone.ReachedEndOfDialDisk();
    }

    void OnTriggerExit2D(Collider2D Col)
    {
        _isInsideReleaseZone = false;
    }

}

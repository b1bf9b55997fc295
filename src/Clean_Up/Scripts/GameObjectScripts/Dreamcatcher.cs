/*
 * Makes a draggable dreamcatcher snap to one of two fixed world positions when it is released,
 * chosen by its height at that moment. Once a drag has started, it also tells its MovableObject to
 * ignore deselection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(MovableObject))]
public class Dreamcatcher : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    [SerializeField]
    private Vector3 _topPosition;
    [SerializeField]
    private Vector3 _bottomPosition;
    [SerializeField]
    [Tooltip("if the Y coordinate is Above or equal to this value, then the Dreamcatcher will snap to the Top Position.\nOtherwise snap to the Bottom Position")]
    private float _separationCoordinateInYaxe;
    private MovableObject _thisMovableObject;

    private void Awake()
    {
        _thisMovableObject = GetComponent<MovableObject>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _thisMovableObject.shouldIgnoreDeselect = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float yValue = transform.position.y;
        // A Y exactly on the separation value counts as top. With a separation of 2.0, releasing
        // at 2.0 snaps to the top and releasing at 1.99 snaps to the bottom.
        if(yValue >= _separationCoordinateInYaxe)
        {
            transform.position = _topPosition;
        }else
        {
            transform.position = _bottomPosition;
        }
    }
}

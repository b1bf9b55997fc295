/*
 * Acts as a drop target that snaps a dragged MovableObject into this container when the object
 * allows it. The object keeps its x position, is moved to this container's y plus an offset, and
 * is given this container's sorting layer. If the container is a door, its doors' sorting is
 * raised above the object. Its collider follows the global collider event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaceMovableObjectsInside : MonoBehaviour, IDropHandler
{
  [SerializeField]
  private float _offsetYCoordinate;

  [SerializeField]
  private bool _isThisObjectADoor;

  [SerializeField]
  private SortingLayers _placeObjectsInThisLayerThenPlaced;
  
  private ObjectWithDoor _thisObjectDoor;
  
  private int _sortingIndex;
  
  private BoxCollider2D _thisBoxCollider2D;
  
  void Awake()
  {
    if (_isThisObjectADoor)
    {
      _thisObjectDoor = GetComponentInParent<ObjectWithDoor>();
    }

    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
  }

  void Start()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
  }
  
  public void OnDrop(PointerEventData eventData)
  {
    // A drop of anything without a MovableObject, or one that cannot be placed inside, is ignored.
    MovableObject movableObject = eventData.pointerDrag.GetComponent<MovableObject>();
    if (movableObject != null)
    {
      if (movableObject.CanBePlacedInsideObject)
      {
        movableObject.shouldIgnoreDeselect = true;
        float xPosition = movableObject.gameObject.transform.position.x;

        // z is forced to 0, and only y is snapped, to the container's y plus _offsetYCoordinate.
        Vector3 position = new Vector3(xPosition, transform.position.y + _offsetYCoordinate, 0.0f);
        movableObject.gameObject.transform.position = position;

        movableObject.SetSortingForRenderers(_placeObjectsInThisLayerThenPlaced, true);

        movableObject.isPlacedInsideObject = true;
        GameController.Instance.PlayRandomPlaceObjectSound();

        if (_isThisObjectADoor)
        {
          _sortingIndex = GameController.Instance.GetObjectSortingIndex(false);
          // For example, if the index is 4, this passes 5 and ObjectWithDoor sets the doors to
          // order 6.
          _thisObjectDoor.UpdateSortingForDoors(_sortingIndex + 1);
        }
      }
    }
  }

  private void EnableCollider(bool enable)
  {
    if (_thisBoxCollider2D != null)
    {
      _thisBoxCollider2D.enabled = enable;
    }
  }
}

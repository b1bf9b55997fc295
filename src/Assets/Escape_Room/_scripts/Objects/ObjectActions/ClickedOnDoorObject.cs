/*
 * Forwards each click on a door part, tagged Main or Second in the inspector, to the
 * ObjectWithDoor on this object or a parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickedOnDoorObject : MonoBehaviour, IPointerClickHandler {

  public enum DoorType
  {
    Main,
    Second
  }

  [SerializeField]
  private DoorType _thisDoorType;

  private ObjectWithDoor _thisObjectWithDoor;
  
  private void Awake()
  {
     _thisObjectWithDoor= GetComponentInParent<ObjectWithDoor>();
  }

  #region INTERFACE

  public void OnPointerClick(PointerEventData eventData)
  {
    _thisObjectWithDoor.ClickedOnDoor(_thisDoorType);
  }

  #endregion
}

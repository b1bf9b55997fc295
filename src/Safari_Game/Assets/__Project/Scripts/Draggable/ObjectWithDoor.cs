/*
 * Runs an object with one or two doors, each drawn as an open and a closed sprite whose colliders
 * follow which sprite is visible. Awake caches the colliders, and fetches the second door's
 * colliders only for DoubleDoor. Start closes both doors, subscribes to the global collider event
 * and applies a sorting index from GameController. ClickedOnDoor toggles the chosen door and plays
 * a sound. UpdateSortingForDoors only ever raises the doors' sorting order.
 */
using UnityEngine;

public class ObjectWithDoor : MonoBehaviour
{
  public enum ObjectType
  {
    SingleDoor,
    DoubleDoor
  }

  [SerializeField]
  private ObjectType _thisObjectType;

  [SerializeField]
  private SpriteRenderer _mainDoorOpen;

  [SerializeField]
  private SpriteRenderer _secondDoorOpen;

  [SerializeField]
  private SpriteRenderer _mainDoorClosed;

  [SerializeField]
  private SpriteRenderer _secondDoorClosed;

  [SerializeField]
  private AudioClip _openSound;

  [SerializeField]
  private AudioClip _closeSound;

  private BoxCollider2D _mainDoorOpenCollider;
  private BoxCollider2D _mainDoorClosedCollider;
  
  private BoxCollider2D _secondDoorOpenCollider;
  private BoxCollider2D _secondDoorClosedCollider;
  
  private AudioSource _thisAudioSource;
  
  private bool _isMainDoorOpen;
  private bool _isSecondDoorOpen;

  [SerializeField]
  private int _lastUsedIndex;

  void Awake()
  {
    InitDoor();
  }
  
  // Use this for initialization
	void Start () 
  {
    // Doors always start closed, whatever state they were in before.
    _isMainDoorOpen = false;
    _isSecondDoorOpen = false;
    
    UpdateMainDoorSprite(_isMainDoorOpen);
    UpdateSecondDoorSprite(_isSecondDoorOpen);

    GameController.Instance.changeObjectCollidersEvent += EnableColliders;

    int sortingIndex = GameController.Instance.GetObjectSortingIndex(false);
    UpdateSortingForDoors(sortingIndex);
	}

  private void InitDoor()
  {
    _mainDoorOpenCollider = _mainDoorOpen.GetComponent<BoxCollider2D>();
    _mainDoorClosedCollider = _mainDoorClosed.GetComponent<BoxCollider2D>();
    
    // For SingleDoor the second-door colliders stay null, so the second-door code either checks
    // the type or checks for null.
    if (_thisObjectType == ObjectType.DoubleDoor)
    {
      _secondDoorOpenCollider = _secondDoorOpen.GetComponent<BoxCollider2D>();
      _secondDoorClosedCollider = _secondDoorClosed.GetComponent<BoxCollider2D>();
    } 

    _thisAudioSource = GetComponent<AudioSource>();
  }
  
  private void UpdateMainDoorSprite(bool isOpen)
  {
    _mainDoorOpen.enabled = isOpen;
    _mainDoorOpenCollider.enabled = isOpen;

    _mainDoorClosed.enabled = !isOpen;
    _mainDoorClosedCollider.enabled = !isOpen;
  }
  
  private void UpdateSecondDoorSprite(bool isOpen)
  {
    if (_thisObjectType == ObjectType.DoubleDoor)
    {
      _secondDoorOpen.enabled = isOpen;
      _secondDoorOpenCollider.enabled = isOpen;

      _secondDoorClosed.enabled = !isOpen;
      _secondDoorClosedCollider.enabled = !isOpen;
    }
  }
  
  public void UpdateSortingForDoors(int sortingIndex)
  {
    // For example, with _lastUsedIndex at 5, a call with 7 sets every door sprite to order 8 and
    // stores 8. A later call with 6 or 8 then changes nothing.
    if (sortingIndex > _lastUsedIndex)
    {
      _mainDoorOpen.sortingOrder = sortingIndex + 1;
      _mainDoorClosed.sortingOrder = sortingIndex + 1;

      if (_thisObjectType == ObjectType.DoubleDoor)
      {
        _secondDoorOpen.sortingOrder = sortingIndex + 1;
        _secondDoorClosed.sortingOrder = sortingIndex + 1;
      }

      _lastUsedIndex = sortingIndex + 1;
    }
  }

  /// <summary>
  /// For a SingleDoor, Second still flips the flag and plays a sound, but UpdateSecondDoorSprite
  /// changes no sprite.
  /// </summary>
  public void ClickedOnDoor(ClickedOnDoorObject.DoorType type)
  {
    switch (type)
    {
      case ClickedOnDoorObject.DoorType.Main:
        ChangeMainDoor();
        break;
      
      case ClickedOnDoorObject.DoorType.Second:
        ChangeSecondDoor();
        break;
    }
  }
  
  private void ChangeMainDoor()
  {
    _isMainDoorOpen = !_isMainDoorOpen;
    // The sound is chosen after the flip, so a door that has just opened plays _openSound.
    _thisAudioSource.PlayOneShot(_isMainDoorOpen ? _openSound : _closeSound);
    
    UpdateMainDoorSprite(_isMainDoorOpen);
  }
 
  private void ChangeSecondDoor()
  {
    _isSecondDoorOpen = !_isSecondDoorOpen;
    _thisAudioSource.PlayOneShot(_isSecondDoorOpen ? _openSound : _closeSound);
    
    UpdateSecondDoorSprite(_isSecondDoorOpen);
  }
  
  private void EnableColliders(bool enable)
  {
    // Re-enabling restores only the collider of the sprite each door is currently showing;
    // disabling turns off all of them.
    if (enable)
    {
      EnableMainDoorCollider(true, _isMainDoorOpen);
      EnableMainDoorCollider(false, !_isMainDoorOpen);

      if (_thisObjectType == ObjectType.DoubleDoor)
      {
        EnableSecondDoorCollider(true, _isSecondDoorOpen);
        EnableSecondDoorCollider(false, !_isSecondDoorOpen);
      }
    }
    else
    {
      EnableMainDoorCollider(true, false);
      EnableMainDoorCollider(false, false);

      if (_thisObjectType == ObjectType.DoubleDoor)
      {
        EnableSecondDoorCollider(true, false);
        EnableSecondDoorCollider(false, false);
      }
    }
  }
  
  /// <summary>
  /// open selects the open or closed collider, and enable is the value written to it.
  /// </summary>
  private void EnableMainDoorCollider(bool open, bool enable)
  {
    if (open)
    {
      if (_mainDoorOpenCollider != null)
      {
        _mainDoorOpenCollider.enabled = enable;
      }
    }
    else
    {
      if (_mainDoorClosedCollider != null)
      {
        _mainDoorClosedCollider.enabled = enable;
      }
    }
  }
  
  private void EnableSecondDoorCollider(bool open, bool enable)
  {
    if (open)
    {
      if (_secondDoorOpenCollider != null)
      {
        _secondDoorOpenCollider.enabled = enable;
      }
    }
    else
    {
      if (_secondDoorClosedCollider != null)
      {
        _secondDoorClosedCollider.enabled = enable;
      }
    }
  }
}

/*
 * Makes a scene item that can be picked up. Dragging moves it to the MovedObject sorting layer
 * with its collider off. On release it falls at a fixed speed until its trigger touches a collider
 * carrying SetLayerOnCollision, which chooses its final sorting layer. Drop targets change the
 * outcome by calling ResetPosition, PlaceObjectInBasket or PlacedObjectOnFuzzy during the drag;
 * these set flags that DeselectObject and ObjectLanded read to skip the fall or the landing sound.
 * A drag that starts from a basket or a Fuzzy first moves the object back under the current room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovableObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  [HideInInspector]
  public bool shouldIgnoreDeselect;

  public bool isPlacedInsideObject;

  [HideInInspector]
  public bool isAllowedToBeDragged;


  private bool _wasPlacedInOtherObject;
  [SerializeField]
  private bool _canBePlacedInsideObjects;

  [SerializeField]
  private bool _ignoreColliderEvent;

  private RendererSorter[] _theseRenderers;

  private int _numberOfSpriteRenderers;
  private BoxCollider2D _thisBoxCollider2D;
  private Vector3 _startPosition;
  /// <summary>
  /// Fall speed is in units per second: at 60 frames per second, each frame moves about 5 × 0.0167
  /// ≈ 0.083 units down.
  /// </summary>
  private float _fallSpeed = 5f;
  private bool _shouldFall;
  private Vector3 _fallVector;
  private bool _isBeingDragged;

  private SetLayerOnCollision _lastUsedSetLayerOnCollision;
  private ColliderSwitch _thisColliderSwitch;


  private IFuzzyActionOnDrop _droppedOnFuzzy;
  private IChangeSprite _changeSprite;

  private Fuzzy _placedOnFuzzy;

  /// <summary>
  /// Set when a drag starts and cleared at the first landing, so only one landing sound plays per
  /// drag.
  /// </summary>
  private bool _haveBeenDraggedBefore;

  public bool CanBePlacedInsideObject
  {
    get { return _canBePlacedInsideObjects; }
  }

  public Fuzzy ThisObjectIsHoldByFuzzy
  {
    get { return _placedOnFuzzy; }
  }


	// Use this for initialization
	void Awake ()
	{
	  _theseRenderers = GetComponentsInChildren<RendererSorter>();
	  _numberOfSpriteRenderers = _theseRenderers.Length;
	  _thisBoxCollider2D = GetComponent<BoxCollider2D>();
	  _thisColliderSwitch = GetComponentInChildren<ColliderSwitch>();
	  shouldIgnoreDeselect = false;
	  _shouldFall = false;
	  _isBeingDragged = false;
	  isAllowedToBeDragged = true;

	  _fallVector = new Vector3(0, -_fallSpeed, 0);
	}

	// Use this for initialization
	void Start ()
	{
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    GameController.Instance.draggingObjectEvent += UpdateColliderIfPlacedInside;
    UpdateStartPosition();
  }

  void OnEnable()
  {
    // Cleared on each enable, so a landing right after re-enabling plays no sound.
    _haveBeenDraggedBefore = false;
  }

	// Update is called once per frame
	void Update ()
	{
	  if (_shouldFall)
	  {
	    transform.Translate(_fallVector*Time.deltaTime);

	    // The fall also stops once the object is below world y = -5.3, even if it touched nothing.
	    if (transform.position.y < -5.3f)
	    {
	      _shouldFall = false;
	    }
	  }
	}

  public void SetDropOnFyzzy(IFuzzyActionOnDrop dropOnFuzzy)
  {
    _droppedOnFuzzy = dropOnFuzzy;
  }

  public void SetChangeSprite(IChangeSprite changeSprite)
  {
    _changeSprite = changeSprite;
  }


  #region INTERFACES

  public void OnBeginDrag(PointerEventData eventData)
  {
    if (isAllowedToBeDragged)
    {
      // A basket or Fuzzy holds the object as a child, so it is first re-parented to the room and
      // released from the Fuzzy before the drag moves it.
      CheckIfObjectWasPlacedOnSomething();
      SelectObject();
      UpdateStartPosition();

      _haveBeenDraggedBefore = true;
    }
  }

  public void OnDrag(PointerEventData eventData)
  {
    if (isAllowedToBeDragged)
    {
      transform.position = GameController.Instance.ConvertScreenToWorldCoordinate(eventData.position);
    }
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    DeselectObject();
  }

  #endregion


  public void SetSortingForRenderers(SortingLayers sortingLayer, bool useNewIndex)
  {
    for (int i = 0; i < _numberOfSpriteRenderers; i++)
    {
      _theseRenderers[i].SetStortingLayerForSpriteRendererUsingNewIndex(sortingLayer, useNewIndex);
    }
  }

  public void SetSortingForRenderersWithIndex(SortingLayers sortingLayer, int newIndex)
  {
    for (int i = 0; i < _numberOfSpriteRenderers; i++)
    {
      _theseRenderers[i].SetStortingLayerForSpriteRendererUsingSpecificIndex(sortingLayer, newIndex);
    }
  }

  private void CheckIfObjectWasPlacedOnSomething()
  {
    if (_wasPlacedInOtherObject)
    {
      PlaceObjectAtPosition(transform.position);
    }
  }

  public void PlaceObjectAtPosition(Vector3 pos)
  {
    transform.rotation = Quaternion.identity;
    transform.parent = GameController.Instance.SetObjectToCurrentRoom();
    transform.position = pos;

    transform.localScale = new Vector3(1.6f, 1.6f, 1f);

    EnableCollider(true);

    if (_placedOnFuzzy != null)
    {
      _placedOnFuzzy.RemoveObjectFromFuzzy();
      _placedOnFuzzy = null;

      if(_changeSprite != null)
        _changeSprite.ChangeSpriteOnRemove();
    }
  }

  private void SelectObject()
  {
    EnableCollider(false);
    _isBeingDragged = true;
    GameController.Instance.SetObjectToBeingDragged(true);
    SetSortingForRenderers(SortingLayers.MovedObject, false);
    _shouldFall = false;
    shouldIgnoreDeselect = false;
    isPlacedInsideObject = false;
    _wasPlacedInOtherObject = false;
    EnableTriggerCollider(true);
  }

  private void DeselectObject()
  {
    _isBeingDragged = false;
    GameController.Instance.SetObjectToBeingDragged(false);
    EnableCollider(true);
    // SelectObject cleared this flag, so only a ResetPosition or PlacedObjectOnFuzzy call during
    // this drag keeps the object from falling.
    if (!shouldIgnoreDeselect)
    {
      _shouldFall = true;
    }
  }

  private void UpdateStartPosition()
  {
    _startPosition = transform.position;
  }

  public void EnableCollider(bool enable)
  {
    if (_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable && !_ignoreColliderEvent;
  }


  private void UpdateColliderIfPlacedInside(bool isDragging)
  {
    // Only objects sitting in a basket react: their collider is off while draggingObjectEvent
    // reports true and back on when it reports false.
    if (isPlacedInsideObject)
    {
      EnableCollider(!isDragging);
    }
  }

  public void ResetPosition()
  {
    shouldIgnoreDeselect = true;
    transform.position = _startPosition;
  }

  private void EnableTriggerCollider(bool enable)
  {
    if(_thisColliderSwitch != null)
      _thisColliderSwitch.AllowColliderToBeEnable(enable);
  }

  public void PlaceObjectInBasket(Transform newParent)
  {
    transform.parent = newParent;
    _wasPlacedInOtherObject = true;
    isPlacedInsideObject = true;

    // Index 0 means each child renderer's order becomes just its own added offset on the GUIObject
    // layer.
    SetSortingForRenderersWithIndex(SortingLayers.GUIObject, 0);
  }

  public FuzzyOnDropAction PlacedObjectOnFuzzy(Fuzzy fuzzy)
  {
    // Marks the object as held so DeselectObject skips the fall and ObjectLanded skips the landing
    // sound. The trigger collider is turned off through ColliderSwitch.
    shouldIgnoreDeselect = true;
    _wasPlacedInOtherObject = true;
    _placedOnFuzzy = fuzzy;
    EnableTriggerCollider(false);

    UpdateObjectForChangeSprite(true);

    if(_droppedOnFuzzy != null)
      return _droppedOnFuzzy.DroppedOnFuzzy(fuzzy);

    return FuzzyOnDropAction.NoAction;
  }

  public void UpdateObjectForChangeSprite(bool wasDropped)
  {
    if (_changeSprite != null)
      _changeSprite.ChangeSpriteUpdate(_placedOnFuzzy, wasDropped);
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    ObjectLanded(other);
  }

  void OnTriggerStay2D(Collider2D other)
  {
    // OnTriggerStay2D fires every physics step while overlapping, so a fall that starts on a
    // surface stops at once; _haveBeenDraggedBefore keeps the sound to one play.
    ObjectLanded(other);
  }

  private void ObjectLanded(Collider2D other)
  {
    _lastUsedSetLayerOnCollision = other.GetComponent<SetLayerOnCollision>();
    // Colliders without SetLayerOnCollision, and surfaces flagged UseFuzzyCollision, are ignored
    // here and do not stop the fall.
    if (!_isBeingDragged && _lastUsedSetLayerOnCollision != null && !_lastUsedSetLayerOnCollision.UseFuzzyCollision)
    {
      _shouldFall = false;
      if (_haveBeenDraggedBefore && !_wasPlacedInOtherObject)
      {
        _haveBeenDraggedBefore = false;
        GameController.Instance.PlayRandomPlaceObjectSound();
        _lastUsedSetLayerOnCollision.ObjectMadeCollision();
        
        SortingLayers newSortingLayer = _lastUsedSetLayerOnCollision.GetSortingLayer;
        // With useNewIndex true, each renderer takes a fresh index from GameController and reports
        // it back.
        SetSortingForRenderers(newSortingLayer, true);
      }
    }
  }
}

/*
 * Holds the settings of a trigger that other code reads: its sorting layer, whether fuzzy
 * collision applies, and which fuzzy type. ObjectMadeCollision notifies any subscribers, and the
 * collider follows the global collider event.
 */
using UnityEngine;

public class SetLayerOnCollision : MonoBehaviour
{
  public delegate void ObjectCollision();

  public ObjectCollision objectCollisionEvent;
  
  [SerializeField]
  private bool _useFuzzyCollision;
  
  [SerializeField]
  private SortingLayers _thisTriggerBelongsToLayer;
  
  [SerializeField]
  private FuzzyCollisionType _thisTypeOfFuzzyCollision;
  
  private Collider2D _thisCollider2D;

  void Awake()
  {
    _thisCollider2D = GetComponent<Collider2D>();
  }

  void Start()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
  }

  public SortingLayers GetSortingLayer
  {
    get { return _thisTriggerBelongsToLayer; }
  }

  public FuzzyCollisionType GetFuzzyCollisionType
  {
    get { return _thisTypeOfFuzzyCollision; }
  }
  
  public bool UseFuzzyCollision 
  {
    get { return _useFuzzyCollision; }
  }
  
  public void ObjectMadeCollision()
  {
    // The check skips the call when no subscriber is attached.
    if (objectCollisionEvent != null)
    {
      objectCollisionEvent();
    }
  }

  private void EnableCollider(bool enable)
  {
    if (_thisCollider2D != null)
    {
      _thisCollider2D.enabled = enable;
    }
  }
}

/*
 * Gates a BoxCollider2D with two switches, GameController's collider event and a local allowance
 * set through AllowColliderToBeEnable. The collider is on only when both allow it.
 */
using UnityEngine;

public class ColliderSwitch : MonoBehaviour {

  private BoxCollider2D _thisBoxCollider2D;
  private bool _isAllowedToBeEnabled;

  private void Awake()
  {
    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
  }

  // Use this for initialization
  void Start ()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    // Until Start runs, the allowance is false.
    _isAllowedToBeEnabled = true;
  }
  
  private void EnableCollider(bool enable)
  {
    if (_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable && _isAllowedToBeEnabled;
  }

  public void AllowColliderToBeEnable(bool cenBeEnabled)
  {
    _isAllowedToBeEnabled = cenBeEnabled;
    EnableCollider(_isAllowedToBeEnabled);
  }
}

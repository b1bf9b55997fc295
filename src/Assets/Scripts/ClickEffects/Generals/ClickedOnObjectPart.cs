using UnityEngine;
using UnityEngine.EventSystems;

public class ClickedOnObjectPart : MonoBehaviour, IPointerClickHandler {

	private BoxCollider2D _thisBoxCollider2D;

	// Used for the special case of the photo frame
	[SerializeField] private bool _shouldIgnoreColliderCallback;

	public delegate void Clicked();
	public event Clicked clickedEvent;

    void Awake() {
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Use this for initialization
    void Start() {
        // Make sure to make all colliders enabled or not depending on their states
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    private void EnableCollider(bool enable)
    {
        // The ignore flag leaves the collider in its current state when the game controller
        // toggles object colliders.
        if (_thisBoxCollider2D != null && !_shouldIgnoreColliderCallback)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        // The null check covers the case where nothing has subscribed, since raising an empty
        // event would throw.
        if (clickedEvent != null) {
            clickedEvent();
        }
    }
}

/*
 * Plays the door's open animation on pointer press and, on click, closes it and changes to the
 * Intro room. Its collider follows the game controller's object-collider event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OutsideDoor : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {

	private Animator _thisAnimator;
	private BoxCollider2D _thisBoxCollider2D;

	void Awake () {
		_thisAnimator = GetComponentInChildren<Animator>();
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
	}

	// Use this for initialization
	void Start () {
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
	}

	public void OnPointerDown(PointerEventData eventData) {
		_thisAnimator.SetBool("Open", true);
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		_thisAnimator.SetBool("Open", false);
		// A click is raised only when press and release land on this object.
		GameController.Instance.ChangeRoom(RoomName.Intro);
	}

	private void EnableCollider(bool enable) {
		if (_thisBoxCollider2D != null) {
			_thisBoxCollider2D.enabled = enable;
		}
	}
}

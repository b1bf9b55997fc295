/*
 * Handles a door between rooms: clicking opens it to change room, hovering with a dragged fuzzy
 * opens it, and dropping onto it moves the dragged fuzzy and changes room. Opening only sets the
 * animator's Open flag, and DoorHasOpen later runs whichever callback the triggering event stored.
 * Locked doors change room only in the premium version; otherwise they show the premium page and
 * close again.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Door : MonoBehaviour, IDropHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

	[SerializeField] private MovingDirectionThroughDoor _thisDoorMovingDirection;
	public enum MovingDirectionThroughDoor {
		Up,
		Down,
		Left,
		Right
	}

	/// <summary>
	/// Holds the action for DoorHasOpen; it is assigned by OnPointerClick or OnPointerEnter before
	/// the door opens.
	/// </summary>
	private delegate void OpenDoor();
    OpenDoor openDoorCallback;

	[SerializeField] private RoomName _thisDoorGoesToRoom;

	[SerializeField] private AudioClip _openDoorSound;
	[SerializeField] private AudioClip _closeDoorSound;

	[SerializeField] private bool _isThisDoorLocked;
	[SerializeField] private GameObject _premiumPage;

	[SerializeField] private bool _ignoreSortingUpdate;

	private Animator _doorAnimatior;

    /// <summary>
    /// Tracks the last Open flag applied; room changes go ahead only while it is true.
    /// </summary>
    private bool _isThisDoorOpen;

	private BoxCollider2D _thisBoxCollider2D;

	private AudioSource _thisAudioSource;

	private SpriteRenderer _thisSpriteRenderer;

	// LIFETIME

	void Awake() {
		_doorAnimatior = GetComponentInChildren<Animator>();
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
		_thisAudioSource = GetComponent<AudioSource>();
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Start() {
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
		TriggerOpenDoorAnimation(false);

		// Locked doors in the free version start with the premium page hidden until a room change
		// is attempted.
		if(_isThisDoorLocked && !GameController.Instance.IsPremiumVersion) {
			_premiumPage.SetActive(false);
		}
	}

	// [OPEN/CLOSE DOOR]

    public void TriggerOpenDoorAnimation(bool open) {
        // While any object is being dragged, the door state does not change.
        if (!GameController.Instance.IsOneOrMoreObjectBeingDragged) {
			if(!_ignoreSortingUpdate)
				_thisSpriteRenderer.sortingOrder = GameController.Instance.GetObjectSortingIndex(false) + 10;
            _doorAnimatior.SetBool("Open", open);
            _isThisDoorOpen = open;
        }
    }

	public void PlayOpenDoorSoundEffect() {
		PlayDoorSound(true);
	}


	public void PlayCloseDoorSoundEffect() {
		PlayDoorSound(false);
	}

	private void PlayDoorSound(bool playOpenSound) {
		if(_thisAudioSource != null) {
			_thisAudioSource.clip = playOpenSound ? _openDoorSound : _closeDoorSound;
			// A random pitch between 0.8 and 1.2 varies each play.
			_thisAudioSource.pitch = Random.Range(0.8f, 1.2f);
			_thisAudioSource.Play();
		}
	}

	public void DoorHasOpen() {
		// Runs the callback chosen by the last click or hover: ChangeRoom or DoNothing.
		openDoorCallback();
	}

    // [EVENTS]

    public void OnPointerClick(PointerEventData eventData) {
        if (GameController.Instance.canClickOnDoors) {
            openDoorCallback = ChangeRoom;
            TriggerOpenDoorAnimation(true);
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if (GameController.Instance.IsOneOrMoreFuzzyBeingDragged) {
            openDoorCallback = DoNothing;
            TriggerOpenDoorAnimation(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (GameController.Instance.IsOneOrMoreFuzzyBeingDragged) {
            TriggerOpenDoorAnimation(false);
        }
    }

    public void OnDrop(PointerEventData eventData) {
        ChangeRoomAndSetPosition();
    }

    private void ChangeRoom() {
        if (_isThisDoorOpen) {
            if (!_isThisDoorLocked || GameController.Instance.IsPremiumVersion) {
                GameController.Instance.ChangeRoom(_thisDoorGoesToRoom);
            }

			// Runs even after a room change, but it only acts on locked doors in the free version,
			// where it shows the page and closes the door.
			ShowPremiumPageInFreeVersion();
        }
    }

    private void ChangeRoomAndSetPosition() {
        if (_isThisDoorOpen) {
            if (!_isThisDoorLocked || GameController.Instance.IsPremiumVersion) {
                // The fuzzy's position is set before the room changes.
                FuzzyPanelController.Instance.SetPositionForLastDraggedFuzzy(_thisDoorMovingDirection, _thisDoorGoesToRoom);
                GameController.Instance.ChangeRoom(_thisDoorGoesToRoom);
            }

			ShowPremiumPageInFreeVersion();
        }
    }

	private void ShowPremiumPageInFreeVersion() {
		if(_isThisDoorLocked && !GameController.Instance.IsPremiumVersion) {
			_premiumPage.SetActive(true);
			TriggerOpenDoorAnimation(false);
		}
	}

    private void DoNothing() {
        // Do nothing
    }

	private void EnableCollider(bool enable) {
		if (_thisBoxCollider2D != null)
		{
			_thisBoxCollider2D.enabled = enable;
		}
	}
}

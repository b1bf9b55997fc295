/*
 * Shows the current room's picture in a frame. Start reads the room's picture ID and loads its big
 * and small sprites, and when the frame's activity is triggered the frame hands itself to the game
 * controller.
 */
using UnityEngine;


public class FrameWithPicture : MonoBehaviour {

	[SerializeField] private SpriteRenderer _smallPictureSpriteRenderer;
	[SerializeField] private SpriteRenderer _bigPictureSpriteRenderer;

	private ObjectWithActivity _thisObjectWithActivity;

	[SerializeField] private int _idForThisPicture;

	void Awake () {
		_thisObjectWithActivity = GetComponent<ObjectWithActivity>();
		_thisObjectWithActivity.triggeredActivity += PictureSelected;
	}

	// Use this for initialization
	void Start () {
		// Replaces any inspector value with the room's stored ID.
		_idForThisPicture = GameController.Instance.GetPictureIDForCurrentRoom();
		GetPictureForThisFrame(_idForThisPicture);
	}

	// Methods

	public void GetPictureForThisFrame(int index) {
		_bigPictureSpriteRenderer.sprite = GameController.Instance.GetBigPictureWithID(index);
		_smallPictureSpriteRenderer.sprite = GameController.Instance.GetSmallPictureWithID(index);
		
		// Stores the index back, so a later call changes the room's saved picture.
		GameController.Instance.SetPictureIDForCurrentRoom(index);
	}

	private void PictureSelected() {
		GameController.Instance.SelectFrameWithPicture(this);
	}
}

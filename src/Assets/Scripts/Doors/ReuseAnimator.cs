using UnityEngine;


/// <summary>
/// These empty receivers take the door animation events on objects that reuse the door animation
/// without a Door.
/// </summary>
public class ReuseAnimator : MonoBehaviour {

	// Method to be called from animation
	public void PlayOpenDoorSoundEffect () {
		// Do nothing
	}

	// Method to be called from animation
	public void DoorHasOpen () {
		// Do nothing
	}
}

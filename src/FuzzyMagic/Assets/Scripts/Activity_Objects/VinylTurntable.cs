/*
 * Holds at most one vinyl record and plays that record's color-specific music when switched on. A
 * dropped record is snapped to the offset position if the slot is free, or sent back with
 * ResetPosition if it is taken. Dragging the occupying record, announced by VinylRecord's static
 * event, frees the slot. Occupancy and record color are mirrored in GameController and read back
 * in Start. Switching on raises turnOnVinylEvent and plays the starting sound, then starts the
 * music after the sound's length; Update switches the player once the music has run its length.
 */
using UnityEngine;
using System.Collections;

public class VinylTurntable : MonoBehaviour {

	public delegate void TurnOnVinyl(FuzzyColor fuzzyColor, bool turnOn);
	public static event TurnOnVinyl turnOnVinylEvent;

	public delegate void PlayingMusic(bool isPlaying);
	public static event PlayingMusic playingMusicEvent;

	[SerializeField]
	private Vector3 _offsetPosition;

	private ReceiveDropEffect _thisVinylTurntable;

	/// <summary>
	/// With no record in the slot, switching the player only toggles the on and off sprites, and no
	/// event or sound is raised.
	/// </summary>
	private bool _isAVinylRecordOnTurnTable;
	private bool _isTurntablePlayerOn;
	private BoxCollider2D _thisBoxCollider2D;
	private FuzzyColor _colorOfLastPlacedVinylRecord;

	private AudioSource _thisAudioSource;

	[SerializeField]
	private SpriteRenderer _turntablePlayerOn;
	[SerializeField]
	private SpriteRenderer _turntablePlayerOff;
	[SerializeField]
	private ClickedOnObjectPart _clickedOnPlayerOn;
	[SerializeField]
	private ClickedOnObjectPart _clickedOnPlayerOff;



	[SerializeField]
	private AudioClip _vinylStartingSound;
	[SerializeField]
	private AudioClip _redVinylMusic;
	[SerializeField]
	private AudioClip _greenVinylMusic;
	[SerializeField]
	private AudioClip _blueVinylMusic;
	[SerializeField]
	private AudioClip _yellowVinylMusic;

	private float _vinylStartingSoundLength;

	/// <summary>
	/// These three fields form a timer that Update polls. For example, music started at 10 s with a
	/// 30 s clip toggles the player once Time.time passes 40 s.
	/// </summary>
	private bool _isPlayingMusic;
	private float _startTimeOfPlayingMusic;
	private float _lengthOfCurrentMusic;

	void Awake(){
		_thisVinylTurntable = GetComponent<ReceiveDropEffect>();
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
		_thisAudioSource = GetComponent<AudioSource>();
	}

	void Start () {
		_thisVinylTurntable.dropObjectEvent += PlaceVinylRecordOnTurntable;

		StopMusic();


		_isAVinylRecordOnTurnTable = GameController.Instance.hasTurnTableAVinylOnIt;
		if(_isAVinylRecordOnTurnTable){
			_colorOfLastPlacedVinylRecord = GameController.Instance.colorOfVinylOnTurnTable;
		}

		_clickedOnPlayerOn.clickedEvent += SwitchTurntablePlayer;
		_clickedOnPlayerOff.clickedEvent += SwitchTurntablePlayer;
		UpdateTurntablePlayerSprite();
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
		VinylRecord.startedDraggingVinylEvent += CheckIfMovedVinylRecordWasTheLastUsed;

		_vinylStartingSoundLength = _vinylStartingSound.length;
		_isPlayingMusic = false;
	}

	void OnDestroy(){
		GameController.Instance.changeObjectCollidersEvent -= EnableCollider;
		VinylRecord.startedDraggingVinylEvent -= CheckIfMovedVinylRecordWasTheLastUsed;
	}

	void Update(){
		if(_isPlayingMusic && ((Time.time - _startTimeOfPlayingMusic) > _lengthOfCurrentMusic)){
			SwitchTurntablePlayer();
		}
	}

	/// <summary>
	/// The slot is marked full only after the record is positioned, told it is on the turntable,
	/// and its color is saved locally and in GameController.
	/// </summary>
	private void PlaceVinylRecordOnTurntable(GameObject go){
		if(_isAVinylRecordOnTurnTable){
			go.GetComponent<VinylRecord>().ResetPosition();
		}else{			
			go.transform.position = transform.position + _offsetPosition;
			VinylRecord record = go.GetComponent<VinylRecord>();
			record.PlacedOnTurntable();
			_colorOfLastPlacedVinylRecord = record.ColorOfThisVinylRecord;
			GameController.Instance.colorOfVinylOnTurnTable = _colorOfLastPlacedVinylRecord;
			UpdateRecordOnTurntable(true);
		}
	}

	private void CheckIfMovedVinylRecordWasTheLastUsed(FuzzyColor currentColor){
		if(_isAVinylRecordOnTurnTable){
			if(currentColor == _colorOfLastPlacedVinylRecord){
				UpdateRecordOnTurntable(false);
			}
		}
	}

	private void SwitchTurntablePlayer(){
		TurnOnTurntablePlayer(!_isTurntablePlayerOn);
	}

	/// <summary>
	/// The coroutine is started and stopped by name, because StopCoroutine with a string only finds
	/// coroutines started with the same string. Turning off stops a pending start before stopping
	/// the music.
	/// </summary>
	private void TurnOnTurntablePlayer(bool turnOn){
		_isTurntablePlayerOn = turnOn;
		if(_isAVinylRecordOnTurnTable){
			turnOnVinylEvent(_colorOfLastPlacedVinylRecord, _isTurntablePlayerOn);
			if(_isTurntablePlayerOn){
				_thisAudioSource.PlayOneShot(_vinylStartingSound);
				StartCoroutine("WaitAndPlayMusic");
			}else{
				StopCoroutine("WaitAndPlayMusic");
				StopMusic();
			}
		}
		UpdateTurntablePlayerSprite();
	}

	/// <summary>
	/// The player is checked again after the wait, because it may have been switched off during the
	/// starting sound.
	/// </summary>
	IEnumerator WaitAndPlayMusic(){
		yield return new WaitForSeconds(_vinylStartingSoundLength);
		if(_isTurntablePlayerOn){
			PlayMusic(_colorOfLastPlacedVinylRecord);
		}
	}

	private void UpdateTurntablePlayerSprite(){
		_turntablePlayerOn.enabled = _isTurntablePlayerOn;
		_turntablePlayerOff.enabled = !_isTurntablePlayerOn;
		if(_isAVinylRecordOnTurnTable){
			_turntablePlayerOn.sortingOrder = GameController.Instance.GetObjectSortingIndex(false) + 1;
		}
	}

	private void EnableCollider(bool enable){
		if(_thisBoxCollider2D != null){
			_thisBoxCollider2D.enabled = enable;
		}
	}

	#region Audio
	private void PlayMusic(FuzzyColor fuzzyColor){
		// Only Red, Green, Blue and Yellow assign a clip and its length, and that length drives
		// the Update timer.
		switch(fuzzyColor){
			case FuzzyColor.Red:
				_thisAudioSource.clip = _redVinylMusic;
				_lengthOfCurrentMusic = _redVinylMusic.length;
				break;
			case FuzzyColor.Green:
				_thisAudioSource.clip = _greenVinylMusic;
				_lengthOfCurrentMusic = _greenVinylMusic.length;
				break;
			case FuzzyColor.Blue:
				_thisAudioSource.clip = _blueVinylMusic;
				_lengthOfCurrentMusic = _blueVinylMusic.length;
				break;
			case FuzzyColor.Yellow:
				_thisAudioSource.clip = _yellowVinylMusic;
				_lengthOfCurrentMusic = _yellowVinylMusic.length;
				break;
		}
		
		_thisAudioSource.Play();
		_isPlayingMusic = true;
		_startTimeOfPlayingMusic = Time.time;
		if(playingMusicEvent != null)
			playingMusicEvent(true);
	}

	private void StopMusic(){
		_thisAudioSource.Stop();
		_isPlayingMusic = false;
		_lengthOfCurrentMusic = 0.0f;
		if(playingMusicEvent != null)
			playingMusicEvent(false);
	}
	#endregion

	private void UpdateRecordOnTurntable(bool isOnTurnTable){
		_isAVinylRecordOnTurnTable = isOnTurnTable;
		GameController.Instance.hasTurnTableAVinylOnIt = isOnTurnTable;
	}

}

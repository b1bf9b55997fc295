using UnityEngine;
using System.Collections;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class Phone : MonoBehaviour, IChangeSprite {

	private enum FuzzyPhoneNumber{
		English = 4411,
		Spanish = 3459,
		Chinese = 8620,
		Russian = 7921,
		Italian = 3915,
		French = 3306
	}
		
	public delegate void PressedButton(bool pressing, int buttonValue);
	public PressedButton pressedButtonEvent;

	[SerializeField]
	private Transform _dialDiskTransform;

	[SerializeField]
	private SpriteRenderer _dialMarker;

	[SerializeField]
	private SpriteRenderer _phoneReciever;

	[SerializeField]
	private float _turningBackSpeed;

	[SerializeField]
	private DialNumber[] _allDialNumbers;

	private int _countOfNumbersThatCanBeCalled;

	private bool _shouldTurnBack;

	private float _currentAngelTurningBack;

	private int[] _dialedNumbers;
	private int _dialedNumberIndexCounter;
	private ObjectWithActivity _thisObjectWithActivity;

	[SerializeField]
	private ResetButton _thisResetButton;

	private CircleCollider2D _dialMarkerCollider;
	private AudioSource[] _theseAudioSources;

	[Header("Sounds")]
	[SerializeField]
	private AudioClip _draggingDialDiskSound;
	[SerializeField]
	private AudioClip _turningBackSound;
	[SerializeField]
	private AudioClip _reachedEndSound;
	[SerializeField]
	private AudioClip[] _talkingToFuzziesSounds;

	private bool _havePlayedDialingSound;

	#region Setup

	void Awake(){
		_dialMarkerCollider = _dialMarker.GetComponent<CircleCollider2D>();
		_thisObjectWithActivity = GetComponent<ObjectWithActivity>();
		_theseAudioSources = GetComponents<AudioSource>();
	}

	void Start () {
		_shouldTurnBack = false;
		_havePlayedDialingSound = false;
		InitDialNumbers();
		GetComponent<MovableObject>().SetChangeSprite(this);
		_thisResetButton.resetEvent += ResetDialedNumbers;
		EnableDialMarker(true);
	}

	void Update(){
		// Turn back disk
		if(_shouldTurnBack){
			if(_currentAngelTurningBack < 360.0f){
				_currentAngelTurningBack += _turningBackSpeed*Time.deltaTime;
				TurnDialDiskToAngel(_currentAngelTurningBack);				
			}
			else{
				_shouldTurnBack = false;
				TurnDialDiskToAngel(0.0f);
				StopSoundEffect();
			}
		}
	}

	void InitDialNumbers(){
		_dialedNumbers = new int[4];
		_dialedNumberIndexCounter = 0;

		for(int i = 0; i < 4; i++){
			UpdateDialNumbersText(i, -1);
		}
	}

	public void EnableDialMarker(bool enable){
		_dialMarker.enabled = enable;
		_dialMarkerCollider.enabled = enable;
	}

	#endregion
		
	#region Turning back

	public void SetToTurnBack(){
		_shouldTurnBack = true;
		_havePlayedDialingSound = false;
		_currentAngelTurningBack = _dialDiskTransform.eulerAngles.z;
		PlaySoundEffect(_turningBackSound, 0.5f, false);
	}
	#endregion

	#region Collider Functions

	public void TriggerColliderEvent(bool isPressing, int buttonValue){
		pressedButtonEvent(isPressing, buttonValue);
	}
	#endregion

	#region Dragging
	public void DragDialDiskToRotate (Vector3 pos, float buttonAngel, float stopAngel)
	{
		CheckIfDialingInCorrectArea(CalculateDraggingAngel(pos, buttonAngel), stopAngel);
	}

	private float CalculateDraggingAngel (Vector3 dragingPoint, float buttonAngel)
	{
		return Mathf.Atan2 (dragingPoint.y, dragingPoint.x) * 180 / Mathf.PI - buttonAngel;
	}

	private void CheckIfDialingInCorrectArea(float angel, float stopAngel){
		float clampedAngel = angel + 360.0f;
		if(clampedAngel > 360.0f){
			clampedAngel -= 360.0f;
		}
		if(clampedAngel <= 360.0f && clampedAngel >= stopAngel){
			if(!_havePlayedDialingSound){
				_havePlayedDialingSound = true;
				PlaySoundEffect(_draggingDialDiskSound, 0.5f, true);
			}
			TurnDialDiskToAngel(angel);					
		}
	}
	#endregion

	#region Turning Disk
	private void TurnDialDiskToAngel(float angel){
		_dialDiskTransform.eulerAngles  = new Vector3(0.0f, 0.0f, angel);
	}
	#endregion
	#region Dialing
	public void DialNumber(int dialNumberValue){
		if(_dialedNumberIndexCounter < 4){
			_dialedNumbers[_dialedNumberIndexCounter] = dialNumberValue;
			UpdateDialNumbersText(_dialedNumberIndexCounter, dialNumberValue);
			_dialedNumberIndexCounter++;
		}
		
		if(_dialedNumberIndexCounter == 4){
			PlayPhoneConversationWithFuzzy(ConvertPhoneNumberToFuzzy(_dialedNumbers));
		}
	}

	private void UpdateDialNumbersText(int index, int value){
		_allDialNumbers[index].SetDialedNumber(value);
	}

	private FuzzyPhoneNumber ConvertPhoneNumberToFuzzy(int[] phoneNumber){
		int fuzzyNumber = phoneNumber[0]*1000 + phoneNumber[1]*100 + phoneNumber[2]*10 + phoneNumber[3];
		return (FuzzyPhoneNumber)fuzzyNumber;
	}

	private void PlayPhoneConversationWithFuzzy(FuzzyPhoneNumber fpn){
		TriggerColliderEvent(true, -1);
		switch(fpn){
			case FuzzyPhoneNumber.English:
				PlayFuzzySpeak(_talkingToFuzziesSounds[0], 1.0f);
				break;
			case FuzzyPhoneNumber.Spanish:
				PlayFuzzySpeak(_talkingToFuzziesSounds[1], 1.0f);
				break;
			case FuzzyPhoneNumber.Chinese:
				PlayFuzzySpeak(_talkingToFuzziesSounds[2], 1.0f);
				break;
			case FuzzyPhoneNumber.Russian:
				PlayFuzzySpeak(_talkingToFuzziesSounds[3], 1.0f);
				break;
			case FuzzyPhoneNumber.Italian:
				PlayFuzzySpeak(_talkingToFuzziesSounds[4], 1.0f);
				break;
			case FuzzyPhoneNumber.French:
				PlayFuzzySpeak(_talkingToFuzziesSounds[5], 1.0f);
				break;
			default:
				PlayFuzzySpeak(_talkingToFuzziesSounds[6], 1.0f);
				break;
		}
	}

	private void ResetDialedNumbers(){

		// Problem, if one hit Reset button but the dial disk wasn't turning back, the number was missaligned -> fixed
		if(_dialedNumberIndexCounter > 3){
			_dialedNumberIndexCounter = 3;
		}

		for (int i = _dialedNumberIndexCounter; i >= 0; i--) {
			UpdateDialNumbersText(i, -1);
		}
		_dialedNumberIndexCounter = 0;

		// Ending conversation
		_theseAudioSources[0].clip = null;
		_theseAudioSources[1].clip = null;
	}
	#endregion

	#region Sounds
	public void ReachedEndOfDialDisk(){
		PlaySoundEffect(_reachedEndSound, 0.5f, true);
	}
	#endregion

	#region Handle Sprite Change
	public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped){
		if(wasDropped){
			_thisObjectWithActivity.ActiateActivityButtonFromFuzzy(fuzzy);
		}
		EnablePhoneRecieverSprite(false);
		ResetDialedNumbers();
	}

	public void ChangeSpriteOnRemove(){
		EnablePhoneRecieverSprite(true);
	}

	private void EnablePhoneRecieverSprite(bool enable){
		_phoneReciever.enabled = enable;
	}
	#endregion

	#region Audio

	private void PlaySoundEffect(AudioClip clip, float volume, bool asOneShot){
		if(asOneShot){
			_theseAudioSources[0].PlayOneShot(clip, volume);
		}else{			
			_theseAudioSources[0].clip = clip;
			_theseAudioSources[0].volume = volume;
			_theseAudioSources[0].Play();
		}
	}

	private void StopSoundEffect(){
		_theseAudioSources[0].Stop();
	}

	private void PlayFuzzySpeak(AudioClip clip, float volume){
		_theseAudioSources[1].clip = clip;
		_theseAudioSources[1].volume = volume;
		_theseAudioSources[1].Play();

		StartCoroutine(WaitAndReset(clip.length));
	}

	IEnumerator WaitAndReset(float waitingTime){
		yield return new WaitForSeconds(waitingTime);
		TriggerColliderEvent(false, -1);
		ResetDialedNumbers();
	}
	#endregion
}

/*
 * Rocks the horse for a fixed time when clicked: the Animator stays disabled until a click, runs
 * for _rockingAnimationTime seconds, and is then disabled again with the audio stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class RockingHorse : MonoBehaviour, IPointerClickHandler {

	[SerializeField]
	private float _rockingAnimationTime;

	private Animator _thisAnimator;

	private float _startTime;
	private bool _isRocking;
	private AudioSource _thisAudioSource;

	void Awake () {
		_thisAnimator = GetComponent<Animator>();
		_thisAudioSource = GetComponent<AudioSource>();
		_thisAnimator.enabled = false;
		_isRocking = false;
	}

	/// <summary>
	/// Every click resets _startTime, so clicking while rocking extends the rocking, e.g. a 2 s
	/// time clicked at 5 s and 6 s stops after 8 s.
	/// </summary>
	void Update () {
		if(_isRocking && (Time.time - _startTime > _rockingAnimationTime)){
			EnableRockingHorse(false);
		}
	}

	public void PlayRockingHorseSound(){
		_thisAudioSource.Play();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		EnableRockingHorse(true);
	}

	private void EnableRockingHorse(bool enable){
		_isRocking = enable;
		_thisAnimator.enabled = enable;
		if(enable){
			_startTime = Time.time;
		}else{
			_thisAudioSource.Stop();
		}
	}
}

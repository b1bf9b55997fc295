/*
 * Toggles a lamp on click: the child light and the sprite switch together, a sound plays, and the
 * new state is stored in the game controller under the lamp's name. Start restores that stored
 * state without sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;


[RequireComponent(typeof(AudioSource))]
public class Lamp : MonoBehaviour, IPointerClickHandler {

	[SerializeField] private AudioClip _turnLightOnOffSound;
	[SerializeField] private float _changeInPitchForSound;

	[SerializeField] private LampName _nameOfThisLamp;

	[SerializeField] private Sprite _turnedOn;
	[SerializeField] private Sprite _turnedOff;

	private Light _thisLampLight;
	private AudioSource _thisAudioSource;
	private SpriteRenderer _thisSpriteRenderer;

	private bool _isTurnedOn;

	void Awake () {
		_thisLampLight = GetComponentInChildren<Light>();
		_thisAudioSource = GetComponent<AudioSource>();
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
	}

	// Use this for initialization
	void Start () {
		// Pitch offset; for example, 0.1 gives pitch 1.1.
		_thisAudioSource.pitch = 1f + _changeInPitchForSound;
		ChangeLightState(GameController.Instance.GetLampTurnedOn(_nameOfThisLamp));
	}

	// [LAMP]

	public void OnPointerClick (PointerEventData eventData)
	{
		UpdateLight(!_isTurnedOn);
	}

	private void UpdateLight(bool turnOn) {
		ChangeLightState(turnOn);
		
		_thisAudioSource.PlayOneShot(_turnLightOnOffSound);
		
		GameController.Instance.SetLampTurnedOn(_nameOfThisLamp, turnOn);
	}

	/// <summary>
	/// Changes visuals and state only, with no sound or saving, so Start can use it to restore the
	/// lamp.
	/// </summary>
	private void ChangeLightState(bool turnOn) {
		_thisLampLight.enabled = turnOn;
		_thisSpriteRenderer.sprite = turnOn ? _turnedOn : _turnedOff;

		_isTurnedOn = turnOn;
	}
}

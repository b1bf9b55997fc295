/*
 * Runs a dishwasher's working-lights animation for a fixed time after its button part is clicked.
 * A sound plays on start, Update checks the elapsed time each frame, and an off sprite is shown
 * once the time runs out.
 */
using UnityEngine;

public class Dishwash : MonoBehaviour
{

    [SerializeField]
    private Sprite _turnOffSprite;

    [SerializeField]
    private ClickedOnObjectPart _turnOnButton;

    [SerializeField]
    private float _turnOnWorkingLightsRunTime;

    private float _startWorkingLightsTime;

    private bool _shouldRunWorkingLights;

    private Animator _thisAnimator;

    private SpriteRenderer _workingLightRenderer;

    [SerializeField]
    private AudioClip _workingSound;

    private AudioSource _thisAudioSource;


    void Awake ()
    {
        _thisAnimator = GetComponentInChildren<Animator>();
        // The lights renderer sits on the same object as the child Animator.
        _workingLightRenderer = _thisAnimator.gameObject.GetComponent<SpriteRenderer>();
        _thisAudioSource = GetComponent<AudioSource>();
        
    }

    void Start ()
    {
        _turnOnButton.clickedEvent += StartAnimation;
        EnableAnimation(false);
    }
	
    void Update()
    {
        if (_shouldRunWorkingLights)
        {
            if (Time.time - _startWorkingLightsTime > _turnOnWorkingLightsRunTime)
                EnableAnimation(false);
        }
    }

    void StartAnimation()
    {
        // A click while the lights are already running resets the timer and replays the sound. For
        // example, with a run time of 5 and a click at 10 s, the lights go off on the first frame
        // after 15 s.
        _startWorkingLightsTime = Time.time;
        EnableAnimation(true);
    }


    void EnableAnimation(bool enable)
    {
        _shouldRunWorkingLights = enable;
        _thisAnimator.enabled = enable;
        if (!enable)
        {
            // Disabling the Animator leaves whatever frame it last showed, so the off sprite is
            // set explicitly.
            _workingLightRenderer.sprite = _turnOffSprite;
            return;
        }
        _thisAudioSource.PlayOneShot(_workingSound);
    }
}

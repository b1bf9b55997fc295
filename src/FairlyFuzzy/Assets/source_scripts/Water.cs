/*
 * Toggles a water source on click. The first child holds the stream sprite and its own collider,
 * both active only while the water runs, and audio plays if an AudioSource exists. A
 * GameController event can switch the colliders off and on, and the stream collider only comes
 * back if the water is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Water : MonoBehaviour, IPointerClickHandler
{

    private SpriteRenderer _waterSpriteRenderer;
    private bool _isAnimationPlaying;

    private BoxCollider2D _thisBoxCollider2D;
    private BoxCollider2D _boxColliderOnWater;

    private AudioSource _thisAudioSource;

    void Awake()
    {
        _waterSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        // Cup detects this stream collider and looks up Water in its parents to fill with water.
        _boxColliderOnWater = _waterSpriteRenderer.GetComponent<BoxCollider2D>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisAudioSource = GetComponent<AudioSource>();
        _isAnimationPlaying = false;
        // Starts switched off, hiding the stream and stopping any audio.
        SetAnimation(_isAnimationPlaying);
    }

    void Start()
    {
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    //switch on click
    public void OnPointerClick(PointerEventData eventData)
    {
        SwitchAnimation();
    }


    private void SwitchAnimation()
    {
        _isAnimationPlaying = !_isAnimationPlaying;
        SetAnimation(_isAnimationPlaying);
    }

    /// <summary>
    /// playes or stop the animation from the water
    /// </summary>
    /// <param name="play"></param>
    private void SetAnimation(bool play)
    {
        _waterSpriteRenderer.enabled = play;
        _boxColliderOnWater.enabled = play;
        if (play)
        {
            if (_thisAudioSource != null)
            {
                _thisAudioSource.Play();
            }
        }
        else
        {
            if (_thisAudioSource != null)
            {
                _thisAudioSource.Stop();
            }
        }
    }


    /// <summary>
    /// Enable or disable the water colliders
    /// </summary>
    /// <param name="enable"></param>
    private void EnableCollider(bool enable)
    {
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
            // Example: enabling while the water is off keeps the stream collider off, so a cup
            // cannot be filled from a hidden stream.
            _boxColliderOnWater.enabled = enable && _isAnimationPlaying;
        }
    }
}

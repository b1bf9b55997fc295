/*
 * Toggles an animated child on each click that does not end a drag. Depending on
 * _shouldPauseInsteadOfHiding, it either pauses the child Animator, leaving its current frame
 * visible, or hides the first child's SpriteRenderer. It starts or stops an optional AudioSource
 * along with it, and Awake sets the stopped state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ObjectWithAnimation : MonoBehaviour, IPointerClickHandler
{
  [SerializeField]
  private bool _shouldPauseInsteadOfHiding;

  private SpriteRenderer _spriteRendererWithAnimation;
  private Animator _thisAnimator;
  private bool _isAnimationPlaying;
  private bool _hasBeenDraged;
  private BoxCollider2D _thisBoxCollider2D;

  private AudioSource _thisAudioSource;

  private void Awake ()
  {
    // A first child must exist, because it is read even in pause mode.
    _spriteRendererWithAnimation = transform.GetChild(0).GetComponent<SpriteRenderer>();
    _thisAnimator = GetComponentInChildren<Animator>();
    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    _thisAudioSource = GetComponent<AudioSource>();
    _isAnimationPlaying = false;
    SetAnimation(_isAnimationPlaying);
    _hasBeenDraged = false;
  }

  private void Start()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
  }

  public void OnPointerClick(PointerEventData eventData)
  {
    _hasBeenDraged = eventData.dragging;
    if (!_hasBeenDraged)
    {
      SwitchAnimation();
    }
  }


  private void SwitchAnimation()
  {
    _isAnimationPlaying = !_isAnimationPlaying;
    SetAnimation(_isAnimationPlaying);
  }

  private void SetAnimation(bool play)
  {
    if (_shouldPauseInsteadOfHiding)
    {
       _thisAnimator.enabled = play;
    }
    else
    {
      _spriteRendererWithAnimation.enabled = play;
    }

    if (play)
    {
      if (_thisAudioSource != null)
      {
        // The source was stopped when the animation switched off, so each switch-on plays its clip
        // from the start.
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

  private void EnableCollider(bool enable)
  {
    if(_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable;
  }
}

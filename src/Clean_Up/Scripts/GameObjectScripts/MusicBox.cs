/*
 * Plays a music animation for a fixed time when clicked. OnPointerClick starts it and records the
 * start time, and Update stops it once _playingMusicTime seconds have passed. Both go through
 * PlayMusic, which sets the Animator's IsPlaying flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MusicBox : MonoBehaviour, IPointerClickHandler
{
    private bool _isPlayingMusic;
    private Animator _thisAnimator;
    [SerializeField]
    private float _playingMusicTime;
    private float _startTime;
    private bool _hasBeenDraged;

    private void Awake()
    {
        _isPlayingMusic = false;
        _thisAnimator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (_isPlayingMusic && Time.time - _startTime > _playingMusicTime)
        {
            PlayMusic(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        _hasBeenDraged = eventData.dragging;
        // Clicks that arrive while music is playing, or that end a drag, are ignored, so the timer
        // never restarts mid-tune.
        if (!_isPlayingMusic && !_hasBeenDraged)
        {
            _startTime = Time.time;
            PlayMusic(true);
        }
    }

    private void PlayMusic(bool isPlaying)
    {
        _isPlayingMusic = isPlaying;
        _thisAnimator.SetBool("IsPlaying", isPlaying);
    }
}

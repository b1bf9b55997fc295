/*
 * Shows a flush when the flush button part is clicked. The first child's sprite renderer shows the
 * water, the button moves to its pushed position and the sound plays. Update ends the flush after
 * _flushingTime seconds by hiding the water and moving the button back. ShowToiletFlushing and
 * Update share the flushing flag and the start time.
 */
using UnityEngine;

public class Toilet : MonoBehaviour
{
    [SerializeField]
    private float _flushingTime;
    private SpriteRenderer _flushWater;
    [SerializeField]
    private ClickedOnObjectPart _clickedOnFlushButton;
    [SerializeField]
    private Transform _flushButtonTransform;
    [SerializeField]
    private Vector3 _pushedFlushButtonPosition;
    private Vector3 _startFlushButtonPosition;
    private AudioSource _thisAudioSource;
    [SerializeField]
    private AudioClip _flushingSound;
    private bool _shouldCountDownTimeForFlushingToilet;
    private float _startFlushTime;

    private void Awake()
    {
        _thisAudioSource = GetComponent<AudioSource>();
        _flushWater = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        _shouldCountDownTimeForFlushingToilet = false;
        // Recorded before the first ShowToiletFlushing call. That call returns the button to this
        // position whenever the flush turns off.
        _startFlushButtonPosition = _flushButtonTransform.localPosition;
        ShowToiletFlushing(_shouldCountDownTimeForFlushingToilet);
        _clickedOnFlushButton.clickedEvent += FlushToilet;
    }

    private void Update()
    {
        if (_shouldCountDownTimeForFlushingToilet && Time.time - _startFlushTime > _flushingTime)
        {
            ShowToiletFlushing(false);
        }
    }

    private void ShowToiletFlushing(bool isFlushing)
    {
        _flushWater.enabled = isFlushing;
        _shouldCountDownTimeForFlushingToilet = isFlushing;
        if (isFlushing)
        {
            _startFlushTime = Time.time;
            _flushButtonTransform.localPosition = _pushedFlushButtonPosition;
            _thisAudioSource.PlayOneShot(_flushingSound);
        }
        else
        {
            _flushButtonTransform.localPosition = _startFlushButtonPosition;
        }
    }

    private void FlushToilet()
    {
        // A click during a flush restarts the timer and plays the sound again.
        ShowToiletFlushing(true);
    }
}

/*
 * Plays a serialized clip when the object is clicked. It skips clicks that end a drag and clicks
 * made while its AudioSource reports it is already playing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnClick : MonoBehaviour, IPointerClickHandler
{

  [SerializeField]
  private AudioClip _soundToPlayOnClick;

  private AudioSource _thisAudioSource;
  private bool _hasBeenDraged;



  private void Awake()
  {
    _thisAudioSource = GetComponent<AudioSource>();
  }
  
  public void OnPointerClick(PointerEventData eventData)
  {
    _hasBeenDraged = eventData.dragging;
    if (!_hasBeenDraged && !_thisAudioSource.isPlaying)
    {
      _thisAudioSource.PlayOneShot(_soundToPlayOnClick);
    }
  }

}

/*
 * Relays a pointer click on an intro element to its Animator's "Activate" trigger; the same
 * Activate method can also be called on a timer from outside.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickOnIntroPart : MonoBehaviour, IPointerClickHandler
{
    private Animator _thisAnimator;
    private AudioSource _thisAudioSource;
    [SerializeField]
    private AudioClip _sound;


    void Awake ()
    {
        _thisAnimator = GetComponent<Animator>();
        _thisAudioSource = GetComponent<AudioSource> ();
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        Activate();
    }


    public void Activate()
    {
        _thisAnimator.SetTrigger("Activate");
    }

    /// <summary>
    /// Plays the serialized clip once through the AudioSource without cutting off other sounds on
    /// it.
    /// </summary>
    private void PlaySound()
    {
        _thisAudioSource.PlayOneShot(_sound);

    }
}

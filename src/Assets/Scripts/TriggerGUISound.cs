/*
 * Plays the attached AudioSource when PlayGUISound is called and the inspector flag is set; with
 * the flag off the call does nothing.
 */
using UnityEngine;

public class TriggerGUISound : MonoBehaviour {

    [SerializeField]
    private bool _shouldPlaySound;
    private AudioSource _thisAudioSource;

	// Use this for initialization
	void Awake ()
    {
        _thisAudioSource = GetComponent<AudioSource>();
	}
	
    public void PlayGUISound()
    {
        if(_shouldPlaySound)
            _thisAudioSource.Play();
    }
}

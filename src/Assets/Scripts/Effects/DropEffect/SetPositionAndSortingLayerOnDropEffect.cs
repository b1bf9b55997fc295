/*
 * On each non-fuzzy drop reported by ReceiveDropEffect, snaps the dropped object to this position
 * plus an offset, puts its renderers on the chosen sorting layer and can play a sound.
 */
using UnityEngine;


[RequireComponent(typeof(ReceiveDropEffect))]
public class SetPositionAndSortingLayerOnDropEffect : MonoBehaviour {

    [SerializeField] private Vector3 _offsetPosition;
    [SerializeField] private SortingLayers _seletedSortingLayer;

	[SerializeField] private bool _canPlaySoundOnDrop;
	[SerializeField] private AudioClip _soundToPlayOnDrop;
	private AudioSource _thisAudioSource;

	// Use this for initialization
    void Start () {
        GetComponent<ReceiveDropEffect>().dropObjectEvent += SetPositionAndSortingLayerForGameObject;

		if(_canPlaySoundOnDrop) {
			_thisAudioSource = GetComponent<AudioSource>();
		}
    }
    
    void SetPositionAndSortingLayerForGameObject(GameObject go) {
        go.transform.position = transform.position + _offsetPosition;

        // The dropped object needs a MovableObject component; shouldIgnoreDeselect is set before
        // the sorting changes.
        MovableObject mo = go.GetComponent<MovableObject>();
        mo.shouldIgnoreDeselect = true;
        mo.SetSortingForRenderers(_seletedSortingLayer, false);

		if(_canPlaySoundOnDrop) {
			_thisAudioSource.PlayOneShot(_soundToPlayOnDrop);
		}
    }
}

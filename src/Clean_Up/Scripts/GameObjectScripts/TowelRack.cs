/*
 * Passes a towel dropped on the rack to Towel.SetTowelToHaning and plays the rack's sound.
 * GameController's changeObjectCollidersEvent switches the rack's collider on or off.
 */
using UnityEngine;

public class TowelRack : MonoBehaviour
{
    private ReceiveDropEffect _thisTowelRack;
    private BoxCollider2D _thisBoxCollider2D;
    private AudioSource _thisAudioSource;

    private void Awake()
    {
        _thisTowelRack = GetComponent<ReceiveDropEffect>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        _thisTowelRack.dropObjectEvent += SetTowelToHaning;
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    private void SetTowelToHaning(GameObject go)
    {
        // The dropped object must carry a Towel component.
        go.GetComponent<Towel>().SetTowelToHaning();
        _thisAudioSource.Play();
    }

    private void EnableCollider(bool enable)
    {
        if(_thisBoxCollider2D!=null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }
}

using UnityEngine;

[RequireComponent(typeof(ReceiveHoverEffect))]
public class MailSlot : MonoBehaviour
{

    [SerializeField]
    private Sprite _openMailSlot, _closedMailSlot;
    [SerializeField]
    private AudioClip _openMailSlotSound, _closeMailSlotSound;

    private SpriteRenderer _thisSpriteRenderer;
    private AudioSource _thisAudioSource;


    private BoxCollider2D _thisBoxCollider2D;


    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisAudioSource = GetComponent<AudioSource>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        // Set in Awake so the slot shows closed from the first frame, without any sound.
        SetSpriteForMailSlotToOpen(false);
    }


    void Start()
    {
        // This object must also carry a ReceiveDropEffect, which the attribute does not require.
        GetComponent<ReceiveHoverEffect>().hoverObjectEvent += OpenMailSlotFotLetter;
        GetComponent<ReceiveDropEffect>().dropObjectEvent += CloseMailSlotOnLetterDrop;
        // Subscribing in Start relies on GameController.Instance being set during Awake.
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    //if is over, then open
    private void OpenMailSlotFotLetter(GameObject go, bool isOver)
    {
        // Every hover change plays a sound, so leaving without a drop also plays the closing
        // sound.
        if (isOver)
        {
            SetSpriteForMailSlotToOpen(true);
            PlaySoundForMailSlotToOpen(true);
        }
        else
        {
            SetSpriteForMailSlotToOpen(false);
            PlaySoundForMailSlotToOpen(false);
        }
    }


    private void CloseMailSlotOnLetterDrop(GameObject go)
    {
        SetSpriteForMailSlotToOpen(false);
        PlaySoundForMailSlotToOpen(false);
    }


    /// <summary>
    /// Sets the sprite for open mail slot when param true and closed when false
    /// </summary>
    /// <param name="showOpen"></param>
    private void SetSpriteForMailSlotToOpen(bool showOpen)
    {
        _thisSpriteRenderer.sprite = showOpen ? _openMailSlot : _closedMailSlot;
    }

    /// <summary>
    /// Sets the sound for open mail slot when param true and closed when false
    /// </summary>
    /// <param name="playOpen"></param>
    private void PlaySoundForMailSlotToOpen(bool playOpen)
    {
        _thisAudioSource.PlayOneShot(playOpen ? _openMailSlotSound : _closeMailSlotSound);
    }


    /// <summary>
    /// Enable or disable the objects box collider
    /// </summary>
    /// <param name="enable"></param>
    private void EnableCollider(bool enable)
    {
        // The null check lets the slot run without a BoxCollider2D.
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }
}

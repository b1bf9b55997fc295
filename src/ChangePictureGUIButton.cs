/*
 * Makes a UI button select a picture: when clicked, it asks the shared GameController to switch to
 * the serialized picture id and plays this GameObject's sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePictureGUIButton : MonoBehaviour {

    private Button _thisButton;
    [SerializeField]
    private int _idForThisPicture;
    private AudioSource _thisAudioSource;

    #region Unity methods

    /// <summary>
    /// Both the Button and the AudioSource are expected on this same GameObject, because they are
    /// fetched without null checks.
    /// </summary>
    private void Awake ()
    {
        _thisButton = GetComponent<Button>();
        _thisAudioSource = GetComponent<AudioSource>();
	}

    private void Start()
    {
        _thisButton.onClick.AddListener(ClickedOnThisButton);
    }

    #endregion

    private void ClickedOnThisButton()
    {
        GameController.Instance.ChangePicture(_idForThisPicture);

        _thisAudioSource.Play();
    }
}

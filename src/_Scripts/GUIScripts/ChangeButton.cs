using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script is attached to the Change Button in the Header that turns the change background mode
/// on and off when clicked. The script also handles the turning animation between the two modes.
/// </summary>
public class ChangeButton : MonoBehaviour {
    [SerializeField] private Sprite _turnOnChangeBackgroundImage;
    [SerializeField] private Sprite _turnOffChangeBackgroundImage;


    private Image _thisButtonImage; // The image in the button
    private Button _thisButton; // The button component

    private bool _isInChangeBackgroundMode; // Boolean if the change background mode is on or off
    private bool _isShowingExitImage; // Boolean if the button is showing the exit image

    private Animator _thisAnimator; // Animator controlling the animation
    private AudioSource _thisAudioSource; // Audiosource that plays a sound when the button is clicked


    private void Awake() {
        _thisButtonImage = GetComponent<Image>();
        _thisButton = GetComponent<Button>();
        _thisAnimator = GetComponent<Animator>();
        _thisAudioSource = GetComponent<AudioSource>();

        _isInChangeBackgroundMode = false;
        _isShowingExitImage = false;

        _thisButtonImage.sprite = _isInChangeBackgroundMode ? _turnOffChangeBackgroundImage : _turnOnChangeBackgroundImage;
        _thisAnimator.enabled = true; // disabled in the editor so we can work with the GUI properly, but needs to active in the game.
    }

    // Use this for initialization
    private void Start() {
        // Sets a call to SwitchChangeBackgroundMode when the button is clicked
        _thisButton.onClick.AddListener(SwitchChangeBackgroundMode);
	}


    /// <summary>
    /// Method controlling the change background mode on and off, as well as playing the turning animation.
    /// Will only work if the GameController variable
    /// 'canClickOnChangeBackgroundButton' is true that prevents clicking too many times at once.
    /// </summary>
    private void SwitchChangeBackgroundMode() {

        // You can only click again if a button has closed or a button is done opening
        if (GameController.Instance.canClickOnChangeBackgroundButton) {
            _thisAudioSource.Play();

            // The branch depends on the sprite shown, not on the mode flag. The sprite flips only
            // when the turn animation ends, so a second click during a turn takes the same branch
            // again.
            if (!_isShowingExitImage) {
                _isInChangeBackgroundMode = true;
                GUIController.Instance.FadeObjectsOut();
                TurnButton();
                
            }
            else {
                TurnButton();
                // The current mode is passed before it is cleared on the next line; swapping these
                // two lines would always pass false.
                GUIController.Instance.CheckIfAnyButtonsAreOpen(_isInChangeBackgroundMode);
                _isInChangeBackgroundMode = false;
            }
        } else if (_isShowingExitImage) {
            // Even while clicks are blocked, a button showing the exit image can still turn back,
            // so leaving the mode is never locked out.
            TurnButton();
            GUIController.Instance.CheckIfAnyButtonsAreOpen(_isInChangeBackgroundMode);
            _isInChangeBackgroundMode = false;
        }
    }

    /// <summary>
    /// Called by the button when the turning animation is done. Will update the button image
    /// (I.e. switch icon between exit and open background mode).
    /// </summary>
    public void UpdateButtonImageThenAnimating() {
        // This toggles instead of reading the mode, so it must run exactly once per finished turn
        // or the icon and the mode drift apart.
        _isShowingExitImage = !_isShowingExitImage;
        _thisButtonImage.sprite = _isShowingExitImage ? _turnOffChangeBackgroundImage : _turnOnChangeBackgroundImage;
    }

    /// <summary>
    /// Activate the 'Turning' animation.
    /// </summary>
    public void TurnButton() {
        // The trigger name must match the parameter in the button's Animator.
        _thisAnimator.SetTrigger("Turn");
    }

    /// <summary>
    /// Used to enable an disable the functionality of the button
    /// </summary>
    /// <param name="enable">Enables or disable the button interaction</param>
    public void EnableButton(bool enable) {
        _thisButton.interactable = enable;
    }
}

/*
 * Drives three oven knobs, each a ClickedOnObjectPart with a clicked event. A click flips that
 * knob's flag, and ClickedOnOvenButton then applies the new state. The left knob controls the left
 * hotplate sprite, the middle one the oven heating and the right one the right hotplate. The knob
 * rotates to -90 or 0 degrees about z, and an on or off clip plays. All three start off in Awake.
 */
using UnityEngine;

/// <summary>
/// attach knobs to clickedOvenButton.
/// set up function for activating the hotplate and the oven with the click from the knobs ..
/// </summary>
public class Oven : MonoBehaviour
{

    /// <summary>
    /// These values only choose the branch in ClickedOnOvenButton.
    /// </summary>
    private enum OvenButton
    {
        Right,
        Middle,
        Left
    }


    #region variables
    [SerializeField]
    SpriteRenderer _ovenHeating;

    [SerializeField]
    SpriteRenderer _hotplateLeft;
    [SerializeField]
    SpriteRenderer _hotplateRight;


    [SerializeField]
    ClickedOnObjectPart _leftButton;
    [SerializeField]
    ClickedOnObjectPart _middleButton;
    [SerializeField]
    ClickedOnObjectPart _rightButton;

    [SerializeField]
    AudioClip _turnOnHotPlateSound;
    [SerializeField]
    AudioClip _turnOffHotPlateSound;

    [SerializeField]
    AudioClip _turnOnOvenSound;
    [SerializeField]
    AudioClip _turnOffOvenSound;


    bool _isOvenHeatingOn;
    bool _isLeftButtonOn;
    bool _isMiddleButtonOn;
    bool _isRightButtonOn;
    AudioSource _thisAudioSource;

    /// <summary>
    /// Quaternion.Euler turns this -90 degree z angle into the knob's "on" rotation. Vector3.zero
    /// is the "off" rotation.
    /// </summary>
    Vector3 _rotatedVector = new Vector3(0, 0, -90);

    #endregion

    void Awake()
    {
        // Every flag starts false, and each sprite is hidden to match it before any click arrives.
        _isLeftButtonOn = false;
        _isMiddleButtonOn = false;
        _isRightButtonOn = false;
        _ovenHeating.enabled = _isMiddleButtonOn;
        _hotplateLeft.enabled = _isLeftButtonOn;
        _hotplateRight.enabled = _isRightButtonOn;
        _thisAudioSource = GetComponent<AudioSource>();
    }



    void Start()
    {
        // Each knob's clicked event feeds its own handler, so each knob toggles only its own flag.
        _leftButton.clickedEvent += ClickLeftOvenButton;
        _rightButton.clickedEvent += ClickRightOvenButton;
        _middleButton.clickedEvent += ClickMiddleOvenButton;
        //clickedEvent : The event which will be called when the clickedEvent button be clicked.
    }

    #region ButtonClicks

    void ClickLeftOvenButton()
    {
        // The flag is flipped before dispatch, so the switch reads the new state when it picks the
        // rotation, visibility and sound.
        _isLeftButtonOn = !_isLeftButtonOn;
        ClickedOnOvenButton(OvenButton.Left);
    }

    void ClickMiddleOvenButton()
    {
        _isMiddleButtonOn = !_isMiddleButtonOn;
        ClickedOnOvenButton(OvenButton.Middle);
    }

    void ClickRightOvenButton()
    {
        _isRightButtonOn = !_isRightButtonOn;
        ClickedOnOvenButton(OvenButton.Right);
    }

    /// <summary>
    /// press on the oven button
    /// </summary>
    /// <param name="ob">Ob.</param>
    void ClickedOnOvenButton(OvenButton ob)
    {
        switch (ob)
        {
            case OvenButton.Left:
                //rotate the button to play the effect of pressing a button with the cursor
                _leftButton.transform.rotation = Quaternion.Euler(_isLeftButtonOn ? _rotatedVector : Vector3.zero);
                _hotplateLeft.enabled = _isLeftButtonOn;
                // PlayOneShot lets quick clicks overlap their sounds instead of cutting off the
                // previous clip.
                _thisAudioSource.PlayOneShot(_isLeftButtonOn ? _turnOnHotPlateSound : _turnOffHotPlateSound);
                break;
            case OvenButton.Middle:
                // Setting transform.rotation assigns a world rotation, so any rotation on the
                // knob's parent is overridden.
                _middleButton.transform.rotation = Quaternion.Euler(_isMiddleButtonOn ? _rotatedVector : Vector3.zero);
                _ovenHeating.enabled = _isMiddleButtonOn;
                _thisAudioSource.PlayOneShot(_isMiddleButtonOn ? _turnOnOvenSound : _turnOffOvenSound);
                break;
            case OvenButton.Right:
                _rightButton.transform.rotation = Quaternion.Euler(_isRightButtonOn ? _rotatedVector : Vector3.zero);
                _hotplateRight.enabled = _isRightButtonOn;
                _thisAudioSource.PlayOneShot(_isRightButtonOn ? _turnOnHotPlateSound : _turnOffHotPlateSound);
                break;
        }
    }

    #endregion

}

/*
 * Age gate in front of outside links. A birth year typed into the input field is checked when the
 * check button is pressed. A valid year runs a callback chosen in Start from the inspector
 * setting, and both callbacks open a URL. A rejected year clears the field and fires the
 * animator's Show trigger. The exit button hides the panel and re-allows clicks to the fuzzy
 * house.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ParentsControl : MonoBehaviour
{

    [SerializeField]
    private Button _thisCheckButton;

    [SerializeField]
    private Button _exitButton;

    [SerializeField]
    private ActionAtCorrectBirthYear _thisActionAfterCorrectBirthYear;

    [SerializeField]
    private string _urlLinkToAppStore;
    [SerializeField]
    private string _urlLinkToGooglePlay;
    [SerializeField]
    private RectTransform _otherRectTransformToShow;

    public enum ActionAtCorrectBirthYear
    {
        OpenFuzzyWebsite,
        OpenPlatformStore
    }
    private delegate void CorrectBithYear();
    /// <summary>
    /// Chosen once in SetupParentControlPanel; stays null if the setting matches neither case.
    /// </summary>
    private CorrectBithYear CorrectBithYearCallback;

    private InputField _thisInputField;
    private GameObject _thisParentControlPanel;

    private Animator _thisAnimator;

    // Use this for initialization
    void Awake()
    {
        _thisInputField = GetComponentInChildren<InputField>();
        _thisAnimator = GetComponentInChildren<Animator>();
        _thisParentControlPanel = gameObject;
    }

    void Start ()
    {
        _thisCheckButton.onClick.AddListener(CheckBirthYear);
        _exitButton.onClick.AddListener(DeactivateParentControlPanel);

        EnableOtherRectTransform(false);

        SetupParentControlPanel(_thisActionAfterCorrectBirthYear);
	}

    /// <summary>
    /// Both known settings activate the panel and set the callback; any other value changes
    /// neither.
    /// </summary>
    private void SetupParentControlPanel(ActionAtCorrectBirthYear type)
    {
        switch (type)
        {
            case ActionAtCorrectBirthYear.OpenFuzzyWebsite:
                EnableParentControlPanel(true);
                CorrectBithYearCallback = OpenFuzzyHouseWebsite;
                break;
            case ActionAtCorrectBirthYear.OpenPlatformStore:
                EnableParentControlPanel(true);
                CorrectBithYearCallback = OpenPlatormStoreURLLink;
                break;
            default:
                break;

        }
    }

    private void OpenPlatormStoreURLLink()
    {
        Application.OpenURL(_urlLinkToGooglePlay);
    }

    private void OpenFuzzyHouseWebsite()
    {
        Application.OpenURL("http://www.playroom.example");
    }

    /// <summary>
    /// Public hook that hides the optional extra RectTransform; nothing happens when none is
    /// assigned.
    /// </summary>
    public void HideParentPage()
    {
        EnableOtherRectTransform(false);
    }

    private void EnableOtherRectTransform(bool enable)
    {
        if(_otherRectTransformToShow != null)
        {
            _otherRectTransformToShow.gameObject.SetActive(enable);
        }
    }

    private void DeactivateParentControlPanel()
    {
        EnableParentControlPanel(false);
        IntroTimeline.Instance.canClickToFuzzyHouse = true;
    }

    private void EnableParentControlPanel(bool enable)
    {
        
        _thisParentControlPanel.SetActive(enable);
    }
    private void CheckBirthYear()
    {
        string text = _thisInputField.text;

        int enteredNumber;
        // Empty, non-numeric or out-of-range text all end in EnteredWrongBirthYear.
        if (text != string.Empty && int.TryParse(text, out enteredNumber))
        {
            // Years before 1900 are rejected.
            if (enteredNumber >= 1900)
            {
                DateTime Date = DateTime.Today;
                int year = Date.Year;

                // Cutoff thirteen years before the current year Y; the comparison is strict, so
                // Y-14 passes while Y-13 and later fail.
                int bithYearPassed = year - 13;

                if (enteredNumber < bithYearPassed)
                {
                    // Cleared on success as well, so the panel never keeps an entered year.
                    _thisInputField.text = string.Empty;
                    
                    CorrectBithYearCallback();
                }
                else
                {
                    EnteredWrongBirthYear();
                }
            }
            else
            {
                EnteredWrongBirthYear();
            }
        }
        else
        {
            EnteredWrongBirthYear();
        }
    }

    private void EnteredWrongBirthYear()
    {
        _thisInputField.text = string.Empty;
        _thisAnimator.SetTrigger("Show");
    }
}

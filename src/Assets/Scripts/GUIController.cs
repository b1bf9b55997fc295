/*
 * Singleton that runs the side change panel and the switch into and out of background-color mode.
 * A fade coroutine lerps the shared object material and GameController's walls over _fadingTime.
 * It flips colliders, fuzzy icons, the basket and the change button at the start and end of the
 * fade. It also tracks which exclusive sub-panel button is open. Closing the panel first closes
 * that button and only continues, through CallbackAfterClosingButton from an animator state, once
 * that button's closing animation has been left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour
{
    public bool InChangeBackgroundMode { get { return _isInChangeBackgroundMode; } }

    public static GUIController Instance { get; private set; }

    [SerializeField]
    private PlaceObjectsInBasket _thisBasket;


    [SerializeField]
    [Header("PanelContent")]
    private RectTransform _changeColor;

    [SerializeField]
    private RectTransform _changePictures;

    [SerializeField]
    private RectTransform _phoneBook;

    [SerializeField]
    private RectTransform _changeDrink;

    [SerializeField]
    private RectTransform _watch;

    [SerializeField]
    private Animator _changePanelAnimator;

    private bool _showingChangeButton;
    
    /// <summary>
    /// True while in background-color mode; it is set at the start of a fade, so it already holds
    /// the target mode during the transition.
    /// </summary>
    private bool _isInChangeBackgroundMode;

    [SerializeField]
    private Material _materialUsedOnObjects;

    [SerializeField]
    private float _fadingTime;
    private float _startTime;

    private ChangeButton _thisChangeBackgroundButton;

    private Image _panelBackgroundImage;

    /// <summary>
    /// Maps each panel section to its root; Nothing has no entry, so it must never be looked up.
    /// </summary>
    private Dictionary<ChangePanelContent, RectTransform> _changePanelContent = new Dictionary<ChangePanelContent, RectTransform>();
    public enum ChangePanelContent
    {
        Nothing,
        FuzzyColors,
        FuzzyPictures,
        FuzzyPhoneBook,
        FuzzyDrink,
        FuzzyWatch
    }
    /// <summary>
    /// Remembered so ShowFirstButton knows which section's first button to open.
    /// </summary>
    private ChangePanelContent _lastSelectedChangePanelContent;

    /// <summary>
    /// Record of the exclusive button that is currently open, kept up to date by
    /// SelectExclusiveGUIButton through LastShownButton and SetNoButtonsToBeShown.
    /// </summary>
    private bool _isShowingAnyButtons;
    private int _lastUsedButtonID;
    private TypeOfGUIButton _lastUsedTypeOfGUIButton;

    private void Awake()
    {
        // Keeps one instance: a duplicate destroys its GameObject and returns before touching the
        // panel.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        InitChangePanel();

    }

    private void InitChangePanel()
    {
        _thisChangeBackgroundButton = GetComponentInChildren<ChangeButton>();

        _isInChangeBackgroundMode = false;
        // Objects start fully opaque, because the fade later changes the color of this shared
        // material.
        _materialUsedOnObjects.color = Color.white;

        AddPanelContent(ChangePanelContent.FuzzyColors, _changeColor);
        AddPanelContent(ChangePanelContent.FuzzyPictures, _changePictures);
        AddPanelContent(ChangePanelContent.FuzzyPhoneBook, _phoneBook);
        AddPanelContent(ChangePanelContent.FuzzyDrink, _changeDrink);
        AddPanelContent(ChangePanelContent.FuzzyWatch, _watch);

        _panelBackgroundImage = _changePanelAnimator.GetComponent<Image>();
    }

    private void AddPanelContent(ChangePanelContent content, RectTransform theRectTransform)
    {
        _changePanelContent.Add(content, theRectTransform);
    }

    private void Start()
    {
        // Runs after Awake has filled the dictionary; hides the panel and every section.
        EnableChangePanel(false);
        EnablePanelContent(ChangePanelContent.FuzzyColors, false);
        EnablePanelContent(ChangePanelContent.FuzzyPictures, false);
        EnablePanelContent(ChangePanelContent.FuzzyPhoneBook, false);
        EnablePanelContent(ChangePanelContent.FuzzyDrink, false);
        EnablePanelContent(ChangePanelContent.FuzzyWatch, false);
    }

    public void EnableActivityPanel(ChangePanelContent content, bool enable)
    {
        // Returns before the dictionary lookup, which has no Nothing key.
        if (content == ChangePanelContent.Nothing)
            return;
        
        // The watch section shows without the panel background; closing leaves the flag alone
        // until EnableChangePanel(false) restores it.
        if(enable)
            _panelBackgroundImage.enabled = content != ChangePanelContent.FuzzyWatch;
        
        MoveChangePanel(enable);
        EnablePanelContent(content, enable);
    }

    private void EnablePanelContent(ChangePanelContent content, bool enable)
    {
        _changePanelContent[content].gameObject.SetActive(enable);

        // Only enabling updates the last selection, so closing a section keeps ShowFirstButton
        // pointing at it.
        if(enable)
            _lastSelectedChangePanelContent = content;
    }

    public void EnableChangePanel(bool enable)
    {
        if (!enable)
        {
            _panelBackgroundImage.enabled = true;
        }
        _changePanelAnimator.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Moving in activates the panel first so its animator can run; moving out only sets the bool
    /// and leaves the panel active.
    /// </summary>
    private void MoveChangePanel(bool moveIn)
    {
        if(moveIn)
            EnableChangePanel(true);

        _changePanelAnimator.SetBool("MoveIn", moveIn);
    }

    public void FadeObjectsOut()
    {
        StartCoroutine(FadeObject(false));
    }

    public void FadeObjectsIn()
    {
        StartCoroutine(FadeObject(true));
    }

    /// <summary>
    /// fadeIn true returns to normal mode, taking objects from clear to normal; false enters
    /// background mode in reverse. With _fadingTime 2, a frame at 0.5 s gives t 0.25; the last step
    /// can pass t above 1, which Color.Lerp clamps.
    /// </summary>
    private IEnumerator FadeObject(bool fadeIn)
    {
        // Set before StartFade, which reads it to choose the panel direction and colliders.
        _isInChangeBackgroundMode = !fadeIn;
        StartFade();
        float t = 0.0f;

        _startTime = Time.time;
        while (t < 1.0f)
        {
            t = (Time.time - _startTime) / _fadingTime;
            GameController.Instance.FadeWalls(fadeIn, t);
            if (fadeIn)
            {
                _materialUsedOnObjects.color = Color.Lerp(FuzzyColorValues.fuzzyClear, FuzzyColorValues.normal, t);
            }
            else
            {
                _materialUsedOnObjects.color = Color.Lerp(FuzzyColorValues.normal, FuzzyColorValues.fuzzyClear, t);
            }
            
            yield return new WaitForEndOfFrame();
        }
        
        EndFade();
    }

    /// <summary>
    /// Disables the change button for the whole fade. Both branches switch colliders off during the
    /// fade, and EndFade turns on the set that fits the new mode.
    /// </summary>
    private void StartFade()
    {
        _thisChangeBackgroundButton.EnableButton(false);
        MoveChangePanel(_isInChangeBackgroundMode);
        if (_isInChangeBackgroundMode)
        {
            GameController.Instance.EnableAllColliders(false);
            EnablePanelContent(ChangePanelContent.FuzzyColors, true);
        }
        else
        {
            EnablePanelContent(ChangePanelContent.FuzzyColors, false);
            GameController.Instance.EnableAllBackgroundColliders(false);
        }
    }

    /// <summary>
    /// Afterwards only the backgrounds are interactive in background mode, and only objects, icons
    /// and the basket otherwise. The panel is deactivated only after leaving the mode.
    /// </summary>
    private void EndFade()
    {
        _thisChangeBackgroundButton.EnableButton(true);
        GameController.Instance.EnableAllBackgroundColliders(_isInChangeBackgroundMode);
        GameController.Instance.EnableAllColliders(!_isInChangeBackgroundMode);

        FuzzyPanelController.Instance.EnableFuzzyIcons(!_isInChangeBackgroundMode);
        EnableBasket(!_isInChangeBackgroundMode);

        if (!_isInChangeBackgroundMode)
        {
            EnableChangePanel(false);
        }
    }

    #region ExitPanel buttons stuff

    /// <summary>
    /// Opens button 0 of the section last enabled; pictures and watch sections open none.
    /// </summary>
    public void ShowFirstButton()
    {
        switch (_lastSelectedChangePanelContent)
        {
            case ChangePanelContent.FuzzyColors:
                SelectExclusiveGUIButton.ShowFirstButton(TypeOfGUIButton.ColorButton);
                break;
            case ChangePanelContent.FuzzyDrink:
                SelectExclusiveGUIButton.ShowFirstButton(TypeOfGUIButton.Drink);
                break;
            case ChangePanelContent.FuzzyPhoneBook:
                SelectExclusiveGUIButton.ShowFirstButton(TypeOfGUIButton.Phone);
                break;
        }
    }


    public void LastShownButton(TypeOfGUIButton type, int id)
    {
        _isShowingAnyButtons = true;
        _lastUsedTypeOfGUIButton = type;
        _lastUsedButtonID = id;
    }

    public void SetNoButtonsToBeShown()
    {
        _isShowingAnyButtons = false;
    }

    private bool _isInExitMode;
    private bool _wasInBackgroundChangeMode;
    /// <summary>
    /// An open sub-button is closed first by re-sending its own click, which toggles it off. The
    /// close then waits for CallbackAfterClosingButton; with nothing open the panel closes at once.
    /// </summary>
    public void CheckIfAnyButtonsAreOpen(bool isInChangeBackgroundMode)
    {
        if (_isShowingAnyButtons)
        {
            _isInExitMode = true;
            _wasInBackgroundChangeMode = isInChangeBackgroundMode;
            SelectExclusiveGUIButton.TriggerClickedEvent(_lastUsedButtonID, _lastUsedTypeOfGUIButton);

        }
        else
        {
            ActionOnClosePanel(isInChangeBackgroundMode);
        }
    }

    /// <summary>
    /// Background mode is left by fading objects back in; otherwise the activity is hidden. The
    /// exit flags are reset so later animator callbacks do nothing.
    /// </summary>
    private void ActionOnClosePanel(bool isInChangeBackgroundMode)
    {

        if (isInChangeBackgroundMode)
        {
            FadeObjectsIn();
        }
        else
        {
            GameController.Instance.HideActivity();
        }

        _isInExitMode = false;
        _wasInBackgroundChangeMode = false;
    }

    /// <summary>
    /// Runs on every exit from an animator state carrying InExitModeTriggerCallback, but acts only
    /// when CheckIfAnyButtonsAreOpen deferred a close.
    /// </summary>
    public void CallbackAfterClosingButton()
    {
        if (_isInExitMode)
        {
            ActionOnClosePanel(_wasInBackgroundChangeMode);
        }
    }
    #endregion


    public void TurnButtonToExitButton()
    {
        _thisChangeBackgroundButton.TurnButton();
    }

    public void EnableBasket(bool enable)
    {
        _thisBasket.EnableBasket(enable);
    }
}

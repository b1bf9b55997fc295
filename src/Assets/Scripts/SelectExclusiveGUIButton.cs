/*
 * Buttons of one TypeOfGUIButton act like exclusive tabs. Every click goes through a static event
 * that each instance hears. The clicked button toggles its content, and every other button of that
 * type closes. The open button reports itself to GUIController, which can later close it by
 * re-raising the event through TriggerClickedEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectExclusiveGUIButton : MonoBehaviour
{
    [SerializeField]
    private Animator _thisAnimator;

    [SerializeField]
    private int _thisButtonID;

    [SerializeField]
    private TypeOfGUIButton _thisTypeOfButton;

    [SerializeField]
    private AudioClip _clickSound;
    [SerializeField]
    private AudioClip _panelOutSound;
    [SerializeField]
    private AudioClip _panelInSound;

    private delegate void Clicked(int id, TypeOfGUIButton type);
    private static event Clicked clickedEvent;

    private Button _thisButton;

    private bool _showingContent;

    private AudioSource _thisAudioSource;

    /// <summary>
    /// Shared across all instances; marks which id opened last, so only that button clears
    /// GUIController's record when it closes.
    /// </summary>
    private static int _lastSelectedID;

    private void Awake()
    {
        _thisButton = GetComponent<Button>();
        _thisAudioSource = GetComponent<AudioSource>();
        _showingContent = false;
    }

    // Use this for initialization
    void Start ()
    {
        _thisButton.onClick.AddListener(ClickedOnButton);
        clickedEvent += ShowThisButtonsContent;
    }
	
    public static void ShowFirstButton(TypeOfGUIButton type)
    {
        // Id 0 serves as the first button of a type.
        TriggerClickedEvent(0, type);
    }

    public static void TriggerClickedEvent(int buttonID, TypeOfGUIButton type)
    {
        clickedEvent.Invoke(buttonID, type);
    }

    private void ClickedOnButton()
    {
        clickedEvent.Invoke(_thisButtonID, _thisTypeOfButton);
        _thisAudioSource.PlayOneShot(_clickSound);
    }

    private void ShowThisButtonsContent(int buttonID, TypeOfGUIButton type)
    {
        if (type == _thisTypeOfButton)
        {
            // A button opens only if it was clicked while closed. With id 2 open, clicking 2
            // closes it, and clicking 3 closes 2 and opens 3.
            _showingContent = buttonID == _thisButtonID && !_showingContent;
            _thisAnimator.SetBool("MoveIn", _showingContent);
            // The out sound plays when content opens and the in sound when it closes, both at
            // volume scale 0.1.
            _thisAudioSource.PlayOneShot(_showingContent ? _panelOutSound : _panelInSound, 0.1f);

            if (_showingContent)
            {
                GUIController.Instance.LastShownButton(_thisTypeOfButton, buttonID);
                _lastSelectedID = buttonID;
            }
            else if(_lastSelectedID == _thisButtonID)
            {
                GUIController.Instance.SetNoButtonsToBeShown();
            }
        }
    }
}

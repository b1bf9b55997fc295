/*
 * Lets a swatch button pick a color for one background type. A click stores the choice through
 * GameController. A static event then tells every button instance, so only the button matching
 * that type and color shows its selected marker. OnEnable re-reads the saved color so the markers
 * are right each time the panel is shown again.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeColorGUIButton : MonoBehaviour {

    delegate void ClickedOnButton(BackgroundType type, FuzzyColor color);
    /// <summary>
    /// Shared by all instances; each instance subscribes in Start and unsubscribes in OnDestroy.
    /// </summary>
    static ClickedOnButton ClickedOnButtonEvent;

    private Button _thisButton;

    // inspector
    [SerializeField]
    private FuzzyColor _colorForThisButton;
    [SerializeField]
    private BackgroundType _backgroundForThisButton;

    private Image _selectedColorImage;

    private AudioSource _thisAudioSource;

	// Use this for initialization
	void Awake ()
    {
        _thisButton = GetComponent<Button>();
        _thisAudioSource = GetComponent<AudioSource>();

        // The marker is taken from child index 1, so the button needs at least two children.
        _selectedColorImage = transform.GetChild(1).GetComponent<Image>();

        _thisButton.onClick.AddListener(ChangeColorOfLastSelectedObject);

    }

    void Start()
    {
        ClickedOnButtonEvent += UpdateSelectedColor;
    }

    void OnDestroy()
    {
        ClickedOnButtonEvent -= UpdateSelectedColor;
    }

    void OnEnable()
    {
        if (GameController.Instance != null)
        {
            int savedColor = GameController.Instance.GetColorOfBackgroundType(_backgroundForThisButton);
            int buttonColor = (int)_colorForThisButton;

            // Compared as ints because the stored value is an int; a saved 2 shows the marker only
            // on buttons whose color casts to 2.
            _selectedColorImage.enabled = savedColor == buttonColor;
        }
    }

    private void ChangeColorOfLastSelectedObject()
    {
        GameController.Instance.ChangeColorOnBackgroundOfType(_backgroundForThisButton, _colorForThisButton);
        // Raised after saving, so every listening button, including this one, refreshes its
        // marker.
        ClickedOnButtonEvent(_backgroundForThisButton, _colorForThisButton);
        _thisAudioSource.Play();
    }

    private void UpdateSelectedColor(BackgroundType type, FuzzyColor color)
    {
        if(type == _backgroundForThisButton)
        {
            // Buttons for other background types ignore the event; within the same type only
            // buttons of the clicked color keep the marker.
            _selectedColorImage.enabled = color == _colorForThisButton;
        }
    }
}

/*
 * Button for one drink part: a click reports the part to DrinkGUIController and plays a sound at a
 * random pitch. The controller can toggle the selected marker through ShowSelectedImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelecetDrinkPart : MonoBehaviour
{
    private Image _thisSelectedImage;
    private Button _thisButton;
    [SerializeField]
    private DrinkPart _thisButtonsDrinkPart;
    private AudioSource _thisAudioSource;

    private void Awake()
    {
        int numberOfChildObjects = transform.childCount;

        // The marker is the second child when there are several, else the first; with no children
        // GetChild throws.
        if(numberOfChildObjects > 1)
            _thisSelectedImage = transform.GetChild(1).GetComponent<Image>();
        else
            _thisSelectedImage = transform.GetChild(0).GetComponent<Image>();

        _thisButton = GetComponent<Button>();
        _thisAudioSource = GetComponent<AudioSource>();
        _thisAudioSource.volume = 0.3f;

        ShowSelectedImage(false);
    }

    void Start()
    {
        _thisButton.onClick.AddListener(ClickedOnButton);
    }

    private void ClickedOnButton()
    {
        DrinkGUIController.Instance.ClickedOnDrinkPartButton(_thisButtonsDrinkPart);

        // Pitch varies between 0.8 and 1.2 on each click.
        _thisAudioSource.pitch = Random.Range(0.8f, 1.2f);
        _thisAudioSource.Play();
    }

    public void ShowSelectedImage(bool show)
    {
        _thisSelectedImage.enabled = show;
    }
}

/*
 * Opens an assigned page canvas when this button is clicked, having hidden it at Start, and lets
 * clicks reach the fuzzy house again through IntroTimeline.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableGUIPage : MonoBehaviour {

    [SerializeField]
    private GameObject _thisPageCanvas;

    private Button _thisButton;


    private void Awake()
    {
        _thisButton = GetComponent<Button>();
    }

    private void Start ()
    {
        _thisButton.onClick.AddListener(ShowGUIPage);

        _thisPageCanvas.gameObject.SetActive(false);
    }

    public void ShowGUIPage()
    {
        _thisPageCanvas.SetActive(true);
        IntroTimeline.Instance.canClickToFuzzyHouse = true;

    }
}

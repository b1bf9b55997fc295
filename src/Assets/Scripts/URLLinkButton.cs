/*
 * Opens the inspector-set URL through Application.OpenURL on each click of the Button on the same
 * GameObject; the listener is added in Start, after Awake has fetched the Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class URLLinkButton : MonoBehaviour
{
    [SerializeField]
    private string _linkToURL;
    private Button _thisButton;

    private void Awake()
    {
        _thisButton = GetComponent<Button>();
    }

    // Use this for initialization
    void Start () {

        _thisButton.onClick.AddListener(ClickedOnButton);
	}

    private void ClickedOnButton()
    {
        Application.OpenURL(_linkToURL);
    }
}

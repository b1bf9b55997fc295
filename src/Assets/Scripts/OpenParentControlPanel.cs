/*
 * Button that opens the parent check panel, hidden at Start, and blocks clicks through to the
 * fuzzy house while it is open; ParentsControl's exit button allows them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenParentControlPanel : MonoBehaviour {

    [SerializeField]
    private ParentsControl _thisParentControlPanel;

    private Button _thisButton;

    // Use this for initialization
    void Awake()
    {

        _thisButton = GetComponent<Button>();
       
    }

	void Start ()
    {

        _thisButton.onClick.AddListener(ClickedOnButton);

        _thisParentControlPanel.gameObject.SetActive(false);
	}

    private void ClickedOnButton()
    {
        IntroTimeline.Instance.canClickToFuzzyHouse = false;
        _thisParentControlPanel.gameObject.SetActive(true);
    }
}

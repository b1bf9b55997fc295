using UnityEngine;

// Include the namespace required to use Unity UI and Input System
using UnityEngine.UI;

public class ShowStoreBasedOnPlatform : MonoBehaviour
{
    // variables for different logos
    [SerializeField]
    private Sprite _appStore;
    [SerializeField]
    private Sprite _googlePlayStore;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // code currently set only to android
        this.GetComponent<Image>().sprite = _googlePlayStore;
    }
}

/*
 * Deactivates its GameObject at Start when GameController reports the premium version, so it stays
 * visible only in the free one.
 */
using UnityEngine;

public class ShowOnlyInFreeVersion : MonoBehaviour {
    // Use this for initialization
    void Start () {

        if (GameController.Instance.IsPremiumVersion)
            gameObject.SetActive(false);
    }
	
}

using UnityEngine;

/// <summary>
/// The script is placed on the 'Washbasin' game object in the Prefabs folder. It is used to determine, if the Fuzzy is allowed to wash
/// hands at the sink, depending on if another Fuzzy is already washing hands there. The script will also handle the collider check, when 
/// switching between background and edit mode.
/// </summary>
[RequireComponent(typeof(ReceiveHoverEffect))]
[RequireComponent(typeof(ReceiveDropEffect))]
public class Washbasin : MonoBehaviour, IFuzzyInteractiveObject {
    /////--- Serialized Variables ---/////

    [SerializeField] private Vector3 _offsetPosition = Vector3.zero;


    /////--- Private Variables ---/////

    private bool _haveFuzzyWashingHands;

    private BoxCollider2D _thisBoxCollider2D;


    private void Awake() {
        // Only a BoxCollider2D is toggled; another collider type would stay as it is in edit mode.
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();

        // Unlike Bed and Chair, occupancy is kept only here and not in GameController, so every
        // Washbasin starts empty.
        _haveFuzzyWashingHands = false;
    }

    // Use this for initialization
    private void Start() {
        // add delegates, so the edit mode can activate the collider, show if the washbasin is hover-over and position the Fuzzy for washing hands.
        GetComponent<ReceiveHoverEffect>().fuzzyHoverEvent += ShowFuzzyWashingHands;
        GetComponent<ReceiveDropEffect>().fuzzyDropEvent += PlaceFuzzyAtWashbasin;

        // Fuzzies add a delegate, so the colliders can be turned off/on/-between background/edit mode.
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    /// <summary>
    /// Method is used to show Fuzzy washing hands, if he is allowed to. If Fuzzy is not allowed to wash hands, then the Fuzzy will be
    /// shown in the background behind the washbasin. (method is called through the ReceiveHoverEffect delegate).
    /// </summary>
    private void ShowFuzzyWashingHands(Fuzzy fuzzy, bool isOver) {

        // show Fuzzy if he is allowed to do so
        if (isOver && !_haveFuzzyWashingHands) {
            // The hover check reads only the local flag, which the drop sets and
            // RemoveFuzzyFromObject clears.
            fuzzy.ShowFuzzyWashingHands();
        }
        else { // Fuzzy is not allowed to wash hands and will be back ground as 'ShowFuzzyNotOverObject'
            fuzzy.ShowFuzzyNotOverObject();
        }
    }

    /// <summary>
    /// Method is used to update which position the Fuzzy will be placed, to wash his hands at this washbasin.
    /// (method is called through the ReceiveDropEffect delegate)
    /// </summary>
    private void PlaceFuzzyAtWashbasin(Fuzzy fuzzy) {
        if (!_haveFuzzyWashingHands) {

            fuzzy.PlaceFuzzyTooWashHands(this);

            // update the position of the Fuzzy on the washbasin
            fuzzy.SetFuzzyAtPosition(transform.position + _offsetPosition);

            GameController.Instance.PlayPlaceFuzzyOnInteractibeObjectSound();

            // The flag is set after the Fuzzy is placed, and RemoveFuzzyFromObject is the only
            // place that resets it.
            _haveFuzzyWashingHands = true;
        }
    }

    /// <summary>
    /// (Interface method) Method is called from the Fuzzy, when there is no longer a Fuzzy placed on this object anymore.
    /// </summary>
    public void RemoveFuzzyFromObject() {
        _haveFuzzyWashingHands = false;
    }

    /// <summary>
    /// Method is used to disable/enable the collider on this washbasin
    /// </summary>
    private void EnableCollider(bool enable) {
        if (_thisBoxCollider2D != null) {
            _thisBoxCollider2D.enabled = enable;
        }
    }
}

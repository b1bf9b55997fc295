using UnityEngine;

/// <summary>
/// Script is placed on the 'Armchair', 'Chair Iron', 'Chair Wood', 'Couch' and 'Step Stool' game objects in the Prefabs folder. It is used
/// to handle the sitting animation of the Fuzzy, as well as the position on the chair.  The script also support that for example the 'Couch' can
/// support two Fuzzies to sit at the same time.
/// </summary>
[RequireComponent(typeof(ReceiveHoverEffect))]
[RequireComponent(typeof(ReceiveDropEffect))]
public class Chair : MonoBehaviour, IFuzzyInteractiveObject {
    /////--- Serialized Variables ---/////

    [SerializeField] private FuzzyDirection _directionForThisChair = FuzzyDirection.Right;
    [SerializeField] private ChairType _thisChairType;
    [SerializeField] private Vector3 _offsetPosition = Vector3.zero;
    [SerializeField] private SortingLayers _placeFuzzyInThisLayer = SortingLayers.TopLevelFuzzy;
    [SerializeField] private bool _shouldPlaySoundEffectFromFuzzy = false;


    /////--- Private Variables ---/////

    private ReceiveHoverEffect _thisHoverEffect;
    private ReceiveDropEffect _thisDropEffect;

    private bool _haveFuzzyOnThisChair;

    private Collider2D _thisCollider2D;


    /////--- Properties ---/////

    public bool HaveFuzzyOnChair { get { return _haveFuzzyOnThisChair; } }
    public FuzzyDirection DirectionForFuzzy { get { return _directionForThisChair; } }


    private void Awake() {
        _thisHoverEffect = GetComponent<ReceiveHoverEffect>();
        _thisDropEffect = GetComponent<ReceiveDropEffect>();
        _thisCollider2D = GetComponent<Collider2D>();
    }

    // Use this for initialization
    private void Start() {
        // add delegates
        _thisHoverEffect.fuzzyHoverEvent += ShowFuzzySitting;
        _thisDropEffect.fuzzyDropEvent += PlaceFuzzyOnChair;

        // Fuzzies add a delegate, so the colliders can be turned off/on/-between background/edit mode.
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;

        // Occupancy lives per ChairType in GameController, so chairs sharing a type share one
        // seat.
        _haveFuzzyOnThisChair = GameController.Instance.GetChairHaveFuzzy(_thisChairType);
    }

    /// <summary>
    /// Method is used to show Fuzzy sitting on the chair, if he is allowed to. If Fuzzy is not allowed to sit, then the Fuzzy will be
    /// shown in the background behind the chair. (method is called through the ReceiveHoverEffect delegate).
    /// </summary>
    private void ShowFuzzySitting(Fuzzy fuzzy, bool isOver) {

        // The flag is refreshed on each hover, so the drop check below uses the latest shared
        // state.
        _haveFuzzyOnThisChair = GameController.Instance.GetChairHaveFuzzy(_thisChairType);
        if (isOver && !_haveFuzzyOnThisChair) {
            fuzzy.ShowFuzzySitting(_directionForThisChair);
        }
        else { // Fuzzy is not allowed to sit and will be back ground as 'ShowFuzzyNotOverObject'
            fuzzy.ShowFuzzyNotOverObject();
        }

    }

    /// <summary>
    /// Method is used to update which position the Fuzzy will be placed if he is allowed to. (method is called through the ReceiveDropEffect delegate)
    /// </summary>
    public void PlaceFuzzyOnChair(Fuzzy fuzzy) {

        // is this chair allowed to have a fuzzy dropped on it?
        if (!_haveFuzzyOnThisChair && !(fuzzy.IsCurrentlyPlacedOnObject)) {

            // Fuzzy have been dropped on this interactive object -> tell the Fuzzy which direction the Fuzzy should be facing
            fuzzy.PlaceFuzzyOnChair(_directionForThisChair, this);

            // update the position of the Fuzzy on the chair
            fuzzy.SetFuzzyAtPosition(transform.position + _offsetPosition);

            // add the Fuzzy to the correct sorting layer
            fuzzy.SetSortingLayerForFuzzy(_placeFuzzyInThisLayer, false);

            GameController.Instance.PlayPlaceFuzzyOnInteractibeObjectSound();

            // A drop is refused if the chair is taken or the Fuzzy already sits on another object.
            // The local flag and the shared record are set together so later hovers agree.
            _haveFuzzyOnThisChair = true;
            GameController.Instance.SetChairToHaveFuzzy(_thisChairType, true);

            if (_shouldPlaySoundEffectFromFuzzy) {
                // The extra sound plays only on chairs with the serialized flag set, after the
                // Fuzzy is placed.
                fuzzy.PlayFuzzyToiletSound();
            }
        }
    }

    /// <summary>
    /// (Interface method) Method is called from the Fuzzy, when there is no longer a Fuzzy placed on this object anymore.
    /// </summary>
    public void RemoveFuzzyFromObject() {
        // Both the local flag and the shared ChairType record are cleared, freeing the seat for
        // every chair of this type.
        _haveFuzzyOnThisChair = false;
        GameController.Instance.SetChairToHaveFuzzy(_thisChairType, false);
    }

    /// <summary>
    /// Method is used to disable/enable the collider on this chair.
    /// </summary>
    private void EnableCollider(bool enable) {
        // Only the hover and drop components are required, so the chair may have no collider.
        if (_thisCollider2D != null) {
            _thisCollider2D.enabled = enable;
        }
    }
}

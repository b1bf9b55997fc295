using UnityEngine;

/// <summary>
/// Script is placed on the 'BedRight' and 'BedLeft' objects in the Prefabs folder. This script is used as an Interactive Object and makes
/// sure to check if the Fuzzy is already lain down on the bed. It also handles the start position of the Fuzzy, when the Fuzzy have been dropped.
/// It also make sure that the quilt is updated if the bed is empty or contain a Fuzzy.
/// </summary>
[RequireComponent(typeof(ReceiveHoverEffect))]
[RequireComponent(typeof(ReceiveDropEffect))]
public class Bed : MonoBehaviour, IFuzzyInteractiveObject {
    /////--- Serialized Variables ---/////

    [SerializeField] private FuzzyDirection _directionForThisBed = FuzzyDirection.Right;
    [SerializeField] private BedType _thisBedType;
    [SerializeField] private Vector3 _offsetPositionForPlacingFuzzy = Vector3.zero;
    [SerializeField] private SortingLayers _placeFuzzyInThisLayer = SortingLayers.TopLevelFuzzy;
    [SerializeField] private Vector3 _offsetPositionForPlacingObjectFuzzyCouldHave = Vector3.zero;

    [SerializeField] private Transform _transformOfQuilt;
    [SerializeField] private Vector3 _containFuzzyPosition;


    /////--- Private Variables ---/////

    private Vector3 _dosNotContainFuzzyPosition;

    private bool _haveFuzzyOnThisBed = false;

    private Collider2D _thisCollider2D = null;

    private Fuzzy _lastFuzzyPlacedInBed = null;


    private void Awake() {
        _thisCollider2D = GetComponent<Collider2D>();
    }

    // Use this for initialization
    private void Start() {
        // add delegates, so the edit mode can activate the collider and show if the bed is hover-over.
        GetComponent<ReceiveHoverEffect>().fuzzyHoverEvent += ShowFuzzyLaying;
        GetComponent<ReceiveDropEffect>().fuzzyDropEvent += PlaceFuzzyOnBed;

        // Fuzzies add a delegate, so the colliders can be turned off/on/-between background/edit mode.
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;

        // save the position for the 'empty-bed-state'
        _dosNotContainFuzzyPosition = _transformOfQuilt.localPosition;

        // Start reads the quilt without a null check, so the quilt and its DragToChangeCurtain
        // must be assigned or Start throws.
        _transformOfQuilt.GetComponent<DragToChangeCurtain>().draggedToFullEvent += MakeFuzzySleep;

        // ask the GameController if this bed have a Fuzzy on it
        UpdateHaveFuzzyInBed();

        // This restores the Fuzzy that GameController has for this bed type and links it back to
        // this bed, so it can later call RemoveFuzzyFromObject here.
        if (_haveFuzzyOnThisBed) {
            _lastFuzzyPlacedInBed = GameController.Instance.GetFuzzyInBed(_thisBedType);
            _lastFuzzyPlacedInBed.UpdateInteractiveObject(this);
        }

        // update the Quilt to show a Fuzzy or not
        UpdateQuilt(_haveFuzzyOnThisBed);
    }


    /// <summary>
    /// Method is used to show Fuzzy laying down, if he is allowed to do so. If Fuzzy is not allowed to do so,
    /// then the Fuzzy will be shown in the background behind the bed. (method is called through the ReceiveHoverEffect delegate)
    /// </summary>
    private void ShowFuzzyLaying(Fuzzy fuzzy, bool isOver) {
        // Occupancy is stored per BedType in GameController, so it is re-read on each hover
        // instead of trusting the local field.
        UpdateHaveFuzzyInBed();

        // show Fuzzy if he is allowed to do so
        if (isOver && !_haveFuzzyOnThisBed) {
            fuzzy.ShowFuzzyLaying(_directionForThisBed);
        }
        else { // Fuzzy is not allowed to lay and will be back ground as 'ShowFuzzyNotOverObject'
            fuzzy.ShowFuzzyNotOverObject();
        }
    }

    /// <summary>
    /// Method is used to update if the this bed is containing a Fuzzy, so nobody else can place Fuzzies.
    /// </summary>
    private void UpdateHaveFuzzyInBed() {
        _haveFuzzyOnThisBed = GameController.Instance.GetBedTypeContainsFuzzy(_thisBedType);
    }

    /// <summary>
    /// Method is used determine where on the bed the Fuzzy will be placed and also update some special cases, if the fuzzy have held an object.
    /// (method is calls through the ReceiveDropEffect delegate)
    /// </summary>
    private void PlaceFuzzyOnBed(Fuzzy fuzzy) {

        // is this bed allowed to have a fuzzy dropped on it?
        if (!_haveFuzzyOnThisBed) {
            // Only the flag from the last hover or from Start is checked here. UpdateQuilt(true)
            // below sets it, so a second drop is ignored.
            _lastFuzzyPlacedInBed = fuzzy;

            // we want the Game controller to remember, that this bed have a Fuzzy
            GameController.Instance.SetBedTypeToContainFuzzy(_thisBedType, true);
            // Both the flag and the Fuzzy are recorded under this BedType, which Start reads to
            // rebuild the bed.
            GameController.Instance.SetFuzzyInBed(_thisBedType, fuzzy);

            // Fuzzy have been dropped on this interactive object -> tell the Fuzzy which direction the Fuzzy should be facing in the bed
            fuzzy.PlaceFuzzyOnBed(_directionForThisBed, this, (transform.position + _offsetPositionForPlacingObjectFuzzyCouldHave));

            // update the position of the Fuzzy on the bed
            fuzzy.SetFuzzyAtPosition(transform.position + _offsetPositionForPlacingFuzzy);

            GameController.Instance.PlayPlaceFuzzyOnInteractibeObjectSound();

            // add the Fuzzy to the correct sorting layer
            fuzzy.SetSortingLayerForFuzzy(_placeFuzzyInThisLayer, false);

            // there are a Fuzzy in the bed -> update the quilt at the bed
            UpdateQuilt(true);
        }
    }

    /// <summary>
    /// Method is used to make Fuzzy sleep, if allowed to. (method is called through the DragToChangeCurtain delegate, and also
    /// by the Quilt placement in the bed)
    /// </summary>
    private void MakeFuzzySleep(bool shouldSleep) {
        // Dragging the quilt to full also fires on an empty bed. Nothing happens unless the bed is
        // marked occupied and a Fuzzy reference is held.
        if (_haveFuzzyOnThisBed && _lastFuzzyPlacedInBed != (null)) {
            _lastFuzzyPlacedInBed.MakeFuzzySleep(shouldSleep);
        }
    }

    /// <summary>
    /// (Interface method) Method is called from the Fuzzy, when there is no longer a Fuzzy placed on this object anymore. We can then change
    /// the Quilt, since it was show no Fuzzy have been placed in the bed.
    /// </summary>
    public void RemoveFuzzyFromObject() {
        // UpdateQuilt(false) also clears GameController's flag and Fuzzy for this bed type.
        UpdateQuilt(false);
    }

    /// <summary>
    /// Method is used to disable/enable the collider on this bed.
    /// </summary>
    private void EnableCollider(bool enable) {
        if (_thisCollider2D != null) {
            _thisCollider2D.enabled = enable;
        }
    }

    /// <summary>
    /// Method is used to show the Quilt in this bed, if a Fuzzy have been placed on the bed.
    /// </summary>
    private void UpdateQuilt(bool haveFuzzy) {
        // After a drop or removal, the local flag is changed only here, and it always matches the
        // quilt position set below.
        _haveFuzzyOnThisBed = haveFuzzy;

        if (_transformOfQuilt != null) {
            // if the Fuzzy is laying in bed, then we want to have the Quilt in one position, otherwise, it is in another!
            if (_haveFuzzyOnThisBed) {
                _transformOfQuilt.localPosition = _containFuzzyPosition;
            }
            else {
                // This is the quilt's scene position captured in Start before any Fuzzy was
                // placed.
                _transformOfQuilt.localPosition = _dosNotContainFuzzyPosition;
            }
        }
        
        // remove any references to a Fuzzy in bed
        if (!haveFuzzy) {
            // Only removal is written back. On true, PlaceFuzzyOnBed has already stored it, and
            // Start passes the value it read from GameController.
            GameController.Instance.SetBedTypeToContainFuzzy(_thisBedType, false);
            GameController.Instance.SetFuzzyInBed(_thisBedType, null);
        }        
    }
}

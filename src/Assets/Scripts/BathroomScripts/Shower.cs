using UnityEngine;

/// <summary>
/// Script is placed on the bathtub with its shower in the Bathroom. It is used as an Interactive Object: a Fuzzy that falls on the
/// bath trigger goes into the bath, if no other Fuzzy is in it. It also remembers when the soap bubbles have reached the end of their
/// animation, and lets a bath toy dropped into the tub float.
/// </summary>
[RequireComponent(typeof(ReceiveDropEffect))]
public class Shower : MonoBehaviour, IFuzzyInteractiveObject {
    /////--- Serialized Variables ---/////

    [SerializeField] private Vector3 _offsetPositionForPlacingFuzzy = Vector3.zero;
    [SerializeField] private SortingLayers _placeFuzzyInThisLayer = SortingLayers.TopLevelFuzzy;


    /////--- Public Enums ---/////

    public enum ShowerConditions {
        WaterInBathTub,
        ShowerheadWaterRunning,
        BathTubPlugedIn,
        SoapBubblesInWater,
        HasFuzzyInBathTub
    }

    public static Shower Instance { get; private set; }


    private void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(this.gameObject);
        }
        Instance = this;
    }

    // Use this for initialization
    private void Start() {
        // add delegate, so a bath toy dropped in the tub starts floating
        GetComponent<ReceiveDropEffect>().dropObjectEvent += PlaceToyInBathTub;
    }

    /// <summary>
    /// Method is called by the Fuzzy, when it lands on the bath trigger. The Fuzzy goes into the bath, if there is no Fuzzy in it already.
    /// </summary>
    public void FuzzyFallInToThisBath(Fuzzy fuzzy) {
        if (!GameController.Instance.GetBathRoomCondition(ShowerConditions.HasFuzzyInBathTub)) {
            fuzzy.PlaceFuzzyInBath(this);
            fuzzy.ShowFuzzyInBath();

            // update the position and the sorting layer of the Fuzzy in the bath
            fuzzy.SetFuzzyAtPosition(transform.position + _offsetPositionForPlacingFuzzy);
            fuzzy.SetSortingLayerForFuzzy(_placeFuzzyInThisLayer, false);

            GameController.Instance.PlayPlaceFuzzyOnInteractibeObjectSound();

            GameController.Instance.SetBathRoomConditions(ShowerConditions.HasFuzzyInBathTub, true);
        }
    }

    /// <summary>
    /// (Interface method) Method is called from the Fuzzy, when there is no longer a Fuzzy placed in the bath.
    /// </summary>
    public void RemoveFuzzyFromObject() {
        GameController.Instance.SetBathRoomConditions(ShowerConditions.HasFuzzyInBathTub, false);
    }

    /// <summary>
    /// Method is called by the TriggerSoapBubbles, when the soap bubble animation has reached its end.
    /// </summary>
    public void SoapBubbleReachEnd() {
        GameController.Instance.SetBathRoomConditions(ShowerConditions.SoapBubblesInWater, true);
    }

    /// <summary>
    /// Method is used to make a bath toy float in the tub. (method is called through the ReceiveDropEffect delegate)
    /// </summary>
    private void PlaceToyInBathTub(GameObject go) {
        BathroomToy toy = go.GetComponent<BathroomToy>();

        if (toy != null) {
            go.GetComponent<MovableObject>().shouldIgnoreDeselect = true;
            toy.isInBathTub = true;
        }
    }
}

/*
 * Seats a fuzzy dropped on the table at the first empty chair, in serialized array order. It also
 * enables or disables its box collider when the game controller raises the collider event.
 */
using UnityEngine;

public class KitchenTable : MonoBehaviour
{

    #region variables
    [SerializeField]
    Chair[] _chairsAroundTheKitchenTable;

    int _numberOfChairs;

    BoxCollider2D _thisBoxCollider2D;

    #endregion

    void Awake()
    {
        _numberOfChairs = _chairsAroundTheKitchenTable.Length;
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        GetComponent<ReceiveDropEffect>().fuzzyDropEvent += PlaceFuzzyAtNextEmptySeat;
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    //try to place the fuzzy at empty kitchen chairs, from left to right
    void PlaceFuzzyAtNextEmptySeat(Fuzzy fuzzy)
    {
        // If every chair is taken, the loop ends without seating, and the fuzzy is left as it was.
        for (int i = 0; i < _numberOfChairs; i++)
        {
            bool isFuzzyOnChair = _chairsAroundTheKitchenTable[i].HaveFuzzyOnChair;
            if (!isFuzzyOnChair)
            {
                FuzzyDirection directionToChair = _chairsAroundTheKitchenTable[i].DirectionForFuzzy;
                 // The sitting pose uses the chair's direction and is set before the chair records
                 // the fuzzy. The break stops after one seat is filled.
                 fuzzy.ShowFuzzySitting(directionToChair);
                _chairsAroundTheKitchenTable[i].PlaceFuzzyOnChair(fuzzy);
                break;
            }
        }
    }

    // enable/disable the box collide
    void EnableCollider(bool enable)
    {
        // The null check covers a GameObject with no BoxCollider2D.
        if (_thisBoxCollider2D != null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }
}

/*
 * Accepts toothbrushes dropped on it and marks each one as placed through
 * Toothbrush.PlaceToothbrushOnHolder. Each brush is moved to the holder's position plus an offset
 * for its color. The holder's collider follows GameController's changeObjectCollidersEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToothbrushHolder : MonoBehaviour
{
    [SerializeField]
    private Vector3 _redToothbrushOffsetPosition;
    [SerializeField]
    private Vector3 _greenToothbrushOffsetPosition;
    [SerializeField]
    private Vector3 _blueToothbrushOffsetPosition;
    [SerializeField]
    private Vector3 _yellowToothbrushOffsetPosition;
    private BoxCollider2D _thisBoxCollider2D;

    private void Awake()
    {
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        GetComponent<ReceiveDropEffect>().dropObjectEvent += PlaceToothbrush;
        GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    }

    /// <summary>
    /// Assumes the dropped object has a Toothbrush component. The brush is marked as placed before
    /// it moves, so a color with no case still counts as placed but keeps its position. For
    /// example, a Green brush on a holder at (1,2,0) with offset (0.5,0,0) lands at (1.5,2,0).
    /// </summary>
    private void PlaceToothbrush(GameObject go)
    {
        Toothbrush toothbrush = go.GetComponent<Toothbrush>();
        toothbrush.PlaceToothbrushOnHolder();
        GameController.Instance.PlayRandomPlaceObjectSound();

        switch (toothbrush.ToothbrushColor)
        {
            case FuzzyColor.Red:
                go.transform.position = this.transform.position + _redToothbrushOffsetPosition;
                break;
            case FuzzyColor.Green:
                go.transform.position = this.transform.position + _greenToothbrushOffsetPosition;
                break;
            case FuzzyColor.Blue:
                go.transform.position = this.transform.position + _blueToothbrushOffsetPosition;
                break;
            case FuzzyColor.Yellow:
                go.transform.position = this.transform.position + _yellowToothbrushOffsetPosition;
                break;
            default:
                break;
        }


    }

    private void EnableCollider(bool enable)
    {
        if(_thisBoxCollider2D!=null)
        {
            _thisBoxCollider2D.enabled = enable;
        }
    }
}

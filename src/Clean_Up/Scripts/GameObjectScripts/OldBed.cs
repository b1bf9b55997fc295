/*
 * Moves either of two quilts to one of two configured local heights, depending on whether the bed
 * holds Fuzzy. The quilt's local X and Z are kept unchanged.
 */
using UnityEngine;

public class OldBed : MonoBehaviour
{
    [SerializeField]
    private Transform _mainQuiltTransform;
    [SerializeField]
    private float _mainQuiltYCoordinateContainFuzzy;
    [SerializeField]
    private float _mainQuiltYCoordinateWithoutFuzzy;
    [SerializeField]
    private Transform _secondQuiltTransform;
    [SerializeField]
    private float _secondQuiltYCoordinateContainFuzzy;
    [SerializeField]
    private float _secondQuiltYCoordinateWithoutFuzzy;

    public enum QuiltType
    {
        Main,
        Second
    }

    /// <summary>
    /// Only the named quilt moves. For example, Second with containsFuzzy false sets the second
    /// quilt's local Y to _secondQuiltYCoordinateWithoutFuzzy and leaves the main quilt alone. An
    /// enum value outside the two cases changes nothing.
    /// </summary>
    public void ChangePositionOfQuilt(QuiltType type, bool containsFuzzy)
    {
        float newCoordinate = 0f;
        switch (type)
        {
            case QuiltType.Main:
                newCoordinate = containsFuzzy ? _mainQuiltYCoordinateContainFuzzy : _mainQuiltYCoordinateWithoutFuzzy;
                _mainQuiltTransform.localPosition = new Vector3(_mainQuiltTransform.localPosition.x, newCoordinate, _mainQuiltTransform.localPosition.z);
                break;
            case QuiltType.Second:
                newCoordinate = containsFuzzy ? _secondQuiltYCoordinateContainFuzzy : _secondQuiltYCoordinateWithoutFuzzy;
                _secondQuiltTransform.localPosition = new Vector3(_secondQuiltTransform.localPosition.x, newCoordinate, _secondQuiltTransform.localPosition.z);
                break;
            default:
                break;
        }
    }
}

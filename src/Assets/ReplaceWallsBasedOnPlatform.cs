/*
 * Moves the object once at load to a fixed horizontal position on its chosen side, keeping its own
 * height and depth: 7 or -7 when marked as a wall, otherwise 7.9 or -7.9.
 */
using UnityEngine;

public class ReplaceWallsBasedOnPlatform : MonoBehaviour
{
    enum WallSide
    {
        Right = 0,
        Left = 1
    }

    [SerializeField]
    private WallSide _thisWallSide;
    [SerializeField]
    private bool _isWall;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        Vector3 originalPosition = Vector3.zero;

        if (_isWall)
        {
            originalPosition.x = _thisWallSide == WallSide.Right ? 7.0f : -7.0f;
        }
        else
        {
			originalPosition.x = _thisWallSide == WallSide.Right ? 7.9f : -7.9f;
		}
        originalPosition.y = transform.position.y;
        originalPosition.z = transform.position.z;

        transform.position = originalPosition;
    }
}

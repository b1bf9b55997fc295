/*
 * Shows one dialled digit by picking a sprite from a serialized array by index. An index of -1
 * clears the sprite instead.
 */
using UnityEngine;

public class DialNumber : MonoBehaviour
{

    #region variables
    [SerializeField]
    Sprite[] _dialNumbers;

    SpriteRenderer _thisSpriteRenderer;

    #endregion

    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Sets the dialed number
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetDialedNumber(int index)
    {
        // The null check skips calls that arrive before Awake has cached the renderer. Any index
        // other than -1 must lie within the sprite array.
        if (_thisSpriteRenderer != null)
        {
            if (index == -1)
            {
                _thisSpriteRenderer.sprite = null;
            }
            else if (_thisSpriteRenderer != null)
            {
                _thisSpriteRenderer.sprite = _dialNumbers[index];
            }
        }
    }

}

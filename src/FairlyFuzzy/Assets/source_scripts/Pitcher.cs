using UnityEngine;
using UnityEngine.EventSystems;

public class Pitcher : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{

    [SerializeField]
    private SpriteRenderer _pourLiquidRenderer;

    [SerializeField]
    private SpriteRenderer _newSpriteRenderer;

    [SerializeField]
    private Color _colorOfContent;

    [SerializeField]
    private BoxCollider2D _pourLiquidCollider;

    private PourLiquid _currentPourLiquid;

	void Awake ()
	{
	    // The pour visual and collider stay off until a drag begins.
	    _pourLiquidRenderer.enabled = false;
	    _pourLiquidCollider.enabled = false;
	}

    /// <summary>
    /// Returns the color of this pichers
    /// </summary>
    /// <returns></returns>
    public Color ColorOfThisPitchersContent()
    {
        return _colorOfContent;
    }

    /// <summary>
    /// Turn on the source renderer and rotate this picher
    /// </summary>
    /// <param name="pl"></param>
    public void TurnPitcher(PourLiquid pl)
    {

        // Kept so OnEndDrag can stop this cup's sound; it stays set after ResetPitcher.
        _currentPourLiquid = pl;
        // Only this renderer's transform tilts 45 degrees about z; Quaternion.identity in
        // ResetPitcher undoes it.
        _newSpriteRenderer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45f));
        _pourLiquidRenderer.enabled = true;
    }

    /// <summary>
    /// Turn off the source renderer and set rotation null
    /// </summary>
    public void ResetPitcher()
    {
        _newSpriteRenderer.transform.rotation = Quaternion.identity;
        _pourLiquidRenderer.enabled = false;
    }

    //enables the pour collider while dragging
    public void OnBeginDrag(PointerEventData eventData)
    {
        _pourLiquidCollider.enabled = true;
    }


    /// <summary>
    /// Resets the pitcher, stops the pour sound and disables the pour collider
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        ResetPitcher();
        // Null when no cup has been poured into yet.
        if (_currentPourLiquid != null)
        {
            _currentPourLiquid.PlaySound(false);
        }
        // The pour collider is only active during a drag, so a resting pitcher cannot fill a cup.
        _pourLiquidCollider.enabled = false;
    }
}

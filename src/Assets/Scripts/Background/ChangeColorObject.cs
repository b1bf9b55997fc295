using UnityEngine;


public class ChangeColorObject : MonoBehaviour {

	/// <summary>
	/// The sprites to choose between (should be correct order from FuzzyColor enum)
	/// </summary>
	[SerializeField] private Sprite[] _spritesToChooseBetween;

	/// <summary>
	/// Wether or not this object should ignore the event called from the gamecontorller for deactivating colliders
	/// </summary>
	[SerializeField] private bool _shouldIgnoreEvent;

	[SerializeField] private BackgroundType _thisBackgroundType;
	public BackgroundType TypeOfBackground { get { return _thisBackgroundType; } }

    private SpriteRenderer _thisSpriteRenderer;
    private BoxCollider2D _thisBoxCollider2D;

    void Awake() {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        // Make sure that the collider is disabled while starting up
        EnableCollider(false);
    }

    // Use this for initialization
    void Start() {
        GameController.Instance.changeBackgroundCollidersEvent += EnableCollider;
    }

    public void SetColorForThisObject(FuzzyColor fuzzyColor)
    {
        // The enum value is used as the array index, so the sprites must follow the FuzzyColor
        // order and cover every value, or this throws.
        _thisSpriteRenderer.sprite = _spritesToChooseBetween[(int)fuzzyColor];
    }

    private void EnableCollider(bool enable)
    {
        if (_thisBoxCollider2D != null)
        {
            // With the ignore flag set, the collider stays enabled whatever the event asks.
            _thisBoxCollider2D.enabled = enable || _shouldIgnoreEvent;
        }
    }
}

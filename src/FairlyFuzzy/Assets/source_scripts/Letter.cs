using UnityEngine;
using UnityEngine.EventSystems;

public class Letter : MonoBehaviour, IChangeSprite
{
    /// <summary>
    /// This class uses the idea, that we have different sprites for different sides
    /// </summary>

    [SerializeField]
    private Sprite _letterClosed, _letterFrontReading, _letterSideReading;

    private SpriteRenderer _thisSpriteRenderer;

    /// <summary>
    /// Kept so UpdateGraphic knows whether to mirror.
    /// </summary>
    private FuzzyDirection _lastUsedFuzzyDirection;


    #region box-collider
    private BoxCollider2D _thisBoxCollider2D;
    //the letter will be dropped from the top, so we need one collider
    /*normal = beschreibung of a letter*/
    private Vector2 _offsetNormal;
    [SerializeField]
    private Vector2 _offsetTurned;
    //That's needed, because even if the position is diffrent, it needs to use the same collider
    private Vector2 _sizeNormal;
    [SerializeField]
    private Vector2 _sizeTurned;
    #endregion

    void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        // The editor values of the collider become the normal shape; the turned shape comes from
        // the serialized fields.
        _offsetNormal = _thisBoxCollider2D.offset;
        _sizeNormal = _thisBoxCollider2D.size;
    }

    void Start()
    {
        GetComponent<MovableObject>().SetChangeSprite(this);
    }


    public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
    {
        // Left and Right both use the side-reading sprite and the turned collider; only Front uses
        // the front sprite with the normal collider.
        if (fuzzy.LastUsedFuzzyDirection != FuzzyDirection.Front)
        {
            _thisSpriteRenderer.sprite = _letterSideReading;
            SetToColliderToNormalSize(false);
        }
        else
        {
            _thisSpriteRenderer.sprite = _letterFrontReading;
            SetToColliderToNormalSize(true);
        }
        _lastUsedFuzzyDirection = fuzzy.LastUsedFuzzyDirection;
        UpdateGraphic();
    }

    /// Important: sets the letter to default
    public void ChangeSpriteOnRemove()
    {
        // The closed letter always uses the normal collider shape.
        _thisSpriteRenderer.sprite = _letterClosed;
        SetToColliderToNormalSize(true);
    }

    private void UpdateGraphic()
    {
        //looking to left hand side, it needs mirror faces
        var mirrorScale = transform.localScale;
        // Only Left gives a negative x scale; Abs keeps the magnitude, so 0.8 becomes -0.8 for
        // Left and 0.8 otherwise.
        mirrorScale.x = _lastUsedFuzzyDirection == FuzzyDirection.Left ? -Mathf.Abs(mirrorScale.x) : Mathf.Abs(mirrorScale.x);
        transform.localScale = mirrorScale;
    }

    private void SetToColliderToNormalSize(bool useNormal)
    {
        if (useNormal)
        {
            _thisBoxCollider2D.offset = _offsetNormal;
            _thisBoxCollider2D.size = _sizeNormal;
        }
        else
        {
            _thisBoxCollider2D.offset = _offsetTurned;
            _thisBoxCollider2D.size = _sizeTurned;
        }
    }
}

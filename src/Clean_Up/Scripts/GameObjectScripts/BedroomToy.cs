/*
 * Lets a teddy bear be dropped into this toy and pulled out again. A drop reported by the
 * ReceiveDropEffect on the same object parents the bear under the toy and calls
 * TeddyBear.SetTeddyBearInToy, which swaps the bear's collider to its in-toy shape. The toy also
 * shows a separate bear renderer set in the Inspector and switches its own collider to a larger
 * shape. TookTeaddyBearOutOfToy is called back by the bear and undoes the toy's side of this.
 * While the bear is inside, each object holds a reference to the other.
 */
using UnityEngine;

public class BedroomToy : MonoBehaviour
{
    private ReceiveDropEffect _thisBedroomToy;
    private TeddyBear _thisTeddyBear;
    [Header("Bedroom Toy")]
    [SerializeField]
    private Vector2 _bedroomToyColliderOffsetWithTeaddyBear;
    [SerializeField]
    private Vector2 _bedroomToyColliderSizeWithTeaddyBear;
    private Vector2 _bedroomToyColliderSizeWithoutTeaddyBear;
    private Vector2 _bedroomToyColliderOffsetWithoutTeaddyBear;
    [SerializeField]
    [Header("Teddy Bear")]
    private Vector2 _teddyBearColliderOffsetInBedroomToy;
    [SerializeField]
    private Vector2 _teddyBearColliderSizeInBedroomToy;
    private BoxCollider2D _thisBoxCollider2D;
    private int _sortingIndexForTeddyBear;
    [SerializeField]
    private SpriteRenderer _teddyBaerRenderer;
    private AudioSource _thisAudioSource;

    private void Awake()
    {
        _thisBedroomToy = GetComponent<ReceiveDropEffect>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisAudioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        _thisBedroomToy.dropObjectEvent += PlaceTeaddyBear;
        // These are read in Start, before any bear can be dropped, so they hold the collider shape
        // set in the scene. TookTeaddyBearOutOfToy restores that shape.
        _bedroomToyColliderSizeWithoutTeaddyBear = _thisBoxCollider2D.size;
        _bedroomToyColliderOffsetWithoutTeaddyBear = _thisBoxCollider2D.offset;
        _teddyBaerRenderer.enabled = false;
    }


    /// <summary>
    /// Runs on a drop and assumes the dropped object has a TeddyBear component. It places the bear
    /// at this toy's origin, then plays the toy's sound.
    /// </summary>
    private void PlaceTeaddyBear(GameObject go)
    {
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        _thisTeddyBear = go.GetComponent<TeddyBear>();
        _thisTeddyBear.SetTeddyBearInToy(this, _teddyBearColliderOffsetInBedroomToy, _teddyBearColliderSizeInBedroomToy);
        _teddyBaerRenderer.enabled = true;
        _thisBoxCollider2D.size = _bedroomToyColliderSizeWithTeaddyBear;
        _thisBoxCollider2D.offset = _bedroomToyColliderOffsetWithTeaddyBear;
        _thisAudioSource.Play();
    }

    /// <summary>
    /// Needs _thisTeddyBear to have been set by PlaceTeaddyBear. It hands the bear to the transform
    /// GameController returns for the current room, then clears the reference.
    /// </summary>
    public void TookTeaddyBearOutOfToy()
    {
        _thisBoxCollider2D.size = _bedroomToyColliderSizeWithoutTeaddyBear;
        _thisBoxCollider2D.offset = _bedroomToyColliderOffsetWithoutTeaddyBear;
        _thisTeddyBear.transform.parent = GameController.Instance.SetObjectToCurrentRoom();
        _thisTeddyBear = null;
        _teddyBaerRenderer.enabled = false;
    }
}

/*
 * Lets a teddy bear sit inside a BedroomToy and come out again when dragged. SetTeddyBearInToy,
 * called by the toy, hides the bear's own sprite and swaps its collider to the offset and size the
 * toy supplies. OnBeginDrag undoes all of this and tells the toy to release the bear.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TeddyBear : MonoBehaviour, IBeginDragHandler
{
    private SpriteRenderer _thisSpriteRenderer;
    private BedroomToy _lastPlacedInBedroomToy;
    private bool _isPlacedInToy;

    private MovableObject _thisMovableObject;
    private BoxCollider2D _thisBoxCollider2D;
    private ColliderSwitch _thisColliderSwitch;
    private Vector2 _normalColliderOffset;
    private Vector2 _normalColliderSize;

    private void Awake()
    {
        _thisSpriteRenderer = GetComponent<SpriteRenderer>();
        _thisMovableObject = GetComponent<MovableObject>();
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();
        _thisColliderSwitch = GetComponentInChildren<ColliderSwitch>();
        // Read in Awake, before any toy can change them, so they keep the scene's collider shape
        // for OnBeginDrag to restore.
        _normalColliderOffset = _thisBoxCollider2D.offset;
        _normalColliderSize = _thisBoxCollider2D.size;
    }

    public void SetTeddyBearInToy(BedroomToy toy, Vector2 colliderOffset, Vector2 colliderSize)
    {
        _isPlacedInToy = true;
        _lastPlacedInBedroomToy = toy;
        _thisSpriteRenderer.enabled = false;
        _thisBoxCollider2D.offset = colliderOffset;
        _thisBoxCollider2D.size = colliderSize;
        _thisMovableObject.shouldIgnoreDeselect = true;
        _thisBoxCollider2D.enabled = true;
        // The child ColliderSwitch is told not to enable its collider while the bear is in the
        // toy. OnBeginDrag allows it again.
        _thisColliderSwitch.AllowColliderToBeEnable(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (_isPlacedInToy)
        {
            _isPlacedInToy = false;

            _lastPlacedInBedroomToy.TookTeaddyBearOutOfToy();
            _thisBoxCollider2D.offset = _normalColliderOffset;
            _thisBoxCollider2D.size = _normalColliderSize;
            _thisColliderSwitch.AllowColliderToBeEnable(true);
            _thisMovableObject.shouldIgnoreDeselect = false;
            _thisSpriteRenderer.enabled = true;
        }
    }
}

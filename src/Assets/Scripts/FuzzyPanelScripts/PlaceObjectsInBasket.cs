/*
 * Makes this sprite a drop target for dragged MovableObjects. Its collider is on only while
 * GameController reports a drag and the basket is enabled. A drop reparents the object under the
 * basket content and lifts the foreground sprite above it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaceObjectsInBasket: MonoBehaviour, IDropHandler
{
    [SerializeField]
    private Transform _basketContent;

    private BoxCollider2D _thisBoxCollider2D;

    private SpriteRenderer _basketBackground;

    private SpriteRenderer _basketForeground;

    /// <summary>
    /// Gate set by EnableBasket; EnableCollider ANDs the drag state with it, so a disabled basket
    /// stays closed to drops even during a drag.
    /// </summary>
    private bool _canBeEnabled;

    private AudioSource _thisAudioSource;

    private void Awake()
    {
        _thisBoxCollider2D = GetComponent<BoxCollider2D>();

        _basketBackground = GetComponent<SpriteRenderer>();
        _basketForeground = transform.GetChild(0).GetComponent<SpriteRenderer>();
        _thisAudioSource = GetComponent<AudioSource>();
    }


    void Start ()
    {

        _canBeEnabled = true;
        EnableCollider(false);
        // The collider starts off, and from here on each drag start or stop that GameController
        // reports toggles it.
        GameController.Instance.draggingObjectEvent += EnableCollider;
	}

    public void OnDrop(PointerEventData eventData)
    {
        MovableObject droppedObject = eventData.pointerDrag.GetComponent<MovableObject>();

        if (droppedObject != null)
        {
            droppedObject.PlaceObjectInBasket(_basketContent);
            UpdateBasketForeground();
        }
    }


    private void EnableCollider(bool enable)
    {
        _thisBoxCollider2D.enabled = enable && _canBeEnabled;
    }

    public void EnableBasket(bool enable)
    {
        _canBeEnabled = enable;
        EnableCollider(_canBeEnabled);

        _basketBackground.color = enable ? FuzzyColorValues.normal : FuzzyColorValues.disabledColor;
        _basketForeground.color = enable ? FuzzyColorValues.normal : FuzzyColorValues.disabledColor;
    }

    private void UpdateBasketForeground()
    {
        int objectsNextSortingLayer = GameController.Instance.GetObjectSortingIndex(false);
        // One above the sorting index GameController returns, so the foreground rim draws over the
        // dropped object; an index of 7 gives 8.
        _basketForeground.sortingOrder = objectsNextSortingLayer + 1;
        _thisAudioSource.Play();
    }
}

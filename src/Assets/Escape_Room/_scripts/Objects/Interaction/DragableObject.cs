/*
 * Drag handle whose sprite is hidden at rest. Pressing shows it and plays an optional sound, and
 * dragging moves it to the pointer's world position. Any release snaps it back to where it stood
 * in Awake, hidden again with its collider on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragableObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  private Vector3 _startPosition;
  private SpriteRenderer _thisSpriteRenderer;
  private BoxCollider2D _thisBoxCollider2D;

  private bool _hasBeenMoved;
  private AudioSource _thisAudioSource;

  [SerializeField]
  private AudioClip _soundToPlayOnDrag;

  private void Awake()
  {
    _thisSpriteRenderer = GetComponent<SpriteRenderer>();
    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    _thisAudioSource = GetComponent<AudioSource>();
    _startPosition = transform.position;
    ResetDragableObject();
  }

  // Use this for initialization
  void Start ()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
  }

  #region INTERFACES

  public void OnPointerDown(PointerEventData eventData)
  {
    _thisSpriteRenderer.enabled = true;
    if (_soundToPlayOnDrag != null)
    {
      _thisAudioSource.PlayOneShot(_soundToPlayOnDrag);
    }
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    // After a real drag, OnEndDrag does the reset, so this covers only a press and release without
    // movement.
    if(!_hasBeenMoved)
      ResetDragableObject();
  }

  public void OnBeginDrag(PointerEventData eventData)
  {
    _hasBeenMoved = true;
    // ResetDragableObject turns the collider back on unconditionally at the end, overriding
    // whatever GameController's collider event set meanwhile.
    _thisBoxCollider2D.enabled = false;
  }

  public void OnDrag(PointerEventData eventData)
  {
    transform.position = GameController.Instance.ConvertScreenToWorldCoordinate(eventData.position);
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    ResetDragableObject();
  }
  #endregion

  private void ResetDragableObject()
  {
    _thisSpriteRenderer.enabled = false;
    transform.position = _startPosition;
    _hasBeenMoved = false;
    _thisBoxCollider2D.enabled = true;
  }

  private void EnableCollider(bool enable)
  {
    if (_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable;
  }
}

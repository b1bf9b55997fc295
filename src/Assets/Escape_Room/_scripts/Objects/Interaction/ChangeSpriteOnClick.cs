/*
 * Cycles the object through a serialized list of sprites on each click that does not end a drag.
 * Every newly shown index is announced through changedSpriteEvent. Its BoxCollider2D follows
 * GameController's collider event, which it subscribes to in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeSpriteOnClick : MonoBehaviour, IPointerClickHandler
{

  public delegate void ChangedSprite(int index);

  public event ChangedSprite changedSpriteEvent;
  
  [SerializeField]
  private Sprite[] _sprites;

  private int _numberOfSprites;

  private SpriteRenderer _thisSpriteRenderer;
  private int _indexCounter;
  private bool _hasBeenDraged;
  private BoxCollider2D _thisBoxCollider2D;


  private void Awake()
  {
    _thisSpriteRenderer = GetComponent<SpriteRenderer>();
    _thisBoxCollider2D = GetComponent<BoxCollider2D>();
    // The array needs at least one sprite, because its length is the modulus in
    // ChangeSpriteOnObject.
    _numberOfSprites = _sprites.Length;

    _hasBeenDraged = false;

    // _indexCounter is still 0 here, so the first sprite is shown and the event fires with 0 while
    // Awake runs.
    SetSprite(_indexCounter);
  }

	// Use this for initialization
	void Start ()
	{
	  GameController.Instance.changeObjectCollidersEvent += EnableCollider;

  }

  public void OnPointerClick(PointerEventData eventData)
  {
    _hasBeenDraged = eventData.dragging;
    if (!_hasBeenDraged)
    {
      ChangeSpriteOnObject();
    }
  }


  private void ChangeSpriteOnObject()
  {
    // The index wraps round: with three sprites, index 2 becomes (2 + 1) % 3 = 0.
    _indexCounter = (_indexCounter + 1) % _numberOfSprites;
    SetSprite(_indexCounter);
  }

  private void SetSprite(int index)
  {
    _thisSpriteRenderer.sprite = _sprites[index];
    _indexCounter = index;

    if(changedSpriteEvent != null)
      changedSpriteEvent(index);
  }

  private void EnableCollider(bool enable)
  {
    if(_thisBoxCollider2D != null)
      _thisBoxCollider2D.enabled = enable;
  }
}

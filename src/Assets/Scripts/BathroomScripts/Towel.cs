/*
 * Shows the towel as hanging once Start runs. It switches to the new-towel sprite when a drag
 * begins and to the in-use sprite when ChangeSpriteUpdate is called. It registers itself with its
 * MovableObject as the IChangeSprite. A private enum maps each state to one of three serialized
 * sprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Towel : MonoBehaviour, IBeginDragHandler, IChangeSprite 
{
	[SerializeField] private Sprite _towelHanging;
	[SerializeField] private Sprite _towelIsNew;
	[SerializeField] private Sprite _towelInUse;

	private SpriteRenderer _thisSpriteRenderer;

	private enum TowelState
	{
		Hanging,
		New,
		InUse
	}

	void Awake ()
	{
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		// The hanging sprite is set here rather than in Awake, so it is applied after every Awake
		// has run.
		SetTowelToHaning();
		GetComponent<MovableObject>().SetChangeSprite(this);
	}

	public void SetTowelToHaning()
	{
		SetSpriteForTowel(TowelState.Hanging);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		SetSpriteForTowel(TowelState.New);
	}

	public void ChangeSpriteUpdate(Fuzzy fuzzy, bool wasDropped)
	{
		SetSpriteForTowel(TowelState.InUse);
	}

	public void ChangeSpriteOnRemove ()
	{
	}

	void SetSpriteForTowel(TowelState state)
	{
		switch(state)
		{
		case TowelState.Hanging:
			_thisSpriteRenderer.sprite = _towelHanging;
			break;
		case TowelState.New:
			_thisSpriteRenderer.sprite = _towelIsNew;
			break;
		case TowelState.InUse:
			_thisSpriteRenderer.sprite = _towelInUse;
			break;
		}
	}
}

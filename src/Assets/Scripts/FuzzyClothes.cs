using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Handles the clothes for the fuzzy.
/// when the clothes is taken out, it the start position.
/// Is dragged to the fuzzy and when dropped the clothes will switch colors. 
/// </summary>
public class FuzzyClothes : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	// fuzzy belongs to
	[SerializeField] private FuzzyName _thisClothesBelongsTo;

	// sprites for the day and night clothes
	[SerializeField] private Sprite _normalClothesSprite;
	[SerializeField] private Sprite _nightClothesSprite;

	//Sound for taking the sprite.
	[SerializeField] private AudioClip _takeClothesSound;


	[SerializeField]
	private Vector3 _positionForNormalClothes;

	private bool _isFuzzyUsingNormalClothes;
	private SpriteRenderer _thisSpriteRenderer;
	private RendererSorter _thisRendererSorter;
	private Vector3 _positionForNightClothes;
	private AudioSource _thisAudioSource;
	private int _orderIndexAtStart;

	private BoxCollider2D _thisBoxCollider2D;


	private void Awake()
	{
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
		_thisRendererSorter = GetComponent<RendererSorter>();
		_thisAudioSource = GetComponent<AudioSource>();
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
		// The item on display is the outfit the fuzzy is not wearing. With normal clothes on, it
		// shows the night sprite at this starting position. With night clothes on, it shows the
		// normal sprite at _positionForNormalClothes.
		_positionForNightClothes = transform.localPosition; // The position the Clothes is when taken off the model
	}

	private void Start()
	{
		// The clothes state is kept in GameController per fuzzy, so this object starts from the
		// stored choice rather than a default.
		_isFuzzyUsingNormalClothes = GameController.Instance.GetFuzzyUsingNormalClothes(_thisClothesBelongsTo);
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
		UpdateClothesSprite();
	}

	/// <summary>
	/// OnBeginDrag is called every time you start dragging an image.
	/// Plays the taking sound.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
		_thisAudioSource.PlayOneShot(_takeClothesSound);
		// The item is drawn on the MovedObject layer while it is dragged. Its collider stays off
		// until ResetClothes turns it back on.
		_thisRendererSorter.SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers.MovedObject, false);
		EnableCollider(false);
	}

	/// <summary>
	/// OnDrag is called every time sobody drag the object whe are on.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		transform.position = GameController.Instance.ConvertScreenToWorldCoordinate(eventData.position);
	}

	/// <summary>
	/// OnEndDrag is called when we end to drag the image
	/// </summary>
	public void OnEndDrag(PointerEventData eventData)
	{
		// The item always returns to a resting spot. That spot depends on the current flag, so
		// after a successful swap it lands at the other position.
		ResetClothes();
	}

	/// <summary>
	/// Dropped the clothes on a fuzzy.
	/// Switch between the clothes and updates the bool for the day and night clothes.
	/// Updates the sprite for the fuzzy.
	/// </summary>
	/// <param name="fuzzy">Fuzzy</param>
	public void DroppedClothesOnFuzzy(Fuzzy fuzzy)
	{
		// Drops on another fuzzy, or on one that cannot change right now, leave everything
		// unchanged.
		if(fuzzy.NameOfFuzzy == _thisClothesBelongsTo && fuzzy.CanFuzzyGetClothesOn())
		{
			// Switch clothes
			SwitchClothes();

			// Set the new sprite for the fuzzy
			fuzzy.UseDayClothesForFuzzy(_isFuzzyUsingNormalClothes);
		}
	}

	/// <summary>
	/// Switches the clothes, positions and sprite.
	/// </summary>
	private void SwitchClothes()
	{
		_isFuzzyUsingNormalClothes = !_isFuzzyUsingNormalClothes;
		// The new state is written back to GameController so it survives beyond this object.
		GameController.Instance.SetFuzzyUsingNormalClothes(_thisClothesBelongsTo, _isFuzzyUsingNormalClothes);

		SetPositionForClothes();
		UpdateClothesSprite();
	}

	/// <summary>
	/// Changes the sprite for the clothes
	/// </summary>
	private void UpdateClothesSprite()
	{
		_thisSpriteRenderer.sprite = _isFuzzyUsingNormalClothes ? _nightClothesSprite : _normalClothesSprite;
	}

	// Returns the object hte start position
	private void ResetClothes()
	{
		SetPositionForClothes();
		_thisRendererSorter.SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers.PlacedBackgroundObject, false);
		EnableCollider(true);
	}

	// sets the position for the clothes
	private void SetPositionForClothes()
	{
		transform.localPosition = _isFuzzyUsingNormalClothes ? _positionForNightClothes : _positionForNormalClothes;
	}

	// Enables the collider for the clothes
	private void EnableCollider(bool enable)
	{
		// The collider is optional. Without one, enabling and disabling it do nothing.
		if(_thisBoxCollider2D != null)
		{
			_thisBoxCollider2D.enabled = enable;
		}
	}
}

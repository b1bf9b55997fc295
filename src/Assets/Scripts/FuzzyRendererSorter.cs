using UnityEngine;

/// <summary>
/// Because we need to make sure, that the order of the objects is good, we have this script
/// This script handles to change the sorting order.
/// it use a counter to change the order index
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class FuzzyRendererSorter : MonoBehaviour
{
	// Start index
	[SerializeField] private int _startValue;

	// current index
	private int _currentValue;

	// Our sprite renderer in this object
	private SpriteRenderer _thisSpriteRenderer;

	// Our sorting layer for this object
	// Allows us to get the layer and give it to other object
	private SortingLayers _thisSortingLayer;

	private void Awake()
	{
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Start is called before the first frame update
	/// </summary>
	private void Start()
	{
		// With _currentValue still 0 here, the order becomes just _startValue until a placement
		// sets a new index.
		UpdateSortingOrder(_currentValue);
	}

	public void SetColor(Color colorForFuzzy)
	{
		_thisSpriteRenderer.color = colorForFuzzy;
	}

	/// <summary>
	/// Sets the sorting layer for the sprite renderer of this object
	/// </summary>
	public void SetSortingLayer(SortingLayers sl)
	{
		// The sorting layer is looked up by name, so each SortingLayers member must match a layer
		// defined in the project.
		_thisSpriteRenderer.sortingLayerName = sl.ToString();
		_thisSortingLayer = sl;
	}

	/// <summary>
	/// Gets the sorting layer
	/// </summary>
	public SortingLayers GetSortingLayer()
	{
		return _thisSortingLayer;
	}

	/// <summary>
	/// Gets the sorting order
	/// </summary>
	public int GetSortingOrder()
	{
		return _thisSpriteRenderer.sortingOrder;
	}

	/// <summary>
	/// Public method that can be called from other scripts
	/// class this method to get the sorting order, so it will be set
	/// </summary>
	public void UpdateSortingOrder(int newSortingValue)
	{
		// _startValue is a fixed offset per body part on top of the shared index. Each result is
		// reported to GameController so the next placement starts above it.
		_currentValue = _startValue + newSortingValue;
		GameController.Instance.UpdateFuzzySortingIndex(_currentValue);
		SetSortingOrder(_currentValue);
	}

	/// <summary>
	/// Sets the order of the local renderer
	/// </summary>
	private void SetSortingOrder(int sortingValue)
	{
		_thisSpriteRenderer.sortingOrder = sortingValue;
	}

	/// <summary>
	/// Updates the sorting order, so it it is infront of or behind
	/// based on the bool
	/// which then make the fuzzy have his parts of the body in front of or behind
	/// other objects
	/// </summary>
	public void MoveRendererToFront(bool moveToFront)
	{
		if(moveToFront)
		{
			// The lift of 8 is not stored in _currentValue. Repeated calls do not add up, and
			// moving back restores the base order.
			SetSortingOrder(_currentValue + 8);
		}
		else
		{
			SetSortingOrder(_currentValue);
		}
	}

	/// <summary>
	/// Updates the sprite of this renderer
	/// </summary>
	public void SetClothesSprite(Sprite newSprite)
	{
		_thisSpriteRenderer.sprite = newSprite;
	}
}

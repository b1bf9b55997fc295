/*
 * Keeps this sprite drawn ten sorting steps above the game controller's current object sorting
 * index, recomputing it at Start and again whenever the required SetLayerOnCollision component
 * raises its collision event.
 */
using UnityEngine;


[RequireComponent(typeof(SetLayerOnCollision))]
[RequireComponent(typeof(SpriteRenderer))]
public class AlwaysStayInFront : MonoBehaviour {

	private SpriteRenderer _thisSpriteRenderer;
	private SetLayerOnCollision _thisSetLayerOnCollision;

	int _sortingIndex;

	void Awake () {
		_thisSpriteRenderer = GetComponent<SpriteRenderer>();
		_thisSetLayerOnCollision = GetComponent<SetLayerOnCollision>();
	}

	// Use this for initialization
	void Start () {
		_thisSetLayerOnCollision.objectCollisionEvent += UpdateSpriteRenderer;
		UpdateSpriteRenderer();
	}

	private void UpdateSpriteRenderer ()
	{
		_sortingIndex = GameController.Instance.GetObjectSortingIndex(false);
		// For example, an index of 5 gives sorting order 15.
		_thisSpriteRenderer.sortingOrder = _sortingIndex + 10;
	}
}

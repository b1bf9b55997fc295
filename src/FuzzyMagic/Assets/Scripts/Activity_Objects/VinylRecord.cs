/*
 * Keeps one colored record's placement, collider, sorting layer and playing animation in step. The
 * holder and turntable call PlacedOnHolder or PlacedOnTurntable after a drop. Starting a drag
 * announces the color through a static event, and the turntable's static turnOnVinylEvent toggles
 * playing. Holder placement is mirrored per color in GameController and re-applied in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VinylRecord : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
	public delegate void DraggedVinylRecord(FuzzyColor color);
	public static event DraggedVinylRecord startedDraggingVinylEvent;

	/// <summary>
	/// _isPlacedOnHolder clears when a drag lifts the record off the holder. _wasLastPlacedOnHolder
	/// clears only in OnEndDrag, and only if the record is not back on the holder by then, so
	/// ResetPosition can still return it there.
	/// </summary>
	private bool _isPlacedOnHolder;
	private bool _wasLastPlacedOnHolder;
	private bool _wasLastPlacedOnTurntable;

	private MovableObject _thisMovableObject;
	private BoxCollider2D _thisBoxCollider2D;
	private RendererSorter[] _theseRendererSorters;
	private int numberOfSpriteRenderers;
	private Animator _thisAnimator;

	private FuzzyColor _colorOfThisRecord;

	private bool _isPlaying;

	private Vector3 _rotatedVector = new Vector3(0.0f, 0.0f, 270.0f);

	public bool test;

	public FuzzyColor ColorOfThisVinylRecord{
		get{
			return _colorOfThisRecord;
		}
	}

	void Awake(){
		_thisMovableObject = GetComponent<MovableObject>();
		_thisBoxCollider2D = GetComponent<BoxCollider2D>();
		_theseRendererSorters = GetComponentsInChildren<RendererSorter>();
		numberOfSpriteRenderers = _theseRendererSorters.Length;
		_thisAnimator = GetComponentInChildren<Animator>();
		_colorOfThisRecord = GetComponent<MovableObjectWithColor>().FuzzyColor;
	}

	void Start () {
		_wasLastPlacedOnHolder = GameController.Instance.GetVinylRecordOnHolder(_colorOfThisRecord);
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;
		VinylTurntable.turnOnVinylEvent += CheckIfThisVinylIsPlacedOnTurnTable;
		if(_wasLastPlacedOnHolder){
			PlacedOnHolder();
		}
	}

	void OnDestroy(){
		GameController.Instance.changeObjectCollidersEvent -= EnableCollider;
		VinylTurntable.turnOnVinylEvent -= CheckIfThisVinylIsPlacedOnTurnTable;
	}

	/// <summary>
	/// _isPlaying is cleared first, because EnableCollider keeps the collider off while it is set.
	/// </summary>
	void OnEnable(){
		PlayThisRecordAnimation(false);
		EnableCollider(true);
	}

	#region Dragging
	/// <summary>
	/// The color is announced first so the turntable can free its slot. Lifting from the holder
	/// straightens the rotation; lifting from the turntable clears that flag and restores the
	/// MovedObject layer.
	/// </summary>
	public void OnBeginDrag (PointerEventData eventData)
	{
		if(startedDraggingVinylEvent != null){
			startedDraggingVinylEvent(_colorOfThisRecord);
		}

		if(_isPlacedOnHolder){
			ResetRotation();
		}

		if(_wasLastPlacedOnTurntable){
			_wasLastPlacedOnTurntable = false;
			ResetSortingLayer();
		}
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if(!_isPlacedOnHolder){
			_wasLastPlacedOnHolder = false;
			GameController.Instance.SetVinylRecordOnHolder(_colorOfThisRecord, false);
		}
		EnableCollider(true);
	}
	#endregion
	
	#region Changing placed state
	public void PlacedOnHolder(){
		_isPlacedOnHolder = true;
		_wasLastPlacedOnHolder = true;
		_thisMovableObject.shouldIgnoreDeselect = true;
		GameController.Instance.SetVinylRecordOnHolder(_colorOfThisRecord, true);
		UpdateRendererSorters(true);
	}

	public void PlacedOnTurntable(){
		_thisMovableObject.shouldIgnoreDeselect = true;
		_wasLastPlacedOnTurntable = true;
		UpdateRendererSorters(true);
	}
	#endregion
		
	#region Turntable
	private void CheckIfThisVinylIsPlacedOnTurnTable(FuzzyColor fuzzyColor, bool shouldPlay){
		if(fuzzyColor == _colorOfThisRecord){
			PlayThisRecordAnimation(shouldPlay);	
			EnableCollider(!shouldPlay);			
		}
	}

	private void PlayThisRecordAnimation(bool play){
		_isPlaying = play;
		_thisAnimator.SetBool("IsPlaying", play);
	}
	#endregion
		
	/// <summary>
	/// The collider is on only when requested and the record is not playing, so GameController's
	/// collider event cannot re-enable a playing record.
	/// </summary>
	private void EnableCollider(bool enable){
		_thisBoxCollider2D.enabled = enable && !_isPlaying;
	}

	#region Reset
	/// <summary>
	/// A record last on the holder is turned back to 270 degrees and re-marked as placed before
	/// MovableObject resets its position.
	/// </summary>
	public void ResetPosition(){
		if(_wasLastPlacedOnHolder){
			transform.rotation = Quaternion.Euler(_rotatedVector);
			PlacedOnHolder();
		}
		_thisMovableObject.ResetPosition();
	}
	private void ResetRotation(){
		transform.rotation = Quaternion.identity;
		_isPlacedOnHolder = false;
	}

	private void ResetSortingLayer(){
		UpdateRendererSorters(false);
	}

	private void UpdateRendererSorters(bool isPlacedOnObjects){
		for(int i = 0; i < numberOfSpriteRenderers; ++i){
			if(isPlacedOnObjects){
				_theseRendererSorters[i].SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers.PlacedWallObjects, false);
			}else{
				_theseRendererSorters[i].SetStortingLayerForSpriteRendererUsingNewIndex(SortingLayers.MovedObject, false);
			}
		}
	}
	#endregion
}

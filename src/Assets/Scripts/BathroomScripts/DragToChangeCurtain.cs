/*
 * Lets the player drag a curtain or quilt to set how far it is pulled, shown by scaling the object
 * along x. On Start the fraction comes from GameController and is applied. Each drag turns pointer
 * x into a 0–1 fraction relative to the starting x, and each end of drag writes it back. The enum
 * type picks which GameController value to read and write. Curtains that affect lighting also push
 * each new fraction to the Room's light and to the parent SquareWindow's side collider. Two
 * GameController events turn dragging on or off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragToChangeCurtain : MonoBehaviour, IEndDragHandler, IDragHandler, IBeginDragHandler
{
	public enum DraggingPivotPoint
	{
		LeftSide = 0,
		RightSide = 1
	}

	public enum TypeOfCurtain
	{
		Normal = 0,
		ShowerCurtain = 1,
		TopBed = 2,
		BottomBed = 3,
		TopBedQuilt = 4,
		BottomBedQuilt = 5,
		LeftBedQuilt = 6,
		RightBedQuilt = 7
	}

	/// <summary>
	/// Selects which edge stays fixed, whether the scale is negated, and the key used for the
	/// stored value.
	/// </summary>
	[SerializeField] private DraggingPivotPoint _thisDraggingPivotPoint;
	[SerializeField] private TypeOfCurtain _thisTypeOfCurtain;
	[SerializeField] private bool _isQuilt;

	/// <summary>
	/// The scale is lerped from _bottomScale at fraction 0 to _topScale at fraction 1, and
	/// _dragingRange is the world distance that covers that full span.
	/// </summary>
	[SerializeField] private float _topScale;
	[SerializeField] private float _bottomScale;
	[SerializeField] private float _dragingRange;

	[SerializeField] private bool _canChangeLightInRoom;
	[SerializeField] private AudioClip _draggedInCurtainSound;
	[SerializeField] private float _volumeForSound;

	private float _procentage;
	private float _currentScale;
	private Vector3 _draggingPosition;
	private float _pivotPoint;
	private Room _thisRoom;
	private SquareWindow _thisWindow;
	private bool _canDrag;

	private BoxCollider2D _thisBoxCollider2D;

	private AudioSource _thisAudioSource;

	/// <summary>
	/// Raised on every SetScale with true once the fraction reaches 0.95.
	/// </summary>
	public delegate void DragEvent(bool full);
	public event DragEvent draggedToFullEvent;

	void Awake()
	{
		_canDrag = true;

		if(_canChangeLightInRoom)
		{
			_thisRoom = GameObject.FindGameObjectWithTag("Room").GetComponent<Room>();
			_thisWindow = GetComponentInParent<SquareWindow>();
		}

		_thisBoxCollider2D = GetComponentInChildren<BoxCollider2D>();
		_thisAudioSource = GetComponent<AudioSource>();
	}

	void Start()
	{
		GameController.Instance.changeObjectCollidersEvent += EnableCanDrag;
		GameController.Instance.draggingFuzzyEvent += FuzzyIsDragged;

		// Normal curtains keep one value per pivot side, and the other types go through the switch
		// below.
		if(_thisTypeOfCurtain == TypeOfCurtain.Normal)
			_procentage = GameController.Instance.GetCurtainValue(_thisDraggingPivotPoint);
		else
			_procentage = GetProcentageForThisCurtain();

		SetScale(_procentage);

		// The drag origin is the object's x at Start, and later drags measure against it.
		_pivotPoint = transform.position.x;	
	}

	float GetProcentageForThisCurtain()
	{
		float procentage = 0;

		switch(_thisTypeOfCurtain)
		{
		case TypeOfCurtain.ShowerCurtain:
			procentage = GameController.Instance.showerCurtainValue;
			break;
		case TypeOfCurtain.TopBed:
		case TypeOfCurtain.BottomBed:
			procentage = GameController.Instance.GetBedCurtainValue(_thisTypeOfCurtain, _thisDraggingPivotPoint);
			break;
		case TypeOfCurtain.TopBedQuilt:
		case TypeOfCurtain.BottomBedQuilt:
		case TypeOfCurtain.LeftBedQuilt:
		case TypeOfCurtain.RightBedQuilt:
			procentage = GameController.Instance.GetQuiltValue(_thisTypeOfCurtain);
			break;
		}

		return procentage;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if(_draggedInCurtainSound != null)
		{
			_thisAudioSource.PlayOneShot(_draggedInCurtainSound, _volumeForSound);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if(_canDrag)
		{
			_draggingPosition = Camera.main.ScreenToWorldPoint(eventData.position);

			// Example: pivot 0, range 4, pointer at x 2 gives 0.5 on the left side; the right side
			// measures the other way, so x −2 gives 0.5.
			if(_thisDraggingPivotPoint == DraggingPivotPoint.LeftSide)
				_procentage = (_draggingPosition.x - _pivotPoint) / _dragingRange;
			else
				_procentage = (_pivotPoint - _draggingPosition.x) / _dragingRange;

			// A pointer past either end is held at 0 or 1, so the scale never leaves the
			// bottom–top span.
			_procentage = Mathf.Clamp01(_procentage);

			SetScale(_procentage);
		}
	}

	void SetScale(float procentage)
	{	
		// Example: bottom 0.2, top 1, fraction 0.5 gives 0.6.
		_currentScale = Mathf.Lerp(_bottomScale, _topScale, procentage);

		if(draggedToFullEvent != null)
			draggedToFullEvent(procentage >= 0.95f);

		// Negating x mirrors left-side curtains; quilts skip this and keep a positive scale.
		if(_thisDraggingPivotPoint == DraggingPivotPoint.LeftSide && !_isQuilt)
			_currentScale *= -1f;

		transform.localScale = new Vector3(_currentScale, 1f, 1f);

		if(_canChangeLightInRoom)
		{
			_thisRoom.ChangeLightIntensity(procentage, _thisDraggingPivotPoint);

			// When the fraction is 0.1 or less, this side's window collider is enabled; above that
			// it is disabled.
			if(procentage <= 0.1f)
				_thisWindow.ChangeColliders(_thisDraggingPivotPoint, true);
			else
				_thisWindow.ChangeColliders(_thisDraggingPivotPoint, false);
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// A value is saved only when dragging is allowed, so a blocked drag leaves the stored
		// value unchanged.
		if(_canDrag)
		{
			if(_thisTypeOfCurtain == TypeOfCurtain.Normal)
				GameController.Instance.SetCurtainValue(_thisDraggingPivotPoint, _procentage);
			else
				SetCurtainValueForNonNormalType(_procentage);
		}
	}

	void SetCurtainValueForNonNormalType(float value)
	{
		switch(_thisTypeOfCurtain)
		{
		case TypeOfCurtain.ShowerCurtain:
			GameController.Instance.showerCurtainValue = value;
			break;
		case TypeOfCurtain.TopBed:
		case TypeOfCurtain.BottomBed:
			GameController.Instance.SetBedCurtainValue(_thisTypeOfCurtain, _thisDraggingPivotPoint, value);
			break;
		case TypeOfCurtain.TopBedQuilt:
		case TypeOfCurtain.BottomBedQuilt:
		case TypeOfCurtain.LeftBedQuilt:
		case TypeOfCurtain.RightBedQuilt:
			GameController.Instance.SetQuiltValue(_thisTypeOfCurtain, value);
			break;
		}
	}

	/// <summary>
	/// Normal curtains are blocked through the _canDrag flag, while the other types have their
	/// child collider switched instead.
	/// </summary>
	void EnableCanDrag(bool enable)
	{
		if(_thisTypeOfCurtain == TypeOfCurtain.Normal)
			_canDrag = enable;
		else
		{
			if(_thisBoxCollider2D != null)
				_thisBoxCollider2D.enabled = enable;
		}
	}

	/// <summary>
	/// Dragging is blocked while the fuzzy is being dragged and allowed again when that stops.
	/// </summary>
	void FuzzyIsDragged(bool isFuzzyDragged)
	{
		EnableCanDrag(!isFuzzyDragged);
	}
}

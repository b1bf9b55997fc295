/*
 * Scrolls a weather texture behind a window and manages the window's two side colliders. The
 * starting weather comes from GameController. Clicking either window part moves to the next
 * weather, which changes the texture row, the Room's lighting and the looping sound.
 * DragToChangeCurtain sets each side collider through ChangeColliders, and that choice is
 * remembered so that GameController's collider event can only enable a side that was already
 * chosen.
 */
using UnityEngine;

public class SquareWindow : MonoBehaviour
{
	[SerializeField] private float _weatherBackgroundSpeed = 1f;

	private MeshRenderer _thisWeatherBackground;

	[SerializeField] private Vector2 _textureScale;
	[SerializeField] private float _startXOffset;
	private Vector2 _currentOffset;
	private float _xOffsetValue;

	private BoxCollider2D _rightCollider;
	private BoxCollider2D _leftCollider;

	/// <summary>
	/// Gives the y texture offset of each weather row, indexed by the same number as WeatherTypes.
	/// Its length also sets how many weathers the click cycle walks through.
	/// </summary>
	[SerializeField] private float[] _offsetsForTexture;
	private int _numberOfBackgroundTextures;
	private int _currentSelectedBackgroundIndex;

	private bool _shouldEnableLeftCollider;
	private bool _shouldEnableRightCollider;

	[SerializeField] private ClickedOnObjectPart _mainWindowPart;

	[SerializeField] private ClickedOnObjectPart _secondaryWindowPart;

	private Room _thisRoom;

	[SerializeField] private AudioClip[] _weatherSounds;

	private AudioSource _thisAudioSource;

	void Awake()
	{
		_thisWeatherBackground = GetComponentInChildren<MeshRenderer>();

		_thisAudioSource = GetComponent<AudioSource>();

		InitWeatherBackground();

		InitColliders();
	}

	void Start()
	{
		GameController.Instance.changeObjectCollidersEvent += EnableCollider;

		_mainWindowPart.clickedEvent += ChangeBackgroundForWindow;
		_secondaryWindowPart.clickedEvent += ChangeBackgroundForWindow;

		_thisRoom = GameObject.FindGameObjectWithTag("Room").GetComponent<Room>();
	}

	void Update()
	{
		UpdateWeatherBackground();
	}

	void InitWeatherBackground()
	{
		_thisWeatherBackground.sortingLayerName = SortingLayers.StaticWallObjects.ToString();
		_thisWeatherBackground.sortingOrder = 0;
		_thisWeatherBackground.material.mainTextureScale = _textureScale;

		// The current room's weather, cast to int, is used directly as an index into
		// _offsetsForTexture, so it must be below that array's length.
		_currentSelectedBackgroundIndex = (int)GameController.Instance.GetWeatherTypeOfCurrentRoom();
		SetBackgroundTexture(_currentSelectedBackgroundIndex);

		_numberOfBackgroundTextures = _offsetsForTexture.Length;

	}

	void InitColliders()
	{
		// Child order matters: child 0 holds the right collider and child 1 the left.
		_rightCollider = gameObject.transform.GetChild(0).GetComponent<BoxCollider2D>();
		_leftCollider = gameObject.transform.GetChild(1).GetComponent<BoxCollider2D>();
	}

	void UpdateWeatherBackground()
	{
		_xOffsetValue = _currentOffset.x;
		_xOffsetValue += _weatherBackgroundSpeed * Time.deltaTime;

		// Once the x offset passes 0.796 it jumps back to _startXOffset, so the scroll repeats.
		if(_xOffsetValue > 0.796f)
			_xOffsetValue = _startXOffset;

		_currentOffset.x = _xOffsetValue;

		SetOffset(_currentOffset);
	}

	/// <summary>
	/// The requested state is stored as well as applied, so that EnableCollider can later restore
	/// it.
	/// </summary>
	public void ChangeColliders(DragToChangeCurtain.DraggingPivotPoint type, bool enable)
	{
		switch(type)
		{
		case DragToChangeCurtain.DraggingPivotPoint.LeftSide:
			_shouldEnableLeftCollider = enable;
			_leftCollider.enabled = enable;
			break;
		case DragToChangeCurtain.DraggingPivotPoint.RightSide:
			_shouldEnableRightCollider = enable;
			_rightCollider.enabled = enable;
			break;
		}
	}
		
	void SetBackgroundTexture(int backgroundIndex)
	{
		Vector2 newOffset = new Vector2(_startXOffset,_offsetsForTexture[backgroundIndex]);
		SetOffset(newOffset);
	}

	void SetOffset(Vector2 offset)
	{
		_thisWeatherBackground.material.mainTextureOffset = offset;
		_currentOffset = offset;
	}

	public void ChangeBackgroundForWindow()
	{
		// Example: with 3 textures, index 2 wraps to 0. An empty _offsetsForTexture would make
		// this modulo divide by zero.
		_currentSelectedBackgroundIndex = (1 + _currentSelectedBackgroundIndex) % _numberOfBackgroundTextures;
		_thisRoom.UpdateLightValues((WeatherTypes)_currentSelectedBackgroundIndex, false);
		SetBackgroundTexture(_currentSelectedBackgroundIndex);

		_thisAudioSource.Stop();
		// _weatherSounds is indexed the same way, so it needs at least as many clips as there are
		// offsets.
		_thisAudioSource.clip = _weatherSounds[_currentSelectedBackgroundIndex];
		_thisAudioSource.Play();
	}

	/// <summary>
	/// A side is enabled only when the event allows it and the curtain logic has asked for it.
	/// </summary>
	void EnableCollider(bool enable)
	{
		if(_rightCollider != null)
			_rightCollider.enabled = enable && _shouldEnableRightCollider;

		if(_leftCollider != null)
			_leftCollider.enabled = enable && _shouldEnableLeftCollider;	
	}
}

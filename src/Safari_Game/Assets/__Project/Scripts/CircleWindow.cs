/*
 * Scrolls a weather texture behind a round window and lets the player change the weather and raise
 * or lower a roller blind. Awake picks the texture row from the room's current weather in
 * GameController, and Update then moves the x offset every frame, jumping back to the start once
 * it passes 0.8. Clicking the window moves on to the next weather, updates the room lighting and
 * swaps the looping weather sound. Pressing either blind sprite flips the blind, which also
 * switches the room light and the window's click collider and saves the state in GameController.
 * The global collider event disables these colliders, or re-enables them to match the blind state.
 */
using UnityEngine;

public class CircleWindow : MonoBehaviour 
{
  private MeshRenderer _thisWeatherBackground;

  [SerializeField]
  private Vector2 _textureScale;

  [SerializeField]
  private float _startXOffset = 0.0f;
  
  [SerializeField]
  private float _weatherBackgroundSpeed = 1.0f;
  
  private Vector2 _currentOffset;
  private float _xOffsetValue;

  [SerializeField]
  private float[] _offsetsForTexture;
  
  private int _numberOfBackgroundTextures;
  
  private int _currentSelectedBackgroundIndex;

  private ClickedOnObjectPart _mainWindowPart;
  
  private BoxCollider2D _changeBackgroundCollider;

  [SerializeField]
  private SpriteRenderer _rollerBlindOpen;

  [SerializeField]
  private SpriteRenderer _rollerBlindClosed;

  private BoxCollider2D _rollerBlindOpenCollider2D;
  private BoxCollider2D _rollerBlindClosedCollider2D;

  private bool _isRollerBlindOpen;

  private Room _thisRoom;
  
  private AudioSource _thisAudioSource;
  
  [SerializeField]
  private RoomName _roomThisCircleWindowIsIn;
  
  [SerializeField]
  private AudioClip _rollerBlindSound;

  [SerializeField]
  private AudioClip[] _weatherSounds;
  
  void Awake()
  {
    _thisWeatherBackground = GetComponentInChildren<MeshRenderer>();
    _thisAudioSource = GetComponent<AudioSource>();
    _mainWindowPart = GetComponent<ClickedOnObjectPart>();
    
    InitWeatherBackground();
  }
  
  void Start()
  {
    GameController.Instance.changeObjectCollidersEvent += EnableCollider;
    
    _mainWindowPart.clickedEvent += ChangeBackgroundForWindow;
    // This must be assigned before InitRollerBlinds, because UpdateRollerBlind enables or disables
    // it and would otherwise hit an unassigned field.
    _changeBackgroundCollider = _mainWindowPart.GetComponent<BoxCollider2D>();
    
    InitRollerBlinds();
  }

  void Update()
  {
    UpdateWeatherBackground();
  }

  private void InitWeatherBackground()
  {
    _thisWeatherBackground.sortingLayerName = SortingLayers.StaticWallObjects.ToString();
    _thisWeatherBackground.sortingOrder = 0;
    _thisWeatherBackground.material.mainTextureScale = _textureScale;

    // The weather enum value, cast to int, is used as the index into both _offsetsForTexture and
    // _weatherSounds.
    _currentSelectedBackgroundIndex = (int)GameController.Instance.GetWeatherTypeOfCurrentRoom();
    
    SetBackgroundTexture(_currentSelectedBackgroundIndex);

    // ChangeBackgroundForWindow wraps the index by this count and uses the same index into
    // _weatherSounds, so that array needs at least as many entries as there are offsets.
    _numberOfBackgroundTextures = _offsetsForTexture.Length;
  }

  private void InitRollerBlinds()
  {
    _rollerBlindOpenCollider2D = _rollerBlindOpen.GetComponent<BoxCollider2D>();
    _rollerBlindClosedCollider2D = _rollerBlindClosed.GetComponent<BoxCollider2D>();

    _rollerBlindOpen.GetComponent<PressedDownOnObject>().pressDownEvent += ChangeRollerBlindSprite;
    _rollerBlindClosed.GetComponent<PressedDownOnObject>().pressDownEvent += ChangeRollerBlindSprite;

    _thisRoom = GameObject.FindGameObjectWithTag("Room").GetComponent<Room>();

    _isRollerBlindOpen = GameController.Instance.GetRollerBlindValue(_roomThisCircleWindowIsIn);
    // Applying the stored state also writes it straight back to GameController and sets the room
    // light to match.
    UpdateRollerBlind(_isRollerBlindOpen);
  }

  private void UpdateRollerBlind(bool isOpen)
  {
    _isRollerBlindOpen = isOpen;
    _rollerBlindClosed.enabled = !isOpen;
    _rollerBlindOpen.enabled = isOpen;

    _rollerBlindOpenCollider2D.enabled = isOpen;
    _rollerBlindClosedCollider2D.enabled = !isOpen;

    // The weather can only be clicked while the blind is open.
    _changeBackgroundCollider.enabled = isOpen;

    _thisRoom.TurnLightOn(isOpen);

    GameController.Instance.SetRollerBlindValue(_roomThisCircleWindowIsIn, isOpen);
  }

  private void ChangeRollerBlindSprite()
  {
    UpdateRollerBlind(!_isRollerBlindOpen);
    _thisAudioSource.PlayOneShot(_rollerBlindSound);
  }

  private void UpdateWeatherBackground()
  {
    _xOffsetValue = _currentOffset.x;
    // For example, with a speed of 0.1 at about 60 frames per second, x grows by about 0.0017 per
    // frame, so going from 0 to past 0.8 takes roughly 8 seconds.
    _xOffsetValue = _xOffsetValue + _weatherBackgroundSpeed * Time.deltaTime;

    // Only x wraps, while y keeps the row chosen by SetBackgroundTexture.
    if (_xOffsetValue > 0.8f)
    {
      _xOffsetValue = _startXOffset;
    }
    
    _currentOffset.x = _xOffsetValue;
    SetOffset(_currentOffset);
  }

  private void SetBackgroundTexture(int backgroundIndex)
  {
    // x restarts at the configured start, and y selects the texture row for this weather.
    Vector2 currentVector = new Vector2(_startXOffset, _offsetsForTexture[backgroundIndex]);
    SetOffset(currentVector);
  }

  private void SetOffset(Vector2 offset)
  {
    _thisWeatherBackground.material.mainTextureOffset = offset;
    // The cached copy is what UpdateWeatherBackground keeps advancing on the next frame.
    _currentOffset = offset;
  }

  public void ChangeBackgroundForWindow()
  {
    // With 3 offsets and the index at 2, (1 + 2) % 3 gives 0, so the weather cycles back to the
    // first entry.
    _currentSelectedBackgroundIndex = (1 + _currentSelectedBackgroundIndex) % _numberOfBackgroundTextures;
    // Casting the index back to WeatherTypes ties the order of the offset and sound arrays to the
    // enum order.
    _thisRoom.UpdateLightValues((WeatherTypes)_currentSelectedBackgroundIndex, true);
    SetBackgroundTexture(_currentSelectedBackgroundIndex);
    
    // Stopping first ends the old weather loop before the clip is replaced.
    _thisAudioSource.Stop();
    _thisAudioSource.clip = _weatherSounds[_currentSelectedBackgroundIndex];
    _thisAudioSource.Play();
  }

  private void EnableCollider(bool enable)
  {
    if (_changeBackgroundCollider != null)
    {
      // Each value is combined with the blind state, so re-enabling never turns on the weather
      // click or the hidden blind's collider while the blind is in the other position.
      _changeBackgroundCollider.enabled = enable && _isRollerBlindOpen;
    }

    if (_rollerBlindOpenCollider2D != null)
    {
      _rollerBlindOpenCollider2D.enabled = enable && _isRollerBlindOpen;
    }

    if (_rollerBlindClosedCollider2D != null)
    {
      _rollerBlindClosedCollider2D.enabled = enable && !_isRollerBlindOpen;
    }
  }
}

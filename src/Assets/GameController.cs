/*
 * Persistent singleton that holds the game's shared state across scene loads and drives room
 * changes. Awake keeps the first instance alive and fills every state table with its starting
 * values. Start then loads the intro scene and subscribes to scene loads. Each later ChangeRoom
 * call records the previous and current room and loads the scene named after the room; once that
 * scene has loaded, it swaps which room's content object is active. Other components read and
 * write per-room values through getters and setters keyed on the current room, and they raise
 * drag, collider and animation events through this object.
 */
using System.Collections.Generic;
using UnityEngine;

// Include the namespace required to use Unity UI and Input System
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{

    #region events
    // declaring a delegate type event for every event that references gameobjects in the scene
    public delegate void EnableDelegate(bool enable);
    public event EnableDelegate changeObjectCollidersEvent;
    public event EnableDelegate changeBackgroundCollidersEvent;
    /// <summary>
    /// The dragging events carry whether at least one drag of that kind is still active, not the
    /// state of the single drag that changed.
    /// </summary>
    public delegate void Dragging(bool isDragging);
    public event Dragging draggingObjectEvent;
    public event Dragging draggingFuzzyEvent;
	public event EnableDelegate enableFuzzyAnimationsEvent;
	#endregion

	#region properties
	/// <summary>
	/// Both start true from Start, and nothing in this class clears them.
	/// </summary>
	public bool canClickOnDoors;
    public bool canClickOnChangeBackgroundButton;

    /// <summary>
    /// Counts of drags in progress, kept by SetFuzzyToBeingDragged and SetObjectToBeingDragged:
    /// each start adds one and each end removes one.
    /// </summary>
    private int _numberOfFuzzyDragged;
    private int _numberOfObjectDragged;

    [SerializeField]
    [Header("Select If using Premium or Lite Version")]
	private bool _isThisVersionPremium;
	#endregion

	#region singelton
	/// <summary>
	/// Set by the first Awake to run. Later instances destroy themselves, so this stays the one
	/// surviving object across scene loads.
	/// </summary>
	public static GameController Instance { get; private set; }
    #endregion

    #region room variables
    /// <summary>
    /// Room names change only in ChangeRoom, and only for rooms other than Intro. _nameOfLastRoom
    /// starts as None, so the first scene load has no room content to hide.
    /// </summary>
    private RoomName _nameOfCurrentRoom;
    private RoomName _nameOfLastRoom;
	#endregion

    // store current color of background of certain type
	private int[,] _allChangeColorObjectsInARoom;
    /// <summary>
    /// numberOfRooms sizes both the colour table and the light array, and the second value is the
    /// column count. The colour table is therefore 6 by 4, and selectedColors needs at least 24
    /// entries for InitRoomList to fill it.
    /// </summary>
    private int numberOfRooms = 6;
    private int maxNumberOfChangeColorObjectInARoom = 4;
	// index = room, value = color
	[SerializeField]
	private int[] selectedColors;


	#region getRoomName
	/// <summary>
	/// Read-only views of the room names; only ChangeRoom writes them.
	/// </summary>
	public RoomName CurrentRoomName { get { return _nameOfCurrentRoom; } }
    public RoomName LastRoomName { get { return _nameOfLastRoom; } }
	#endregion

	/// <summary>
	/// Remembered so HideActivity and ChangePicture can act on the object most recently chosen by
	/// SelectThisActivity or SelectFrameWithPicture.
	/// </summary>
	private ObjectWithActivity _lastSelectedObjectWithActivity;
	private FrameWithPicture _lastSelectedFrameWithPicture;

	#region keep track of different values in all the rooms
	// store target values for square windows
	private float[] _squareWindowCurtainValues;

    // store information about roller blinds
    private Dictionary<RoomName, bool> _circleWindowRollerBlindValues;

    // store values for bed curtains
    private float[] _bedCurtainsValues;
    /// <summary>
    /// Quilt positions keyed by the four bed-quilt curtain types, all starting at 0.
    /// </summary>
    private Dictionary<DragToChangeCurtain.TypeOfCurtain, float> _allQuiltValues;

    // light values in each room
    private float[] _lightInRoomValues;

    // which room does the fuzzy belong
    private RoomName[] _placementOfFuzzy;

    // keep track of the amgle one both hands on the watch
    private float _bigHandOnWatchAngle;
    private float _smallHandOnWatchAngle;

    // keep track of the pictures that are data bound to certain frame
    private Dictionary<RoomName, int> _idForPictures;

    // keep track of which lamps are turned on
    private Dictionary<LampName, bool> _allLampStates;
    #endregion


    #region knowing more about the player clicking
    /// <summary>
    /// True while any drag of that kind is active. They read the counters rather than tracking a
    /// single object.
    /// </summary>
    public bool IsOneOrMoreFuzzyBeingDragged { get { return _numberOfFuzzyDragged > 0; } }
    public bool IsOneOrMoreObjectBeingDragged { get { return _numberOfObjectDragged > 0; } }
	#endregion

	#region premium version
	/// <summary>
	/// Comes from the serialized flag chosen in the Inspector; nothing in this class changes it at
	/// runtime.
	/// </summary>
	public bool IsPremiumVersion { get { return _isThisVersionPremium; } }
	#endregion

	#region keep track of sorting orders for moveable object and fuzzies
	/// <summary>
	/// Highest sorting order handed out so far for movable objects and for placed fuzzies. Both
	/// only ever grow, through GetObjectSortingIndex and the two Update methods.
	/// </summary>
	private int _moveableObjectSortingIndex;
    private int _placedFuzzySortingIndex;
	#endregion

	#region weather condition
	private WeatherTypes _selectedWeather;
    #endregion

    #region interactible objects in room
	/// <summary>
	/// Room component of the loaded scene, supplied through SetLastVisitedRoom. FadeWalls and
	/// ChangeColorOnBackgroundOfType call into it, so it must be set before either one runs.
	/// </summary>
	private Room _currentRoomObject;
	#endregion


	#region sound and UI
	[SerializeField]
    [Header("Sounds")]
    private AudioClip[] _placeObjectsSounds;
    /// <summary>
    /// Cached length of _placeObjectsSounds, filled in Start and used as the exclusive upper bound
    /// when picking a random clip.
    /// </summary>
    private int _numberOfPlaceObjectSounds;

    [SerializeField]
    private AudioClip _startDraggingFuzzySound;
    [SerializeField]
    private AudioClip _dropFuzzyInPanelSound;
    [SerializeField]
    private AudioClip _placeFuzzyOnInteractiveObjectSound;
    /// <summary>
    /// One AudioSource on this object plays every sound; it is fetched in InitGame.
    /// </summary>
    private AudioSource _thisAudioSource;
    /// <summary>
    /// First Canvas among this object's children. It is hidden at start and shown for every room
    /// except Intro.
    /// </summary>
    private Canvas _thisGameGUICanvas;
	#endregion

	#region chairs conditions
	/// <summary>
	/// Occupancy of each chair, all false at start. Only the eleven chair types added in InitChairs
	/// can be read.
	/// </summary>
	private Dictionary<ChairType, bool> _doesChairHaveFuzzy;
    [SerializeField]
    private GameObject _fuzzies;
	#endregion

	#region bathroom values and conditions
	/// <summary>
	/// Bathroom flags keyed by shower condition; the plug starts in and the other conditions start
	/// false.
	/// </summary>
	private Dictionary<Shower.ShowerConditions, bool> _bathroomConditions;
    /// <summary>
    /// Hidden from the Inspector; their starting values come from InitBathroomConditions.
    /// </summary>
    [HideInInspector]
    public float showerCurtainValue;
    [HideInInspector]
    public bool toiletClosed;
    [HideInInspector]
    public bool waterFaucetRunning;

    /// <summary>
    /// Whether each colour's toothbrush is on its holder; all four start true.
    /// </summary>
    private Dictionary<FuzzyColor, bool> _toothbrushOnHolder;

    /// <summary>
    /// True while a fuzzy wears normal clothes; all four fuzzies start true.
    /// </summary>
    private Dictionary<FuzzyName, bool> _fuzzyUsingNormalClothes;
    #endregion

    #region bedroom values and conditions
    /// <summary>
    /// Bed occupancy flags and the Fuzzy in each bed are stored in two separate dictionaries with
    /// separate setters. A null entry in _fuzzyInBed means no fuzzy is remembered for that bed.
    /// </summary>
    private Dictionary<BedType, bool> _allBedContainFuzzies;
    private Dictionary<BedType, Fuzzy> _fuzzyInBed;        
    #endregion

    #region vinyl on holder
    /// <summary>
    /// Whether each colour's record is on its holder. The turntable fields below track the record
    /// being played.
    /// </summary>
    private Dictionary<FuzzyColor, bool> _vinylRecordOnHolder;
    [HideInInspector]
    public bool hasTurnTableAVinylOnIt;
    [HideInInspector]
    public FuzzyColor colorOfVinylOnTurnTable;
    #endregion

    #region stove open and firewoods in stove
    /// <summary>
    /// Stove state, starting with no firewood and the fire off.
    /// </summary>
    [HideInInspector]
    public int numberOfFirewoodsInStove;
    [HideInInspector]
    public bool isFireInStoveOn;
    #endregion

    #region other public classes fields
    // list of pictures
    [SerializeField]
    [Header("Pictures")]
    private List<Sprite> _bigPictures = new List<Sprite>();
    /// <summary>
    /// Sprites are looked up by index through GetBigPictureWithID and GetSmallPictureWithID.
    /// </summary>
    [SerializeField]
    private List<Sprite> _smallPictures = new List<Sprite>();

    // list of objects for the different rooms
    [SerializeField]
    [Header("Objects")]
    private List<GameObject> _contentOfRooms = new List<GameObject>();
	#endregion


    #region Awake and Start
    /// <summary>
    /// Keeps one instance alive for the whole session. A second copy destroys its whole GameObject
    /// and returns before touching Instance or any state. The Instance != this test lets the
    /// surviving object pass without being destroyed.
    /// </summary>
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        InitGame();
    }

    /// <summary>
    /// Runs once, after Awake. The place-sound count must be cached here before any placement sound
    /// plays.
    /// </summary>
    void Start()
    {
        _numberOfPlaceObjectSounds = _placeObjectsSounds.Length;
        // Intro leaves both room names unchanged and hides the GUI canvas.
        ChangeRoom(RoomName.Intro);
        _fuzzies.SetActive(true);

        canClickOnDoors = true;
        canClickOnChangeBackgroundButton = true;

        // LoadScene finishes on a later frame, so subscribing here still catches the intro scene's
        // load. Each load then calls UpdateMovableObjectsInScene.
        SceneManager.sceneLoaded += LoadedScene;
    }
    #endregion


    #region init functions from Awake
    /// <summary>
    /// Builds every state table with its starting values. Each Init method writes only its own
    /// fields and none reads what another writes, so their order does not change the result.
    /// </summary>
    private void InitGame()
    {
        InitBathroomConditions();

        InitRoomList();
        InitCurtainValues();
        InitLightInRoomValues();
        InitWeatherValues();

		InitLampStates();

		InitPlacementOfFuzzies();

        InitPictures();

        InitChairs();
        InitBedroomCurtainsAndQuilts();
        InitLivingRoomConditions();

		InitGUI();

		// None means there is no room content to hide on the first scene load.
		_nameOfLastRoom = RoomName.None;
		_thisAudioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Two curtain values per room, laid out room by room so GetCurtainValue can index with room*2
	/// + pivot.
	/// </summary>
	private void InitCurtainValues()
    {
        // init 6 x 2 array of floats with all values to 0
        _squareWindowCurtainValues = new float[12];
        for (int ii = 0; ii < 12; ii++)
        {
            _squareWindowCurtainValues[ii] = 0.0f;
        }
        
        // Only the entrance hall and bathroom get an entry, and both blinds start as true. Reading
        // the blind of any other room throws KeyNotFoundException.
        _circleWindowRollerBlindValues = new Dictionary<RoomName, bool>();
        _circleWindowRollerBlindValues.Add(RoomName.EntranceHall, true);
        _circleWindowRollerBlindValues.Add(RoomName.Bathroom, true);
    }

    private void InitWeatherValues()
    {
        _selectedWeather = WeatherTypes.Day;
    }

    /// <summary>
    /// Every room starts at 1, which is full daylight on the SetLightValue scale.
    /// </summary>
    private void InitLightInRoomValues()
    {
        _lightInRoomValues = new float[numberOfRooms];
        for (int ii = 0; ii < numberOfRooms; ii++)
        {
            _lightInRoomValues[ii] = 1.0f;
        }
    }

    /// <summary>
    /// Four slots indexed by FuzzyName as int. The first two start in no room and the last two
    /// start in the entrance hall.
    /// </summary>
    private void InitPlacementOfFuzzies()
    {
        _placementOfFuzzy = new RoomName[4];
        for (int ii = 0; ii < 4; ii++)
        {
            if (ii < 2)
            {
                _placementOfFuzzy[ii] = RoomName.None;
            }
            else
            {
                _placementOfFuzzy[ii] = RoomName.EntranceHall;
            }
        }
    }

    private void InitHandsOnWatchAngel()
    {
        _bigHandOnWatchAngle = 0.0f;
        _smallHandOnWatchAngle = 0.0f;
    }

    /// <summary>
    /// Starting picture ids for the three rooms that have entries. GetPictureIDForCurrentRoom
    /// throws in any other room.
    /// </summary>
    private void InitPictures()
    {
        _idForPictures = new Dictionary<RoomName, int>();
        _idForPictures.Add(RoomName.Upstairs, 4);
        _idForPictures.Add(RoomName.EntranceHall, 0);
        _idForPictures.Add(RoomName.LivingRoom, 2);
    }

    private void InitChairs()
    {
        _doesChairHaveFuzzy = new Dictionary<ChairType, bool>();
        _doesChairHaveFuzzy.Add(ChairType.Bedroom, false);
        _doesChairHaveFuzzy.Add(ChairType.EntranceHall, false);
        _doesChairHaveFuzzy.Add(ChairType.KitchenLeft, false);
        _doesChairHaveFuzzy.Add(ChairType.KitchenMiddleLeft, false);
        _doesChairHaveFuzzy.Add(ChairType.KitchenMiddleRight, false);
        _doesChairHaveFuzzy.Add(ChairType.KitchenRight, false);
        _doesChairHaveFuzzy.Add(ChairType.LivingRoomLeft, false);
        _doesChairHaveFuzzy.Add(ChairType.LivingRoomRight, false);
        _doesChairHaveFuzzy.Add(ChairType.Toilet, false);
        _doesChairHaveFuzzy.Add(ChairType.SofaLeft, false);
        _doesChairHaveFuzzy.Add(ChairType.SofaRight, false);
    }

    /// <summary>
    /// The canvas stays hidden until a room other than Intro is entered.
    /// </summary>
    private void InitGUI()
    {
        _thisGameGUICanvas = GetComponentInChildren<Canvas>();
        _thisGameGUICanvas.enabled = false;
    }

    public void TurnGameGUIOn(bool turnOn)
    {
        _thisGameGUICanvas.enabled = turnOn;
    }
    #endregion
    
    
    #region public functions to know where fuzzies are located
    /// <summary>
    /// Indexes the four-slot array by the enum's int value, so a FuzzyName that casts to 4 or more
    /// would throw.
    /// </summary>
    public void SetPlacementOfFuzzyToRoom(FuzzyName fuzzyName, RoomName room)
    {
        int id = (int)fuzzyName;
        _placementOfFuzzy[id] = room;
    }

    /// <summary>
    /// Uses the room recorded by the last ChangeRoom, which stays unchanged while the intro is
    /// showing.
    /// </summary>
    public void SetPlacementOfFuzzyToCurrentRoom(FuzzyName fuzzyName)
    {
        SetPlacementOfFuzzyToRoom(fuzzyName, _nameOfCurrentRoom);
    }

    /// <summary>
    /// Also plays the drop-in-panel clip, because false selects that sound in
    /// PlayDraggingFuzzyFromPanelSound.
    /// </summary>
    public void SetPlacementOfFuzzyToNone(FuzzyName fuzzyName)
    {
        int id = (int)fuzzyName;
        _placementOfFuzzy[id] = RoomName.None;
        PlayDraggingFuzzyFromPanelSound(false);
    }

    public RoomName GetPlacementOfFuzzy(FuzzyName fuzzyName)
    {
        // Same int-index mapping as SetPlacementOfFuzzyToRoom. The result is None for a fuzzy that
        // is not placed in any room.
        int id = (int)fuzzyName;
        return _placementOfFuzzy[id];
    }
    #endregion
    

    #region room name functions
    /// <summary>
    /// Stores the Room component that FadeWalls and the background colour methods call. Room names
    /// are tracked separately by ChangeRoom.
    /// </summary>
    public void SetLastVisitedRoom(Room lastRoom)
    {
        _currentRoomObject = lastRoom;
    }
    #endregion

    #region set lights in current room
    /// <summary>
    /// Indexed by the current room's enum value into the six-entry light array.
    /// </summary>
    public float GetLightValue()
    {
        int id = (int)_nameOfCurrentRoom;
        return _lightInRoomValues[id];
    }

    // 0 == completely dark, 1 == Day light
    public void SetLightValue(float value)
    {
        // Overwrites the value for the current room only; the other rooms keep their own values.
        int id = (int)_nameOfCurrentRoom;
        _lightInRoomValues[id] = value;
    }
    #endregion
    

    #region set weather type
    /// <summary>
    /// One weather value is shared by every room; the current room plays no part in the lookup.
    /// </summary>
    public WeatherTypes GetWeatherTypeOfCurrentRoom()
    {
        return _selectedWeather;
    }

    public void SetWeatherTypeOfCurrentRoom(WeatherTypes type)
    {
        _selectedWeather = type;
    }
    #endregion
    

    #region set curtain and roller blind values
    // curtain functions
    public float GetCurtainValue(DragToChangeCurtain.DraggingPivotPoint type)
    {
        int roomID = (int)_nameOfCurrentRoom;
        int inRoomId = (int)type;

        // Example: a room that casts to 3 with a pivot that casts to 1 gives index 3*2+1 = 7. The
        // pivot value must be 0 or 1 to stay inside the room's pair.
        int horizontalIndex = (roomID * 2) + inRoomId;

        return _squareWindowCurtainValues[horizontalIndex];
    }

    public void SetCurtainValue(DragToChangeCurtain.DraggingPivotPoint type, float value)
    {
        int roomID = (int)_nameOfCurrentRoom;
        int inRoomId = (int)type;

        // Same layout as GetCurtainValue, so a value written here is read back there for the same
        // room and pivot.
        int horizontalIndex = (roomID * 2) + inRoomId;

        _squareWindowCurtainValues[horizontalIndex] = value;
    }

    // roller blinds for the circle windows
    public bool GetRollerBlindValue(RoomName roomName)
    {
        // Throws for a room without an entry from InitCurtainValues.
        return _circleWindowRollerBlindValues[roomName];
    }

    public void SetRollerBlindValue(RoomName roomName, bool value)
    {
        // The indexer adds an entry when the room is missing, so setting never throws.
        _circleWindowRollerBlindValues[roomName] = value;
    }
    #endregion 


    #region set hands on time maachine
    /// <summary>
    /// Stores the angle for the given hand; any other size value is ignored.
    /// </summary>
    public void SetHandOnWatchAngel(Watch.WatchHandSize size, float angel)
    {
        switch (size)
        {
            case Watch.WatchHandSize.Big:
                _bigHandOnWatchAngle = angel;
                break;
            case Watch.WatchHandSize.Small:
                _smallHandOnWatchAngle = angel;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns 0 for a size that is neither Big nor Small.
    /// </summary>
    public float GetHandOnWatchAngel(Watch.WatchHandSize size)
    {
        float value = 0.0f;
        switch (size)
        {
            case Watch.WatchHandSize.Big:
                value = _bigHandOnWatchAngle;
                break;
            case Watch.WatchHandSize.Small:
                value = _smallHandOnWatchAngle;
                break;
            default:
                break;
        }
        return value;
    }
    #endregion


    #region set picture id for current room
    public void SetPictureIDForCurrentRoom(int id)
    {
        // Adds a new entry if the current room has none, and GetPictureIDForCurrentRoom can then
        // read it.
        _idForPictures[_nameOfCurrentRoom] = id;
    }

    public int GetPictureIDForCurrentRoom()
    {
        // Throws KeyNotFoundException in a room that has no entry.
        return _idForPictures[_nameOfCurrentRoom];
    }
    #endregion


    #region set chair to have fuzzy on it or not
    public void SetChairToHaveFuzzy(ChairType type, bool value)
    {
        // Indexer assignment also adds a chair type that InitChairs did not list.
        _doesChairHaveFuzzy[type] = value;
    }

    public bool GetChairHaveFuzzy(ChairType type)
    {
        // Throws for a chair type that was never added.
        return _doesChairHaveFuzzy[type];
    }
    #endregion


    #region coordinate convert
    public Vector3 ConvertScreenToWorldCoordinate(Vector3 input)
    {
        // Uses whichever camera is tagged main. The depth is then forced to -1, so every converted
        // point sits on the same plane whatever the camera's distance.
        Vector3 coordinate = Camera.main.ScreenToWorldPoint(input);
        coordinate.z = -1.0f;
        return coordinate;
    }
    #endregion


    #region turn colliders on/off
    public void EnableAllColliders(bool enable)
    {
        // The null check avoids a NullReferenceException when no component has subscribed.
        if (changeObjectCollidersEvent != null)
        {
            changeObjectCollidersEvent(enable);
        }
    }

	public void EnableAllBackgroundColliders(bool enable)
	{
		if (changeBackgroundCollidersEvent != null)
		{
			changeBackgroundCollidersEvent(enable);
		}
	}
	#endregion


	#region fade walls
	public void FadeWalls(bool fadeToWhite, float tValue)
    {
        // Needs SetLastVisitedRoom to have been called with the loaded room.
        _currentRoomObject.FadeColorOnWalls(fadeToWhite, tValue);
    }
    #endregion
    

    #region check if object is being dragged
    public void SetObjectToBeingDragged(bool isDragged)
    {
        // Example: two objects start dragging (count 2) and one is dropped (count 1), so
        // subscribers still receive true; only the last drop sends false. Each start must be
        // matched by exactly one end.
        _numberOfObjectDragged = isDragged ? _numberOfObjectDragged + 1 : _numberOfObjectDragged - 1;

        if (draggingObjectEvent != null)
        {
            draggingObjectEvent(_numberOfObjectDragged > 0);
        }
    }

    public void SetFuzzyToBeingDragged(bool isDragged)
    {
        // Same counting as for objects: the event reports false only once every started fuzzy drag
        // has ended.
        _numberOfFuzzyDragged = isDragged ? _numberOfFuzzyDragged + 1 : _numberOfFuzzyDragged - 1;

        if (draggingFuzzyEvent != null)
        {
            draggingFuzzyEvent(_numberOfFuzzyDragged > 0);
        }
    }
    #endregion
    
    
    #region check sorting order
    /// <summary>
    /// Passing true raises the index first, so a caller asking for a new order gets one above every
    /// order handed out before; passing false just reads it. Example: at 5, true returns 6 and
    /// false returns 5.
    /// </summary>
    public int GetObjectSortingIndex(bool incrementSortingIndex)
    {
        if (incrementSortingIndex)
        {
            _moveableObjectSortingIndex++;
        }
        return _moveableObjectSortingIndex;
    }

    /// <summary>
    /// Keeps the maximum. A saved order of 9 raises the index from 6 to 9, while 4 leaves it at 6,
    /// so later increments stay above every order in use.
    /// </summary>
    public void UpdateObjectSortingIndex(int lastUsedSortingIndex)
    {
        if (lastUsedSortingIndex > _moveableObjectSortingIndex)
        {
            _moveableObjectSortingIndex = lastUsedSortingIndex;
        }
    }

    /// <summary>
    /// Unlike the object getter, this never increments; only UpdateFuzzySortingIndex raises it.
    /// </summary>
    public int GetPlacedFuzzySortingIndex()
    {
        return _placedFuzzySortingIndex;
    }

    public void UpdateFuzzySortingIndex(int lastUsedSortingIndex)
    {
        if (lastUsedSortingIndex > _placedFuzzySortingIndex)
        {
            _placedFuzzySortingIndex = lastUsedSortingIndex;
        }
    }
    #endregion
    
    
    #region change room and enable different objects in the scene
    public void ChangeRoom(RoomName room)
    {
        // Intro is shown without recording it, so after a return to the intro the current and last
        // room still name the rooms from before.
        if (room != RoomName.Intro)
        {
            _nameOfLastRoom = _nameOfCurrentRoom;
            _nameOfCurrentRoom = room;
        }

        // The GUI canvas is hidden only for Intro.
        TurnGameGUIOn(room != RoomName.Intro);
        // The scene must be named exactly as the enum member, because ToString yields that name.
        SceneManager.LoadScene(room.ToString());        
    }

    /// <summary>
    /// Handler for every scene load, subscribed in Start.
    /// </summary>
    private void LoadedScene(Scene s, LoadSceneMode lsm)
    {
        UpdateMovableObjectsInScene();
    }

    private void UpdateMovableObjectsInScene()
    {
        // hide the objects of the last visited room
        if (_nameOfLastRoom != RoomName.None)
        {
            // Content objects are indexed by the room enum's int value, so _contentOfRooms must
            // list them in enum order.
            _contentOfRooms[(int)_nameOfLastRoom].SetActive(false);
        }

        // show the objects of the current room
        if (_nameOfCurrentRoom != RoomName.Intro)
        {
            // Skipped for Intro.
            _contentOfRooms[(int)_nameOfCurrentRoom].SetActive(true);
        }
    }

    /// <summary>
    /// Returns the transform of the current room's content object, indexed the same way as in
    /// UpdateMovableObjectsInScene.
    /// </summary>
    public Transform SetObjectToCurrentRoom()
    {
        return _contentOfRooms[(int)_nameOfCurrentRoom].transform;
    }
    #endregion
    
    
    #region placing objects sounds
    public void PlayRandomPlaceObjectSound()
    {
        // Integer Random.Range excludes the upper bound, so with three clips the index is 0, 1 or
        // 2.
        int selectSound = Random.Range(0, _numberOfPlaceObjectSounds);
        // PlayOneShot lets several placement sounds overlap on the one source.
        _thisAudioSource.PlayOneShot(_placeObjectsSounds[selectSound]);        
    }
    #endregion
    
    
    #region droppping fuzzy in panel or activity sound
    public void PlayDraggingFuzzyFromPanelSound(bool playDraggingSound)
    {
        // true plays the start-drag clip and false plays the drop clip.
        _thisAudioSource.PlayOneShot(playDraggingSound ? _startDraggingFuzzySound : _dropFuzzyInPanelSound);
    }

    public void PlayPlaceFuzzyOnInteractibeObjectSound()
    {
        // Assigning the clip and calling Play restarts the source's main clip, unlike the one-shot
        // sounds. A fresh pitch between 0.8 and 1.2 is drawn on each call.
        _thisAudioSource.clip = _placeFuzzyOnInteractiveObjectSound;
        _thisAudioSource.pitch = Random.Range(0.8f, 1.2f);
        _thisAudioSource.Play();
    }
	#endregion

	#region bathroom condition
	/// <summary>
	/// Sets the starting bathroom state. Among the shower conditions only the plug starts true.
	/// Every toothbrush and every fuzzy's normal clothes start true, the shower curtain starts at
	/// 1, and the toilet and faucet start off.
	/// </summary>
	private void InitBathroomConditions()
	{
		_bathroomConditions = new Dictionary<Shower.ShowerConditions, bool>();
		_bathroomConditions.Add(Shower.ShowerConditions.WaterInBathTub, false);
		_bathroomConditions.Add(Shower.ShowerConditions.ShowerheadWaterRunning, false);
		_bathroomConditions.Add(Shower.ShowerConditions.BathTubPlugedIn, true);
		_bathroomConditions.Add(Shower.ShowerConditions.SoapBubblesInWater, false);
        _bathroomConditions.Add(Shower.ShowerConditions.HasFuzzyInBathTub, false);

		// keep track if each toothbrush is in the holder or not
		_toothbrushOnHolder = new Dictionary<FuzzyColor, bool>();
		_toothbrushOnHolder.Add(FuzzyColor.Red, true);
		_toothbrushOnHolder.Add(FuzzyColor.Green, true);
		_toothbrushOnHolder.Add(FuzzyColor.Blue, true);
		_toothbrushOnHolder.Add(FuzzyColor.Yellow, true);

        // keep track of which Fuzzy used swimming outfit and who used normal clothes
        _fuzzyUsingNormalClothes = new Dictionary<FuzzyName, bool>();
        _fuzzyUsingNormalClothes.Add(FuzzyName.Wooly, true);
        _fuzzyUsingNormalClothes.Add(FuzzyName.Hopsy, true);
        _fuzzyUsingNormalClothes.Add(FuzzyName.Siena, true);
        _fuzzyUsingNormalClothes.Add(FuzzyName.Chip, true);

		showerCurtainValue = 1.0f;
		toiletClosed = false;
		waterFaucetRunning = false;
	}

	/// <summary>
	/// Throws for a condition not added in InitBathroomConditions, whereas the setter's indexer
	/// adds it.
	/// </summary>
	public bool GetBathRoomCondition(Shower.ShowerConditions condition)
	{
		return _bathroomConditions[condition];
	}

	public void SetBathRoomConditions(Shower.ShowerConditions condition, bool value)
	{
		_bathroomConditions[condition] = value;
	}

	public bool GetToothbrushOnHolder(FuzzyColor color)
	{
		return _toothbrushOnHolder[color];
	}

	public void SetToothbrushOnHolder(FuzzyColor color, bool onHolder)
	{
		_toothbrushOnHolder[color] = onHolder;
	}

    public bool GetFuzzyUsingNormalClothes(FuzzyName fuzzyName)
    {
        return _fuzzyUsingNormalClothes[fuzzyName];
    }

    public void SetFuzzyUsingNormalClothes(FuzzyName fuzzyName, bool isUsingNormalClothes)
    {
        _fuzzyUsingNormalClothes[fuzzyName] = isUsingNormalClothes;
    }
	#endregion

	#region bedroom condition and functions
	/// <summary>
	/// Sets up the bedroom: four curtain values, four quilt values, bed occupancy flags and bed
	/// occupants, all 0, false or null at start.
	/// </summary>
	private void InitBedroomCurtainsAndQuilts()
    {
		// init 4 x 2 array of floats with all values to 0
		_bedCurtainsValues = new float[4];
		for (int ii = 0; ii < 4; ii++)
		{
			_bedCurtainsValues[ii] = 0.0f;
		}

        // values of the quilts that can be moved up and down
        _allQuiltValues = new Dictionary<DragToChangeCurtain.TypeOfCurtain, float>();
        _allQuiltValues.Add(DragToChangeCurtain.TypeOfCurtain.BottomBedQuilt, 0.0f);
        _allQuiltValues.Add(DragToChangeCurtain.TypeOfCurtain.TopBedQuilt, 0.0f);
        _allQuiltValues.Add(DragToChangeCurtain.TypeOfCurtain.RightBedQuilt, 0.0f);
        _allQuiltValues.Add(DragToChangeCurtain.TypeOfCurtain.LeftBedQuilt, 0.0f);

        // keep the states of all the beds
        _allBedContainFuzzies = new Dictionary<BedType, bool>();
        _allBedContainFuzzies.Add(BedType.BottomBed, false);
        _allBedContainFuzzies.Add(BedType.TopBed, false);
        _allBedContainFuzzies.Add(BedType.RightBed, false);
        _allBedContainFuzzies.Add(BedType.LeftBed, false);

        // memory of which fuzzy is in bed -- can be null
        _fuzzyInBed = new Dictionary<BedType, Fuzzy>();
        _fuzzyInBed.Add(BedType.BottomBed, null);
        _fuzzyInBed.Add(BedType.TopBed, null);
        _fuzzyInBed.Add(BedType.RightBed, null);
        _fuzzyInBed.Add(BedType.LeftBed, null);
    }

    public float GetBedCurtainValue(DragToChangeCurtain.TypeOfCurtain type, DragToChangeCurtain.DraggingPivotPoint pivotPoint)
    {
		// TopBed uses indexes 0 and 1 and BottomBed uses 2 and 3 once the pivot value is added.
		// Any other curtain type falls back to offset 0 and reads the same slots as TopBed.
		int roomID = 0;
		switch (type)
		{
			case DragToChangeCurtain.TypeOfCurtain.TopBed:
                roomID = 0;
				break;
			case DragToChangeCurtain.TypeOfCurtain.BottomBed:
                roomID = 2;
				break;
			default:
				break;
		}

        int inRoomId = (int)pivotPoint;

		// Example: BottomBed with a pivot that casts to 1 reads index 2+1 = 3.
		int horizontalIndex = roomID + inRoomId;

		return _bedCurtainsValues[horizontalIndex];

    }

    public void SetBedCurtainValue(DragToChangeCurtain.TypeOfCurtain type, DragToChangeCurtain.DraggingPivotPoint pivotPoint, float value)
    {
		int roomID = 0;
		switch (type)
		{
			case DragToChangeCurtain.TypeOfCurtain.TopBed:
				roomID = 0;
				break;
			case DragToChangeCurtain.TypeOfCurtain.BottomBed:
				roomID = 2;
				break;
			default:
				break;
		}

		// Same offsets as GetBedCurtainValue, so a value written here is read back there for the
		// same type and pivot.
		int inRoomId = (int)pivotPoint;

		int horizontalIndex = roomID + inRoomId;

		_bedCurtainsValues[horizontalIndex] = value;
	}

    public void SetFuzzyInBed(BedType type, Fuzzy fuzzy)
    {
        // Passing null stores no occupant for that bed.
        _fuzzyInBed[type] = fuzzy;
    }

    public Fuzzy GetFuzzyInBed(BedType type)
    {
        return _fuzzyInBed[type];
    }

    public float GetQuiltValue(DragToChangeCurtain.TypeOfCurtain type)
    {
        return _allQuiltValues[type];
    }

    public void SetQuiltValue(DragToChangeCurtain.TypeOfCurtain type, float value)
    {
        _allQuiltValues[type] = value;
    }

    public bool GetBedTypeContainsFuzzy(BedType type)
    {
        return _allBedContainFuzzies[type];
    }

    public void SetBedTypeToContainFuzzy(BedType type, bool value)
    {
        _allBedContainFuzzies[type] = value;
    }
	#endregion

	#region list keeping track of objects that change colors
    private void InitRoomList()
    {
		// Row-major copy: cell [i, j] takes selectedColors[4*i + j], so room 2, slot 1 comes from
		// index 9.
		_allChangeColorObjectsInARoom = new int[numberOfRooms, maxNumberOfChangeColorObjectInARoom];

		for (int i = 0; i < numberOfRooms; i++)
		{
			for (int j = 0; j < maxNumberOfChangeColorObjectInARoom; j++)
			{
                _allChangeColorObjectsInARoom[i, j] = selectedColors[(maxNumberOfChangeColorObjectInARoom*i) + j];
			}
		}
	}

    private void InitLampStates()
    {
        // Ten lamps, all off at start. Looking up any other lamp name throws.
        _allLampStates = new Dictionary<LampName, bool>();        
        _allLampStates.Add(LampName.BlueLamp, false);
        _allLampStates.Add(LampName.StarLamp, false);
        _allLampStates.Add(LampName.BedLamp, false);
		_allLampStates.Add(LampName.RedLamp, false);        
        _allLampStates.Add(LampName.StandLamp, false);
        _allLampStates.Add(LampName.KitchenLamp, false);
        _allLampStates.Add(LampName.YellowLamp, false);
        _allLampStates.Add(LampName.DoubleLampStandRed, false);
        _allLampStates.Add(LampName.DoubleLampStandYellow, false);
        _allLampStates.Add(LampName.PinkLamp, false);        
    }

    public void ChangeColorOnBackgroundOfType(BackgroundType type, FuzzyColor fuzzyColor)
    {
        // Recolours the objects in the loaded room first, then stores the colour so
        // GetColorOfBackgroundType returns it for this room later.
        _currentRoomObject.SetColorOnBackgroundObject(type, fuzzyColor);
        SetColorForBackground(type, fuzzyColor);
    }

    public int GetColorOfBackgroundType(BackgroundType type)
    {
        int typeId = (int)type;

		// The row is the current room and the column is the background type's int value, which
		// must stay below 4.
		return _allChangeColorObjectsInARoom[(int)_nameOfCurrentRoom, typeId];
	}

    private void SetColorForBackground(BackgroundType type, FuzzyColor fuzzyColor)
    {
        int typeId = (int)type;

        // Stored as the colour's int value, the same form that InitRoomList copies from
        // selectedColors.
        _allChangeColorObjectsInARoom[(int)_nameOfCurrentRoom, typeId] = (int)fuzzyColor;
    }

    /// <summary>
    /// Puts the scene into activity mode. It remembers the activity for HideActivity, turns off
    /// object colliders, calls FadeWalls with fadeToWhite false at t = 1, hides the fuzzy icons and
    /// the basket, opens the activity's panel and stops fuzzy animations.
    /// </summary>
    public void SelectThisActivity(ObjectWithActivity activity)
    {
        _lastSelectedObjectWithActivity = activity;

		EnableAllColliders(false);
		FadeWalls(false, 1.0f);

        FuzzyPanelController.Instance.EnableFuzzyIcons(false);
        GUIController.Instance.EnableBasket(false);
        GUIController.Instance.EnableActivityPanel(activity.ContentForThisPanel, true);
		enableFuzzyAnimationsEvent(false);
	}

    /// <summary>
    /// Undoes what SelectThisActivity turned off and closes the remembered activity's panel. It
    /// does nothing if no activity has been selected yet.
    /// </summary>
    public void HideActivity()
    {
        if (_lastSelectedObjectWithActivity != null)
        {
            // move back game play elements back
            _lastSelectedObjectWithActivity.HideActivity();

			FuzzyPanelController.Instance.EnableFuzzyIcons(true);
			GUIController.Instance.EnableBasket(true);

			GUIController.Instance.EnableActivityPanel(_lastSelectedObjectWithActivity.ContentForThisPanel, false);

			EnableAllColliders(true);
			FadeWalls(true, 1.0f);

			enableFuzzyAnimationsEvent(true);
		}
    }

    /// <summary>
    /// The list indexer throws ArgumentOutOfRangeException for an index outside the serialized
    /// list.
    /// </summary>
    public Sprite GetBigPictureWithID(int index)
    {
        return _bigPictures[index];
    }

    public Sprite GetSmallPictureWithID(int index)
    {
        return _smallPictures[index];
	}

    #region get and set pictures
    /// <summary>
    /// Remembers the frame that ChangePicture will update.
    /// </summary>
    public void SelectFrameWithPicture(FrameWithPicture fwp)
    {
        _lastSelectedFrameWithPicture = fwp;
    }

    /// <summary>
    /// Requires SelectFrameWithPicture to have been called first; the id is passed straight to that
    /// frame.
    /// </summary>
    public void ChangePicture(int id)
    {
        _lastSelectedFrameWithPicture.GetPictureForThisFrame(id);
    }
    #endregion

    /// <summary>
    /// Throws for a lamp not added in InitLampStates.
    /// </summary>
    public bool GetLampTurnedOn(LampName lampName)
    {
        return _allLampStates[lampName];
    }

    public void SetLampTurnedOn(LampName lampName, bool turnedOn)
    {
        _allLampStates[lampName] = turnedOn;
    }

 
	#endregion

	#region living room conditions
    /// <summary>
    /// Starting living-room state: every record is on its holder, the turntable holds the yellow
    /// record, the stove is empty and the fire is off.
    /// </summary>
    private void InitLivingRoomConditions()
    {
        // keep track of which vinyl record is on the holder and how many firewoods are in the stove
        _vinylRecordOnHolder = new Dictionary<FuzzyColor, bool>();
        _vinylRecordOnHolder.Add(FuzzyColor.Red, true);
        _vinylRecordOnHolder.Add(FuzzyColor.Green, true);
        _vinylRecordOnHolder.Add(FuzzyColor.Blue, true);
        _vinylRecordOnHolder.Add(FuzzyColor.Yellow, true);

        hasTurnTableAVinylOnIt = true;
        colorOfVinylOnTurnTable = FuzzyColor.Yellow;

        numberOfFirewoodsInStove = 0;
        isFireInStoveOn = false;
    }


    /// <summary>
    /// Throws for a colour other than the four added in InitLivingRoomConditions.
    /// </summary>
    public bool GetVinylRecordOnHolder(FuzzyColor color)
    {
        return _vinylRecordOnHolder[color];
    }

    public void SetVinylRecordOnHolder(FuzzyColor color, bool onHolder)
    {
        _vinylRecordOnHolder[color] = onHolder;
    }
    #endregion
}

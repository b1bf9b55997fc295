/*
 * Schedules the intro scene: each intro part's Activate and the background music fire after their
 * own start times. These times are offset by an extra delay unless the previous room was the intro
 * itself. A click on this object moves to the entrance hall while clicking is allowed. One
 * instance is kept in a static property, and any later duplicate destroys its own game object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class IntroTimeline : MonoBehaviour, IPointerClickHandler
{
    
    [Header("Animal1")]
    [SerializeField]
    private ClickOnIntroPart _animal1;
    [SerializeField]
    private float _animal1StartTime;
    [Header("Animal2")]
    [SerializeField]
    private ClickOnIntroPart _animal2;
    [SerializeField]
    private float _animal2StartTime;
    [Header("Animal3")]
    [SerializeField]
    private ClickOnIntroPart _animal3;
    [SerializeField]
    private float _animal3StartTime;
    [Header("Bird")]
    [SerializeField]
    private ClickOnIntroPart _bird;
    [SerializeField]
    private float _birdStartTime;
    [Header("Chimney1")]
    [SerializeField]
    private ClickOnIntroPart _chimney1;
    [SerializeField]
    private float _chimney1StartTime;
    [Header("Chimney2")]
    [SerializeField]
    private ClickOnIntroPart _chimney2;
    [SerializeField]
    private float _chimney2StartTime;
    [Header("Chimney3")]
    [SerializeField]
    private ClickOnIntroPart _chimney3;
    [SerializeField]
    private float _chimney3StartTime;
    [Header("Cloud")]
    [SerializeField]
    private ClickOnIntroPart _cloud;
    [SerializeField]
    private float _cloudStartTime;
    [Header("Door")]
    [SerializeField]
    private ClickOnIntroPart _door;
    [SerializeField]
    private float _doorStartTime;
    [Header("Owl")]
    [SerializeField]
    private ClickOnIntroPart _owl;
    [SerializeField]
    private float _owlStartTime;
    [Header("Plane")]
    [SerializeField]
    private ClickOnIntroPart _plane;
    [SerializeField]
    private float _planeStartTime;
    [Header("Start Button")]
    [SerializeField]
    private ClickOnIntroPart _startButton;
    [SerializeField]
    private float _startButtonStartTime;
    [Header("Window1")]
    [SerializeField]
    private ClickOnIntroPart _window1;
    [SerializeField]
    private float _window1StartTime;
    [Header("Window2")]
    [SerializeField]
    private ClickOnIntroPart _window2;
    [SerializeField]
    private float _window2StartTime;
    [Header("Window3")]
    [SerializeField] private ClickOnIntroPart _window3;
    [SerializeField]
    private float _window3StartTime;
    
    /// <summary>
    /// Extra seconds added to every start time, except when arriving from the intro room.
    /// </summary>
    [SerializeField]
    private float _delayTime;
    /// <summary>
    /// Either 0 or _delayTime, chosen once in Start.
    /// </summary>
    private float _usedDelaytime;

    private AudioSource _thisAudioSouce;

    /// <summary>
    /// Singelton legacys, for have "one" option to find the instance
    /// </summary>
    public static IntroTimeline Instance { get; private set; }
    /// <summary>
    /// Set to true in Start; OnPointerClick changes room only while it is true, and as a public
    /// field it can be changed from outside.
    /// </summary>
    public bool canClickToFuzzyHouse;

    void Awake ()
    {
        // A second instance removes its whole game object and returns before claiming Instance or
        // reading its AudioSource.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        _thisAudioSouce = GetComponent<AudioSource>();
	}

    void Start ()
    {
        canClickToFuzzyHouse = true;
        // Example: with animal1 at 2 s and a 3 s delay, animal1 fires at 5 s when arriving from
        // another room, but at 2 s when the last room was the intro.
        _usedDelaytime = GameController.Instance.LastRoomName == RoomName.Intro ? 0 : _delayTime;
        TriggerActivateOnIntroParts();
    }


    private void TriggerActivateOnIntroParts()
    {
        // Each part gets its own start time plus the same offset, so the order of these calls does
        // not change when they fire.
        StartActivateMethod(_animal1, _animal1.Activate, _animal1StartTime + _usedDelaytime);
        StartActivateMethod(_animal2, _animal2.Activate, _animal2StartTime + _usedDelaytime);
        StartActivateMethod(_animal3, _animal3.Activate, _animal3StartTime + _usedDelaytime);
        StartActivateMethod(_bird, _bird.Activate, _birdStartTime + _usedDelaytime);
        StartActivateMethod(_chimney1, _chimney1.Activate, _chimney1StartTime + _usedDelaytime);
        StartActivateMethod(_chimney2, _chimney2.Activate, _chimney2StartTime + _usedDelaytime);
        StartActivateMethod(_chimney3, _chimney3.Activate, _chimney3StartTime + _usedDelaytime);
        StartActivateMethod(_cloud, _cloud.Activate, _cloudStartTime + _usedDelaytime);
        StartActivateMethod(_door, _door.Activate, _doorStartTime + _usedDelaytime);
        StartActivateMethod(_owl, _owl.Activate, _owlStartTime + _usedDelaytime);
        StartActivateMethod(_plane, _plane.Activate, _planeStartTime + _usedDelaytime);
        StartActivateMethod(_startButton, _startButton.Activate, _startButtonStartTime + _usedDelaytime);
        StartActivateMethod(_window1, _window1.Activate, _window1StartTime + _usedDelaytime);
        StartActivateMethod(_window2, _window2.Activate, _window2StartTime + _usedDelaytime);
        StartActivateMethod(_window3, _window3.Activate, _window3StartTime + _usedDelaytime);
        // The music has no start time of its own and plays at the shared offset alone.
        StartActivateMethod(this, StartBackgroundMusic, _usedDelaytime);
    }


    private static void StartActivateMethod(MonoBehaviour mb, System.Action task, float delay)
    {
        // Invoke looks the method up by name on mb, so task must be a parameterless method of mb's
        // own script; the delegate itself is never called. The delay is in seconds.
        mb.Invoke(task.Method.Name, delay);
    }

    private void StartBackgroundMusic()
    {
        _thisAudioSouce.Play();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (canClickToFuzzyHouse)
        {
            // The room change is handled by the shared GameController.
            GameController.Instance.ChangeRoom(RoomName.EntranceHall);
        }
    }
}

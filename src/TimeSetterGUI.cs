using UnityEngine;
using UnityEngine.UI;

public class TimeSetterGUI : MonoBehaviour {

    public static TimeSetterGUI Instance { get; private set; }

    [SerializeField] private Text _hourText;
    [SerializeField] private Text _minutText;
    [SerializeField] private Image _miniWatch;

    [SerializeField] private Sprite[] _miniWatchSprites;

    private ResetUIButton _thisResetButton;

    public delegate void NewTime(int hour, int minut);

    /// <summary>
    /// Called when a new time has been generated
    /// </summary>
    public event NewTime newTimeEvent;
    
    #region Unity methods

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        _thisResetButton =  GetComponentInChildren<ResetUIButton>();
    }

    private void OnEnable()
    {
        // Runs on every enable, so each re-enable shows a fresh time.
        GenerateNewTime();
    }

    private void Start()
    {
        // Adds the generator method to the subscribers on this event
        _thisResetButton.resetEvent += GenerateNewTime;
    }

    #endregion

    /// <summary>
    /// Generates a new random time. Used by other scripts.
    /// </summary>
    public void GenerateNewTime()
    {
        // Integer Random.Range excludes the upper bound: hour is 0–11, minut 0 or 1, meaning :00
        // or :30.
        int hour = Random.Range(0, 12);
        int minut = Random.Range(0, 2);

        _hourText.text = (hour < 10) ? "0" + hour.ToString() : hour.ToString();
        
        // Hour 0 displays as "12", but subscribers still receive 0.
        if (hour == 0) _hourText.text = "12";

        _minutText.text = (minut == 0) ? "00" : "30";

        // If there is a subscriber, execute the method
        if (newTimeEvent != null)
        {
            newTimeEvent(hour,minut);
        }

        // Two sprites per hour, so 24 are needed. For example, 3:30 gives 3 * 2 + 1 = 7.
        _miniWatch.sprite = _miniWatchSprites[hour * 2 + minut];
    }
}

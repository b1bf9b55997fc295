/*
 * Drives one room's walls, color-changing backgrounds and light. Awake caches the door sprites
 * that exist for this room's placement and applies the stored light level, registering the room as
 * last visited. Start indexes the child ChangeColorObject components by background type, colors
 * them from the game controller, and derives light limits from the current weather. Light
 * intensity is the minimum plus two curtain contributions, each up to half the range between the
 * minimum and the weather maximum, and every change is written back to the game controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : MonoBehaviour {

	[SerializeField] private SpriteRenderer _leftWall;		// The outside background to the left
	private SpriteRenderer _leftDoor;						// The left wall door (Is placed in a child object to leftWall)
	private SpriteRenderer _leftDoorArrow;					// The door arrow (Is placed in a child object to leftWall)

	[SerializeField] private SpriteRenderer _rightWall;		// The outside background to the right
	private SpriteRenderer _rightDoor;						// The right wall door (Is placed in a child object to rightWall)
	private SpriteRenderer _rightDoorArrow;					// The door arrow (Is placed in a child object to rightWall)

	[SerializeField] private RoomName _nameOfThisRoom;		// The name of this room

	private Dictionary<BackgroundType, ChangeColorObject> _allBackgroundInRoom;     // A collection of all color changing backgorunds in the room [Used for setting the fuzzy color]

	[SerializeField] private RoomPlacement _thisRoomsPlacement;	// Choose where this room is placed

	/// <summary>
	/// Decides which side walls are used: a left-placed room uses only its right wall, a
	/// right-placed room only its left wall, and a middle room uses both.
	/// </summary>
	private enum RoomPlacement
	{
		ToTheLeft,
		InTheMiddel,
		ToTheRight
	}

	private Light _lightInThisRoom;

	// Brightness values
	[SerializeField] private float _minimumLightValue;
	/// <summary>
	/// Weather-dependent top intensity, set by UpdateLightValues; TurnLightOn(true) uses it.
	/// </summary>
	private float _maximumLightValue;
	/// <summary>
	/// Each curtain's share of light above the minimum, recalculated in ChangeLightIntensity.
	/// </summary>
	private float _leftCurtainLightValue;
	private float _rightCurtainLightValue;

	[SerializeField] private float _topDayLightValue;
	[SerializeField] private float _topNightLightValue;
	[SerializeField] private float _topCloudyLightValue;
	[SerializeField] private float _topSunnyLightValue;

	/// <summary>
	/// Half the span between minimum and maximum, so when both curtain values are 0 the intensity
	/// equals the maximum.
	/// </summary>
	private float _curtainLightValue;

	/// <summary>
	/// When true, UpdateLightValues at Start turns the light fully on instead of applying the
	/// stored curtain positions.
	/// </summary>
	[SerializeField] private bool _hasCircleWindow;

	private float _startTime;

	public RoomName NameOfThisRoom { get { return _nameOfThisRoom; } }

	// [LIFETIME]

	void Awake() {
        SetupRoomPlacement(_thisRoomsPlacement);

		// Light
		// -----------------------------

		SetupLight();
	}

	/// <summary>
	/// Color setup and light values are done here rather than in Awake; UpdateLightValues needs
	/// _lightInThisRoom, which SetupLight caches in Awake.
	/// </summary>
	void Start() {
		// Colors
		// -----------------------------
		
		SetupChangeColorObjects();
		
		// -----------------------------

		// Update light values
		UpdateLightValues(GameController.Instance.GetWeatherTypeOfCurrentRoom(), _hasCircleWindow);
	}

	#region Rooms

	/// <summary>
	/// Door and arrow are taken as the first and second child of each wall, so each used wall needs
	/// at least two children with a SpriteRenderer; walls not used for this placement leave their
	/// door fields null.
	/// </summary>
	private void SetupRoomPlacement(RoomPlacement roomPlacement) {
        if (IsPlacedToTheRightOrInMiddle())
        {
            // Doors
            _leftDoor = _leftWall.transform.GetChild(0).GetComponent<SpriteRenderer>();
            _leftDoorArrow = _leftWall.transform.GetChild(1).GetComponent<SpriteRenderer>();
        }

        if (IsPlacedToTheLeftOrInMiddle())
        {
            // Doors
            _rightDoor = _rightWall.transform.GetChild(0).GetComponent<SpriteRenderer>();
            _rightDoorArrow = _rightWall.transform.GetChild(1).GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Fade color on wall (false = to disabled color, true = to normal color) over the tValue
    /// </summary>
    /// <param name="fadeToWhite"></param>
    public void FadeColorOnWalls(bool fadeToWhite, float tValue) {
        // tValue is the lerp factor: 0 gives the start color and 1 the end color, so 0.5 with
        // fadeToWhite gives the midpoint between disabled and normal.
        if (fadeToWhite)
        {
            // Only walls used by this placement are touched, since the other wall's door fields
            // stay null.
            if (IsPlacedToTheRightOrInMiddle())
                FadeLeftWall(FuzzyColorValues.disabledColor, FuzzyColorValues.normal, tValue);

            if (IsPlacedToTheLeftOrInMiddle())
                FadeRightWall(FuzzyColorValues.disabledColor, FuzzyColorValues.normal, tValue);
        }
        else
        {
            if (IsPlacedToTheRightOrInMiddle())
                FadeLeftWall(FuzzyColorValues.normal, FuzzyColorValues.disabledColor, tValue);

            if (IsPlacedToTheLeftOrInMiddle())
                FadeRightWall(FuzzyColorValues.normal, FuzzyColorValues.disabledColor, tValue);
        }
    }

    /// <summary>
    /// The wall, its door and its arrow share one lerp so they fade in step.
    /// </summary>
    private void FadeLeftWall(Color from, Color to, float tValue) {
        _leftWall.color = Color.Lerp(from, to, tValue);
        _leftDoor.color = Color.Lerp(from, to, tValue);
        _leftDoorArrow.color = Color.Lerp(from, to, tValue);
    }

    private void FadeRightWall(Color from, Color to, float tValue) {
        _rightWall.color = Color.Lerp(from, to, tValue);
        _rightDoor.color = Color.Lerp(from, to, tValue);
        _rightDoorArrow.color = Color.Lerp(from, to, tValue);
    }

    #endregion

    #region Light

    // Lights

    private void SetupLight() {
        // Takes the first Light found on this object or its children, so the room needs one.
        _lightInThisRoom = GetComponentInChildren<Light>();
        _lightInThisRoom.intensity = GameController.Instance.GetLightValue();

        GameController.Instance.SetLastVisitedRoom(this);
    }

    #endregion

    #region Color

    private void SetupChangeColorObjects() {
        // Colors
        _allBackgroundInRoom = new Dictionary<BackgroundType, ChangeColorObject>();

        // Only active children are found; each background type may appear once, since
        // Dictionary.Add throws on a duplicate key.
        ChangeColorObject[] childObjectls = GetComponentsInChildren<ChangeColorObject>();

        for (int i = 0, count = childObjectls.Length; i < count; i++)
        {
            BackgroundType bt = childObjectls[i].TypeOfBackground;
            _allBackgroundInRoom.Add(bt, childObjectls[i]);

            // The controller's stored color for the type is cast to FuzzyColor, which
            // ChangeColorObject uses as a sprite index.
            FuzzyColor id = (FuzzyColor)GameController.Instance.GetColorOfBackgroundType(bt);

            SetColorOnBackgroundObject(bt, id);
        }
    }

    public void SetColorOnBackgroundObject(BackgroundType type, FuzzyColor fuzzyColor) {
        // Throws KeyNotFoundException if no child of that type was found in
        // SetupChangeColorObjects.
        _allBackgroundInRoom[type].SetColorForThisObject(fuzzyColor);
    }

    #endregion

    #region Brightness

    /// <summary>
    /// Updates one curtain's share and recomputes the total. With minimum 0.2 and maximum 1.0 the
    /// curtain light is 0.4; a left value of 0.25 gives 0.3 and a right value of 1 gives 0, so the
    /// intensity is 0.5. Other pivot values leave both shares unchanged.
    /// </summary>
    public void ChangeLightIntensity(float value, DragToChangeCurtain.DraggingPivotPoint type) {
        switch (type)
        {
            case DragToChangeCurtain.DraggingPivotPoint.LeftSide:
                _leftCurtainLightValue = (1f - value) * _curtainLightValue;
                break;

            case DragToChangeCurtain.DraggingPivotPoint.RightSide:
                _rightCurtainLightValue = (1f - value) * _curtainLightValue;
                break;
        }

        _lightInThisRoom.intensity = _minimumLightValue + _leftCurtainLightValue + _rightCurtainLightValue;

        GameController.Instance.SetLightValue(_lightInThisRoom.intensity);
    }

    public void TurnLightOn(bool turnOn) {
        _lightInThisRoom.intensity = turnOn ? _maximumLightValue : _minimumLightValue;

        GameController.Instance.SetLightValue(_lightInThisRoom.intensity);
    }

    /// <summary>
    /// Sets the maximum for the weather, then either turns the light fully on or reapplies both
    /// stored curtain values so the intensity fits the new range. Weather values not listed keep
    /// the previous maximum.
    /// </summary>
    public void UpdateLightValues(WeatherTypes type, bool updateFromCircleWindow) {
        switch (type)
        {
            case WeatherTypes.Day:
                _maximumLightValue = _topDayLightValue;
                break;

            case WeatherTypes.Night:
                _maximumLightValue = _topNightLightValue;
                break;

            case WeatherTypes.Cloudy:
                _maximumLightValue = _topCloudyLightValue;
                break;

            case WeatherTypes.Sunny:
                _maximumLightValue = _topSunnyLightValue;
                break;
        }

        // For example, a maximum of 1.0 and a minimum of 0.2 give 0.4 per curtain.
        _curtainLightValue = (_maximumLightValue - _minimumLightValue) * 0.5f;

        if (updateFromCircleWindow)
        {
            TurnLightOn(true);
        }
        else
        {
            // Both curtains are reapplied, because each ChangeLightIntensity call sums both stored
            // shares.
            float leftValue = GameController.Instance.GetCurtainValue(DragToChangeCurtain.DraggingPivotPoint.LeftSide);
            float rightValue = GameController.Instance.GetCurtainValue(DragToChangeCurtain.DraggingPivotPoint.RightSide);

            ChangeLightIntensity(leftValue, DragToChangeCurtain.DraggingPivotPoint.LeftSide);
            ChangeLightIntensity(rightValue, DragToChangeCurtain.DraggingPivotPoint.RightSide);
        }

        GameController.Instance.SetWeatherTypeOfCurrentRoom(type);
    }

    #endregion

    private bool IsPlacedToTheLeftOrInMiddle() {
        return _thisRoomsPlacement == RoomPlacement.InTheMiddel || _thisRoomsPlacement == RoomPlacement.ToTheLeft;
    }

    private bool IsPlacedToTheRightOrInMiddle()
    {
        return _thisRoomsPlacement == RoomPlacement.InTheMiddel || _thisRoomsPlacement == RoomPlacement.ToTheRight;
    }
}

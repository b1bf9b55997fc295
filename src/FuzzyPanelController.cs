/*
 * Works as a singleton panel that tracks each fuzzy's world object and its panel icon by
 * FuzzyName, and moves fuzzies between the panel and the rooms. Fuzzies and icons register through
 * AddFuzzy and AddFuzzyIcon before any lookup, because the dictionary indexers throw
 * KeyNotFoundException for names that are missing. Dragging from an icon hands the pointer drag
 * over to the real fuzzy. Dropping it on the panel hides it and clears its room in GameController,
 * and passing a door moves the last dragged fuzzy to that door's entry point. After every scene
 * load, each fuzzy is shown or hidden depending on whether GameController places it in the current
 * room.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class FuzzyPanelController : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Assigned in Awake; any later duplicate destroys its own GameObject, so the first instance
    /// stays.
    /// </summary>
    public static FuzzyPanelController Instance { get; private set; }

    [SerializeField] private Sprite _emptyIcon;
    /// <summary>
    /// Indexed by the FuzzyName cast to int, so every enum value must fit the array; the default
    /// four slots cover values 0–3.
    /// </summary>
    [SerializeField] private Sprite[] _allFuzzyInSpots = new Sprite[4];

    /// <summary>
    /// Written by StartedDraggingFuzzy and read by SetPositionForLastDraggedFuzzy; until a drag
    /// starts it holds the enum's zero value.
    /// </summary>
    private FuzzyName _lastDraggedFuzzy;

    [SerializeField]
    [Header("Positions, going through a Door")]
    private Vector3 _rightDoorPosition;
    [SerializeField] private Vector3 _leftDoorPosition;
    [SerializeField] private Vector3 _upDoorPosition;
    [SerializeField] private Vector3 _downDoorPosition;

    private Dictionary<FuzzyName, DragFuzzyIcon> _allFuzzyIcons = new Dictionary<FuzzyName, DragFuzzyIcon>();
    private Dictionary<FuzzyName, Fuzzy> _allFuzzies = new Dictionary<FuzzyName, Fuzzy>();

    #region Unity methods

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        // Every scene load triggers a placement refresh; OnDestroy removes this handler so a
        // destroyed panel is no longer called.
        SceneManager.sceneLoaded += LoadedScene;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= LoadedScene;
    }

    #endregion

    #region public methods

    /// <summary>
    /// Adds a fuzzy
    /// </summary>
    public void AddFuzzy(FuzzyName name, Fuzzy thisFuzzy)
    {
        // Dictionary.Add throws ArgumentException on a duplicate name, so each fuzzy may register
        // only once.
        _allFuzzies.Add(name, thisFuzzy);
    }

    /// <summary>
    /// Adds an Icon
    /// </summary>
    public void AddFuzzyIcon(FuzzyName fuzzy, DragFuzzyIcon icon)
    {
        // A newly registered icon starts with the empty sprite; registering the same name twice
        // throws.
        _allFuzzyIcons.Add(fuzzy, icon);
        SetFuzzyIconToEmpty(true, fuzzy);
    }

    public void ShowRealFuzzyThenClickedOnIconAtPosition(FuzzyName fuzzy, Vector3 pos)
    {

        // Shows the fuzzy's portrait in its icon, moves the real fuzzy to pos, and makes it
        // visible with its colliders turned off.
        SetFuzzyIconToEmpty(false, fuzzy);
        PlaceFuzzyAtPosition(fuzzy, pos);
        EnableFuzzy(true, fuzzy);
        EnableColliderOnFuzzy(fuzzy, false);

        GameController.Instance.PlayDraggingFuzzyFromPanelSound(true);
    }

    public void StartedDraggingFuzzyFromIcon(DragFuzzyIcon icon, FuzzyName fuzzy, PointerEventData eventData)
    {
        // Ends the drag on the icon and hands it over to the real fuzzy
        ExecuteEvents.Execute(icon.gameObject, eventData, ExecuteEvents.endDragHandler);

        // Reassigning pointerDrag makes the EventSystem send the rest of this drag to the fuzzy;
        // beginDrag is sent by hand because the drag has already begun.
        eventData.pointerDrag = _allFuzzies[fuzzy].gameObject;
        ExecuteEvents.Execute(_allFuzzies[fuzzy].gameObject, eventData, ExecuteEvents.beginDragHandler);

    }

    /// <summary>
    /// Checks if the icon is empty
    /// </summary>
    public bool IsFuzzyIconEmpty(FuzzyName fuzzy)
    {
        return _allFuzzyIcons[fuzzy].isEmpty;
    }

    /// <summary>
    /// Places the fuzzy at the given position
    /// </summary>
    public void PlaceFuzzyAtPosition(FuzzyName fuzzy, Vector3 position)
    {
        _allFuzzies[fuzzy].transform.position = position;
    }


    /// <summary>
    /// Sets the given fuzzy icon to empty or filled
    /// </summary>
    private void SetFuzzyIconToEmpty(bool empty, FuzzyName fuzzy)
    {
        _allFuzzyIcons[fuzzy].isEmpty = empty;
        // Note the mapping: true shows _emptyIcon, false shows the fuzzy's own sprite from
        // _allFuzzyInSpots.
        if (empty) _allFuzzyIcons[fuzzy].SetSprite(_emptyIcon);
        else _allFuzzyIcons[fuzzy].SetSprite(_allFuzzyInSpots[(int)fuzzy]);
    }


    /// <summary>
    /// Enabled or disables the given fuzzy
    /// </summary>
    public void EnableFuzzy(bool enable, FuzzyName fuzzy)
    {
        _allFuzzies[fuzzy].EnableFuzzy(enable);
    }

    /// <summary>
    /// Enables or disables all the fuzzy icons (disables colliders, too)
    /// </summary>
    public void EnableFuzzyIcons(bool enable)
    {
        foreach (KeyValuePair<FuzzyName, DragFuzzyIcon> iconEntry in _allFuzzyIcons)
        {
            // Disabled icons are tinted gray and lose their collider.
            iconEntry.Value.SetColor(enable ? FuzzyColorValues.normal : FuzzyColorValues.disabledColor);
            iconEntry.Value.EnableCollider(enable);
        }
    }

    public void EnableColliderOnFuzzy(FuzzyName fuzzy, bool enable)
    {
        _allFuzzies[fuzzy].EnableColliders(enable);
    }

    /// <summary>
    /// Updates all the fuzzies and their Icons
    /// </summary>
    private void UpdateAllFuzziesAndIcons()
    {
        foreach (KeyValuePair<FuzzyName, Fuzzy> fuzzyEntry in _allFuzzies)
        {
            Fuzzy thisFuzzy = fuzzyEntry.Value;
            FuzzyName thisFuzzyName = thisFuzzy.NameOfFuzzy;
            RoomName placementOfFuzzy = GameController.Instance.GetPlacementOfFuzzy(thisFuzzyName);
            
            // Animations are reset for every fuzzy before its visibility is decided.
            thisFuzzy.ResetFuzzyAnimations();

            // A fuzzy in no room or another room gets its portrait in the icon and is hidden; for
            // example, one placed in room A while B is current stays hidden.
            if (placementOfFuzzy == RoomName.None || placementOfFuzzy != GameController.Instance.CurrentRoomName)
            {
                SetFuzzyIconToEmpty(false, thisFuzzyName);
                thisFuzzy.EnableFuzzy(false);
                continue;
            }

            SetFuzzyIconToEmpty(true, thisFuzzyName);
            thisFuzzy.EnableFuzzy(true);
        }
    }

    public void StartedDraggingFuzzy(FuzzyName fuzzy)
    {
        GameController.Instance.SetFuzzyToBeingDragged(true);
        _lastDraggedFuzzy = fuzzy;
    }

    public void SetPositionForLastDraggedFuzzy(Door.MovingDirectionThroughDoor direction, RoomName room)
    {
        // Any direction not listed below leaves the position at Vector3.zero.
        Vector3 position = Vector3.zero;

        switch (direction)
        {
            case Door.MovingDirectionThroughDoor.Down:
                position = _downDoorPosition;
                break;

            case Door.MovingDirectionThroughDoor.Up:
                position = _upDoorPosition;
                break;

            case Door.MovingDirectionThroughDoor.Right:
                position = _rightDoorPosition;
                break;

            case Door.MovingDirectionThroughDoor.Left:
                position = _leftDoorPosition;
                break;
        }

        // The fuzzy is hidden and recorded in the destination room, then moved to that door's
        // entry point, so a later UpdateAllFuzziesAndIcons in that room shows it there.
        EnableFuzzy(false, _lastDraggedFuzzy);
        GameController.Instance.SetPlacementOfFuzzyToRoom(_lastDraggedFuzzy, room);
        PlaceFuzzyAtPosition(_lastDraggedFuzzy, position);
    }

    #endregion

    #region private methods

    private void LoadedScene(Scene s, LoadSceneMode lsm)
    {
        UpdateAllFuzziesAndIcons();
    }

    public void OnDrop(PointerEventData eventData)
    {
        // pointerDrag may be an object without a Fuzzy; only fuzzies are handled.
        Fuzzy fuz = eventData.pointerDrag.GetComponent<Fuzzy>();
        if (fuz != null)
        {
            EnableFuzzy(false, fuz.NameOfFuzzy);

            // A fuzzy dropped on the panel becomes hidden with placement None, which the next
            // refresh treats as being outside the current room.
            GameController.Instance.SetPlacementOfFuzzyToNone(fuz.NameOfFuzzy);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        // While a fuzzy is dragged over the panel, its icon shows the portrait; OnPointerExit puts
        // the empty sprite back.
        if (eventData.pointerDrag != null && GameController.Instance.IsOneOrMoreFuzzyBeingDragged)
        {
            Fuzzy fuz = eventData.pointerDrag.GetComponent<Fuzzy>();

            SetFuzzyIconToEmpty(false, fuz.NameOfFuzzy);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        if (eventData.pointerDrag != null && GameController.Instance.IsOneOrMoreFuzzyBeingDragged)
        {
            Fuzzy fuz = eventData.pointerDrag.GetComponent<Fuzzy>();

            SetFuzzyIconToEmpty(true, fuz.NameOfFuzzy);
        }
    }

    #endregion
}

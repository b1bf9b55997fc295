using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The game keeps statics: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests do as the host does: start the game, walk to a room, build objects, touch, drag and trigger.</summary>
public static class Host
{
    /// <summary>
    /// This is the number of seconds per step, so Frames(10) runs 0.2 s.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>Starts the game and runs the frames that load the Intro.</summary>
    public static GameController StartInIntro()
    {
        GameController game = FuzzyHouseScenes.StartGame();
        Engine.Step(Frame);
        Engine.Step(Frame);
        return game;
    }

    /// <summary>Starts the game, taps the intro and walks through the doors to the room.</summary>
    public static GameController StartIn(RoomName room)
    {
        GameController game = StartInIntro();
        FuzzyHouseScenes.Tap(IntroTimeline.Instance);
        Engine.Step(Frame);
        // The bathroom's door is upstairs, so reaching it takes two doors; the entrance hall needs
        // none.
        if (room == RoomName.Bathroom) GoThroughDoor(RoomName.Upstairs);
        if (room != RoomName.EntranceHall) GoThroughDoor(room);
        Engine.Step(Frame);
        return game;
    }

    /// <summary>Taps a door, lets its opening end (the animation event) and runs the frame of the load.</summary>
    public static void GoThroughDoor(RoomName room)
    {
        Door door = FuzzyHouseScenes.Doors[room];
        FuzzyHouseScenes.Tap(door);
        // DoorHasOpen marks the end of the opening animation, and it is called by hand so the room
        // loads on the next step.
        door.DoorHasOpen();
        Engine.Step(Frame);
    }

    /// <summary>Builds an object of the scene: inactive, then fields, then awake, as a scene load does.</summary>
    public static GameObject Build(string name, Vector3 position, Action<GameObject> setFields, params Type[] components)
    {
        GameObject go = FuzzyHouseScenes.Make(name, null, components);
        go.transform.position = position;
        // Fields are set while the object is still inactive, because activating it runs Awake, and
        // Awake must already see them.
        if (setFields != null) setFields(go);
        go.SetActive(true);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        return FuzzyHouseScenes.Make(name, parent.transform, components);
    }

    public static T Get<T>(this GameObject go) { return go.GetComponent<T>(); }

    /// <summary>
    /// This reads a bool parameter of the first Animator on the object or below it.
    /// </summary>
    public static bool Trigger(this Component c, string name) { return c.GetComponentInChildren<Animator>().GetBool(name); }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(Frame);
    }

    /// <summary>Drags a Fuzzy out of the panel to a place in the room and lets it go there.</summary>
    public static Fuzzy PutFuzzy(FuzzyName name, Vector2 at)
    {
        // Moving to the same point still sends a drag event. The release has no drop target, so
        // the Fuzzy is let go in the room at that point.
        Touch.Drag(FuzzyHouseScenes.Icons[name].gameObject, at).MoveTo(at).Release();
        return FuzzyHouseScenes.Fuzzies[name];
    }

    public static Animator Animator(this Fuzzy fuzzy) { return fuzzy.GetComponentInChildren<Animator>(); }

    /// <summary>
    /// Shown means child 0 of child 0 is active, the same child the tests read the torso sprite
    /// from.
    /// </summary>
    public static bool IsShown(this Fuzzy fuzzy) { return fuzzy.transform.GetChild(0).GetChild(0).gameObject.activeSelf; }

    /// <summary>The physics engine's message for a trigger collider that touches another.</summary>
    public static void TriggerEnter(GameObject go, Component other) { go.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }
}

/// <summary>One finger on the screen, as the EventSystem follows it.</summary>
public class Touch
{
    public readonly PointerEventData Data;
    private readonly GameObject _pressed;

    private Touch(GameObject pressed, Vector2 at)
    {
        _pressed = pressed;
        // pointerDrag starts as the pressed object, but a begin-drag handler may swap it, as the
        // Fuzzy icon does. Later drag and end-drag events follow the swap, while up and click stay
        // on the pressed object.
        Data = new PointerEventData { position = at, pressPosition = at, pointerDrag = pressed };
    }

    public static Touch Press(GameObject go, Vector2 at)
    {
        Touch touch = new Touch(go, at);
        ExecuteEvents.Execute(go, touch.Data, ExecuteEvents.pointerDownHandler);
        return touch;
    }

    public static Touch Press(Component c) { return Press(c.gameObject, c.transform.position); }

    /// <summary>Presses the object and starts dragging it.</summary>
    public static Touch Drag(GameObject go, Vector2 at)
    {
        Touch touch = Press(go, at);
        // This is set before begin drag, so its handlers already see a drag in progress and
        // Release sends no click.
        touch.Data.dragging = true;
        ExecuteEvents.Execute(go, touch.Data, ExecuteEvents.beginDragHandler);
        return touch;
    }

    public static Touch Drag(Component c) { return Drag(c.gameObject, c.transform.position); }

    public Touch MoveTo(Vector2 at)
    {
        // Delta is measured from the last position, so moving from (0, 2) to (10, 2) gives (10,
        // 0).
        Data.delta = new Vector2(at.x - Data.position.x, at.y - Data.position.y);
        Data.position = at;
        // Without a drag, only the position moves.
        if (Data.dragging) ExecuteEvents.Execute(Data.pointerDrag, Data, ExecuteEvents.dragHandler);
        return this;
    }

    public Touch Enter(GameObject go)
    {
        ExecuteEvents.Execute(go, Data, ExecuteEvents.pointerEnterHandler);
        return this;
    }

    public Touch Exit(GameObject go)
    {
        ExecuteEvents.Execute(go, Data, ExecuteEvents.pointerExitHandler);
        return this;
    }

    /// <summary>Lifts the finger: pointer up, a click if it did not drag, the drop on the object under it, the end of the drag.</summary>
    public void Release(GameObject dropOn = null)
    {
        // Up, click, drop, end drag is the order Unity's input module uses on release, so a drop
        // handler runs before the drag ends.
        ExecuteEvents.Execute(_pressed, Data, ExecuteEvents.pointerUpHandler);
        if (!Data.dragging) ExecuteEvents.Execute(_pressed, Data, ExecuteEvents.pointerClickHandler);
        if (dropOn != null && Data.dragging) ExecuteEvents.Execute(dropOn, Data, ExecuteEvents.dropHandler);
        if (Data.dragging) ExecuteEvents.Execute(Data.pointerDrag, Data, ExecuteEvents.endDragHandler);
    }

    public void Release(Component dropOn) { Release(dropOn.gameObject); }
}

/// <summary>Objects of a room that the jobs' tests build beside the start's scenes.</summary>
public static class Furniture
{
    public static MovableObject Movable(string name, Vector3 position, Action<GameObject> setFields = null, params Type[] more)
    {
        // The slots hold the collider, then the sorter, then the extras, with MovableObject last.
        // A cup gives BoxCollider2D, RendererSorter, AudioSource, Cup, MovableObject.
        Type[] components = new Type[more.Length + 3];
        components[0] = typeof(BoxCollider2D);
        components[1] = typeof(RendererSorter);
        more.CopyTo(components, 2);
        components[components.Length - 1] = typeof(MovableObject);
        return Host.Build(name, position, setFields, components).Get<MovableObject>();
    }

    /// <summary>A surface objects and Fuzzies land on, with its sorting layer.</summary>
    public static SetLayerOnCollision Surface(string name, SortingLayers layer, FuzzyCollisionType fuzzyCollision = FuzzyCollisionType.None, params Type[] more)
    {
        // With no extras this gives BoxCollider2D and SetLayerOnCollision.
        Type[] components = new Type[more.Length + 2];
        components[0] = typeof(BoxCollider2D);
        more.CopyTo(components, 1);
        components[components.Length - 1] = typeof(SetLayerOnCollision);
        return Host.Build(name, Vector3.zero, go => go.Get<SetLayerOnCollision>()
            .With("_thisTriggerBelongsToLayer", layer)
            .With("_useFuzzyCollision", fuzzyCollision != FuzzyCollisionType.None)
            .With("_thisTypeOfFuzzyCollision", fuzzyCollision), components).Get<SetLayerOnCollision>();
    }

    /// <summary>Sets what a drop and hover target receives.</summary>
    public static void Receives(GameObject go, DropEffectTag[] drops, HoverEffectTag[] hovers = null)
    {
        // A null list leaves that component's setting as it was.
        if (drops != null) go.Get<ReceiveDropEffect>().With("_receivedDropEffects", drops);
        if (hovers != null) go.Get<ReceiveHoverEffect>().With("_objectReceivingHoverEffect", hovers);
    }

    public static readonly DropEffectTag[] FuzzyDrops = { DropEffectTag.Fuzzy };
    public static readonly HoverEffectTag[] FuzzyHovers = { HoverEffectTag.Fuzzy };

    public static Chair Chair(ChairType type, Vector3 position, FuzzyDirection direction, bool playsSound = false)
    {
        return Host.Build(type + "Chair", position, go =>
        {
            Receives(go, FuzzyDrops, FuzzyHovers);
            go.Get<Chair>()
                .With("_thisChairType", type)
                .With("_directionForThisChair", direction)
                .With("_offsetPosition", new Vector3(0f, 0.5f, 0f))
                .With("_placeFuzzyInThisLayer", SortingLayers.PlacedForegroundFuzzy)
                .With("_shouldPlaySoundEffectFromFuzzy", playsSound);
        }, typeof(BoxCollider2D), typeof(Chair)).Get<Chair>();
    }

    /// <summary>Drags a Fuzzy over a target and drops it there.</summary>
    public static void DropFuzzyOn(Fuzzy fuzzy, GameObject target)
    {
        // Entering the target before the release lets its hover effect run first, as a real finger
        // passing over it would.
        Touch.Drag(fuzzy).MoveTo(target.transform.position).Enter(target).Release(target);
    }

    /// <summary>Drags an object to a place, lets it go and lets it land on the surface.</summary>
    public static void DragAndLand(MovableObject mo, Vector2 to, SetLayerOnCollision surface)
    {
        Touch.Drag(mo).MoveTo(to).Release();
        // The landing is sent after the release, so the object is no longer held when it lands.
        Host.TriggerEnter(mo.gameObject, surface);
    }
}

/// <summary>Objects with an activity: the object, its activity button (child 0) and its big activity view (child 1).</summary>
public static class Activities
{
    public const float ShowingTime = 2f;

    public static ObjectWithActivity Build(string name, GUIController.ChangePanelContent content, Action<GameObject> setFields = null, params Type[] more)
    {
        Type[] components = new Type[more.Length + 3];
        components[0] = typeof(BoxCollider2D);
        components[1] = typeof(AudioSource);
        more.CopyTo(components, 2);
        components[components.Length - 1] = typeof(ObjectWithActivity);
        return Host.Build(name, new Vector3(2f, 0f, 0f), go =>
        {
            // Child order is fixed as button 0 and view 1, because View() and Open() rely on it.
            // Children added by setFields come after, from 2.
            Host.Child(go, name + "Button", typeof(Image), typeof(Button), typeof(Animator));
            GameObject activity = Host.Child(go, name + "Activity");
            go.Get<ObjectWithActivity>()
                .With("_GameObjectWithActivity", activity)
                .With("_contentPanelForThisActivity", content)
                .With("_showingTimeForActivityButton", ShowingTime)
                .With("_canBeActivatedByClicking", true)
                .With("_openSound", FuzzyHouseScenes.Sound("openActivity"));
            if (setFields != null) setFields(go);
        }, components).Get<ObjectWithActivity>();
    }

    public static GameObject View(this ObjectWithActivity activity) { return activity.transform.GetChild(1).gameObject; }

    /// <summary>Taps the object, then its activity button, and runs a frame.</summary>
    public static void Open(ObjectWithActivity activity)
    {
        FuzzyHouseScenes.Tap(activity);
        // The first tap shows the activity button, and the second, on that button, opens the
        // activity.
        FuzzyHouseScenes.Tap(activity.transform.GetChild(0));
        Engine.Step(Host.Frame);
    }
}

/// <summary>Kitchen things: a cup (content child 0, pour trigger child 1) and the water tap (water child 0).</summary>
public static class Kitchen
{
    public static MovableObject Cup(Vector3 position)
    {
        return Furniture.Movable("Cup", position, go =>
        {
            // Content must be child 0, because the cup reads its renderer with GetChild(0).
            Host.Child(go, "Content", typeof(SpriteRenderer));
            Host.Child(go, "Pour", typeof(BoxCollider2D), typeof(PourLiquid));
            go.Get<AudioSource>().clip = FuzzyHouseScenes.Sound("pour");
            go.Get<Cup>()
                .With("_thisCupContentRenderer", go.transform.GetChild(0).GetComponent<SpriteRenderer>())
                .With("_normalCup", FuzzyHouseScenes.Art("cup"))
                .With("_drinkingCup", FuzzyHouseScenes.Art("drinkingCup"));
        }, typeof(AudioSource), typeof(Cup));
    }

    public static GameObject Tap(Vector3 position)
    {
        return Host.Build("WaterTap", position, go =>
        {
            Host.Child(go, "Water", typeof(SpriteRenderer), typeof(BoxCollider2D));
            go.Get<AudioSource>().clip = FuzzyHouseScenes.Sound("water");
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(Water));
    }
}

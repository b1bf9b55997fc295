/*
 * Builds in code the objects the game's scenes hold: a camera, a first scene with the
 * GameController, its canvas, GUI and one Fuzzy per FuzzyName, an Intro scene, and one scene per
 * room with walls, doors and coloured backgrounds. StartGame resets the Engine, seeds Random,
 * registers the Intro builder and six room builders by name, and builds the first scene. Later
 * scene loads run those builders, which refill the static fields that callers read, such as
 * IntroParts, Doors, CurrentRoom, Outside and PremiumPage. Each root is made inactive, filled
 * through With, which sets private serialized fields by name, and only then activated, so its
 * components wake with their fields in place. Tap sends down, up and click to one object, in that
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the first scene, the Intro and the six rooms as the Unity scenes would hold them,
/// with blank sprites and sounds, and sends touches as the EventSystem would. The tests start the game the same way.
/// </summary>
public static class FuzzyHouseScenes
{
    /// <summary>
    /// StartGame registers a scene for each of these six rooms, and BuildFirstScene makes one
    /// content object per room in this same order, so the content list lines up with this array.
    /// </summary>
    public static readonly RoomName[] AllRooms =
        { RoomName.EntranceHall, RoomName.Kitchen, RoomName.LivingRoom, RoomName.Bathroom, RoomName.Upstairs, RoomName.Bedroom };

    // the first scene
    public static readonly Dictionary<FuzzyName, Fuzzy> Fuzzies = new Dictionary<FuzzyName, Fuzzy>();
    /// <summary>
    /// Filled with one icon per FuzzyName by BuildCanvas and emptied first each time the first
    /// scene is built.
    /// </summary>
    public static readonly Dictionary<FuzzyName, DragFuzzyIcon> Icons = new Dictionary<FuzzyName, DragFuzzyIcon>();
    /// <summary>
    /// One inactive object per room, in AllRooms order; the same objects go to the GameController
    /// as its _contentOfRooms.
    /// </summary>
    public static readonly List<GameObject> RoomContents = new List<GameObject>();
    public static Canvas GameCanvas;
    public static PlaceObjectsInBasket Basket;
    public static ChangeButton TheChangeButton;
    public static Animator ChangePanelAnimator;
    public static Material ObjectMaterial;
    /// <summary>
    /// Keyed by every ChangePanelContent except Nothing, which gets no object.
    /// </summary>
    public static Dictionary<GUIController.ChangePanelContent, RectTransform> PanelContents;
    /// <summary>
    /// Kept in the order BuildDrinkGUI builds them, which is also the order handed to
    /// DrinkGUIController.
    /// </summary>
    public static SelecetDrinkPart[] DrinkPartButtons;
    public static TimeSetterGUI TimeSetter;

    // the scene loaded last
    public static readonly List<ClickOnIntroPart> IntroParts = new List<ClickOnIntroPart>();
    /// <summary>
    /// Keyed by the room each door leads to and cleared by every BuildRoom, so it holds only the
    /// doors of the room built last.
    /// </summary>
    public static readonly Dictionary<RoomName, Door> Doors = new Dictionary<RoomName, Door>();
    public static Room CurrentRoom;
    /// <summary>
    /// Null unless the room built last is the EntranceHall, the only room given an outside door.
    /// </summary>
    public static OutsideDoor Outside;
    public static GameObject PremiumPage;

    /// <summary>
    /// Handed to the IntroTimeline as _delayTime; Program adds it to a part's start time to know
    /// when that part is due.
    /// </summary>
    public const float IntroDelay = 1f;
    /// <summary>
    /// Given to every room as its _topDayLightValue.
    /// </summary>
    public const float RoomTopDayLight = 1f;

    /// <summary>Empties the world, registers the scenes and builds the first scene; frames then start the game.</summary>
    public static GameController StartGame()
    {
        // The reset comes first, so objects left from an earlier run are gone before anything is
        // registered or built.
        Engine.Reset();
        // A fixed seed makes every run draw the same sequence of random numbers.
        UnityEngine.Random.InitState(7);
        Engine.RegisterScene(RoomName.Intro.ToString(), BuildIntro);
        foreach (RoomName room in AllRooms)
        {
            // Each registered lambda captures its own copy of the room, so loading the scene named
            // "Kitchen" builds the Kitchen.
            RoomName name = room;
            Engine.RegisterScene(name.ToString(), () => BuildRoom(name));
        }
        // The first scene's camera is built here; BuildIntro and BuildRoom each build a camera of
        // their own.
        BuildCamera();
        return BuildFirstScene();
    }

    // [BUILDING BLOCKS]

    /// <summary>A new object: a root is built inactive, so its fields can be set before it wakes.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // A RectTransform has to be given to the GameObject constructor, because it takes the
        // place of the plain Transform; the loop below skips it for that reason.
        bool ui = Array.IndexOf(components, typeof(RectTransform)) >= 0;
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Only a root starts inactive; a child takes its state from its parent, so one
        // SetActive(true) on the root later wakes the whole tree.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent);
        foreach (Type type in components)
        {
            // The GetComponent check skips a type that is already on the object, such as a type
            // listed twice.
            if (type != typeof(RectTransform) && go.GetComponent(type) == null) go.AddComponent(type);
        }
        return go;
    }

    /// <summary>Sets a serialized field, as the scene file does, and hands the component on.</summary>
    public static T With<T>(this T component, string field, object value)
    {
        // Returns the same component, so calls chain with one field per call, as in
        // BuildFirstScene.
        Engine.SetField(component, field, value);
        return component;
    }

    public static Sprite Art(string name) { return new Sprite { name = name }; }

    public static Sprite[] Arts(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Names run from name0 upward, so Arts("bigPicture", 6) gives bigPicture0 to bigPicture5.
        for (int i = 0; i < count; i++) sprites[i] = Art(name + i);
        return sprites;
    }

    /// <summary>A blank sound of the given length.</summary>
    public static AudioClip Sound(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }

    /// <summary>
    /// Sound makes seconds × 1000 samples at 1000 Hz, so a clip lasts the seconds given, such as 30
    /// s for the intro music; each clip here is named name plus its index.
    /// </summary>
    public static AudioClip[] Sounds(string name, int count, float seconds = 1f)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Sound(name + i, seconds);
        return clips;
    }

    // [TOUCHES, AS THE EVENTSYSTEM SENDS THEM]

    public static void Tap(GameObject target)
    {
        // The event sits at the target's world position, which Camera.ScreenToWorldPoint here maps
        // back to the same point.
        PointerEventData data = new PointerEventData { position = target.transform.position };
        // Down, up and then click, the order in which a tap arrives; each Execute reaches only
        // handlers on the target object itself.
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
    }

    public static void Tap(Component target) { Tap(target.gameObject); }

    // [THE FIRST SCENE]

    private static void BuildCamera()
    {
        // Built as an inactive root, so the tag is set before the camera is switched on by itself.
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        // Camera.main finds a camera only by this tag, so without it no main camera would be
        // found.
        camera.tag = "MainCamera";
        camera.SetActive(true);
    }

    private static GameController BuildFirstScene()
    {
        GameObject root = Make("GameController", null, typeof(GameController), typeof(AudioSource));
        int[] selectedColors = new int[24];
        // Twenty-four entries that cycle 0, 1, 2, 3; entry 5, for example, holds 5 % 4 = 1.
        for (int i = 0; i < selectedColors.Length; i++) selectedColors[i] = i % 4;

        GameObject fuzzies = Make("Fuzzies", root.transform);
        // Children are active by default, so the Fuzzies holder and, below, each room's content
        // are switched off by hand; they stay off when the root wakes.
        fuzzies.SetActive(false);

        // StartGame can run more than once in a process, so the static lists are emptied before
        // they are refilled.
        RoomContents.Clear();
        foreach (RoomName room in AllRooms)
        {
            GameObject content = Make(room + "Content", root.transform);
            content.SetActive(false);
            RoomContents.Add(content);
        }

        // Every serialized field is set while the root is still inactive, before the
        // GameController wakes.
        GameController gameController = root.GetComponent<GameController>()
            .With("selectedColors", selectedColors)
            .With("_placeObjectsSounds", Sounds("place", 3))
            .With("_startDraggingFuzzySound", Sound("takeFuzzy"))
            .With("_dropFuzzyInPanelSound", Sound("dropFuzzy"))
            .With("_placeFuzzyOnInteractiveObjectSound", Sound("placeFuzzy"))
            .With("_fuzzies", fuzzies)
            .With("_bigPictures", new List<Sprite>(Arts("bigPicture", 6)))
            .With("_smallPictures", new List<Sprite>(Arts("smallPicture", 6)))
            .With("_contentOfRooms", new List<GameObject>(RoomContents));

        BuildCanvas(root.transform);

        Fuzzies.Clear();
        // One Fuzzy per FuzzyName, all placed under the inactive Fuzzies holder.
        foreach (FuzzyName name in Enum.GetValues(typeof(FuzzyName))) Fuzzies[name] = BuildFuzzy(name, fuzzies.transform);

        // Activating the root is the last step; the canvas and GUI wake now, while the Fuzzies and
        // room contents stay off.
        root.SetActive(true);
        return gameController;
    }

    private static void BuildCanvas(Transform parent)
    {
        GameObject canvas = Make("Canvas", parent, typeof(Canvas));
        GameCanvas = canvas.GetComponent<Canvas>();

        GameObject gui = Make("GUI", canvas.transform, typeof(GUIController));

        GameObject basket = Make("Basket", gui.transform, typeof(PlaceObjectsInBasket), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
        Make("BasketForeground", basket.transform, typeof(SpriteRenderer));
        GameObject basketContent = Make("BasketContent", basket.transform);
        // The BasketContent child is handed to the basket as its _basketContent.
        Basket = basket.GetComponent<PlaceObjectsInBasket>().With("_basketContent", basketContent.transform);
        basket.GetComponent<AudioSource>().clip = Sound("basket");

        // RectTransform is listed, so Make builds the button as a UI object.
        GameObject changeButton = Make("ChangeButton", gui.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Animator), typeof(AudioSource), typeof(ChangeButton));
        changeButton.GetComponent<AudioSource>().clip = Sound("changeButton");
        TheChangeButton = changeButton.GetComponent<ChangeButton>()
            .With("_turnOnChangeBackgroundImage", Art("changeOn"))
            .With("_turnOffChangeBackgroundImage", Art("changeOff"));

        GameObject panel = Make("ChangePanel", gui.transform, typeof(RectTransform), typeof(Animator), typeof(Image));
        ChangePanelAnimator = panel.GetComponent<Animator>();
        PanelContents = new Dictionary<GUIController.ChangePanelContent, RectTransform>();
        foreach (GUIController.ChangePanelContent content in Enum.GetValues(typeof(GUIController.ChangePanelContent)))
        {
            // Nothing gets no object, so PanelContents has no Nothing key and looking that key up
            // would throw.
            if (content != GUIController.ChangePanelContent.Nothing)
            {
                PanelContents[content] = (RectTransform)Make(content.ToString(), panel.transform, typeof(RectTransform)).transform;
            }
        }
        // The drink and watch GUIs go under their panel contents, so those entries must already be
        // in PanelContents.
        BuildDrinkGUI(PanelContents[GUIController.ChangePanelContent.FuzzyDrink]);
        BuildTimeSetterGUI(PanelContents[GUIController.ChangePanelContent.FuzzyWatch]);

        // One Material instance, named "Objects", is handed to the GUIController.
        ObjectMaterial = new Material { name = "Objects" };
        gui.GetComponent<GUIController>()
            .With("_thisBasket", Basket)
            .With("_changeColor", PanelContents[GUIController.ChangePanelContent.FuzzyColors])
            .With("_changePictures", PanelContents[GUIController.ChangePanelContent.FuzzyPictures])
            .With("_phoneBook", PanelContents[GUIController.ChangePanelContent.FuzzyPhoneBook])
            .With("_changeDrink", PanelContents[GUIController.ChangePanelContent.FuzzyDrink])
            .With("_watch", PanelContents[GUIController.ChangePanelContent.FuzzyWatch])
            .With("_changePanelAnimator", ChangePanelAnimator)
            .With("_materialUsedOnObjects", ObjectMaterial)
            .With("_fadingTime", 0.5f);

        GameObject fuzzyPanel = Make("FuzzyPanel", canvas.transform, typeof(RectTransform), typeof(FuzzyPanelController));
        fuzzyPanel.GetComponent<FuzzyPanelController>()
            .With("_emptyIcon", Art("emptyIcon"))
            .With("_allFuzzyInSpots", Arts("fuzzyIcon", 4))
            .With("_rightDoorPosition", new Vector3(6f, -3f, -1f))
            .With("_leftDoorPosition", new Vector3(-6f, -3f, -1f))
            .With("_upDoorPosition", new Vector3(0f, 1f, -1f))
            .With("_downDoorPosition", new Vector3(0f, -3f, -1f));
        Icons.Clear();
        // One icon per FuzzyName, each told which Fuzzy it stands for, in the same enum order as
        // Fuzzies.
        foreach (FuzzyName name in Enum.GetValues(typeof(FuzzyName)))
        {
            GameObject icon = Make(name + "Icon", fuzzyPanel.transform, typeof(RectTransform), typeof(Image), typeof(CanvasGroup), typeof(DragFuzzyIcon));
            Icons[name] = icon.GetComponent<DragFuzzyIcon>().With("_nameOfThisFuzzy", name);
        }
    }

    private static void BuildDrinkGUI(Transform parent)
    {
        GameObject drinkGUI = Make("DrinkGUI", parent, typeof(RectTransform), typeof(DrinkGUIController));
        // the buttons in the order DrinkGUIController reads them
        DrinkPart[] order = { DrinkPart.GreenTopping, DrinkPart.Raspberry, DrinkPart.PurpleParasol, DrinkPart.IceCube,
                              DrinkPart.Strawberry, DrinkPart.Lime, DrinkPart.Blue, DrinkPart.Red, DrinkPart.Yellow };
        // Button i is built for order[i], and the whole array goes to DrinkGUIController, so
        // reordering the list changes which part each index means.
        DrinkPartButtons = new SelecetDrinkPart[order.Length];
        for (int i = 0; i < order.Length; i++)
        {
            GameObject button = Make(order[i] + "Button", drinkGUI.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(AudioSource), typeof(SelecetDrinkPart));
            // Each button has an Image child named Selected.
            Make("Selected", button.transform, typeof(RectTransform), typeof(Image));
            button.GetComponent<AudioSource>().clip = Sound("drinkPart");
            DrinkPartButtons[i] = button.GetComponent<SelecetDrinkPart>().With("_thisButtonsDrinkPart", order[i]);
        }
        drinkGUI.GetComponent<DrinkGUIController>().With("_allSelectedDrinkParts", DrinkPartButtons);
    }

    private static void BuildTimeSetterGUI(Transform parent)
    {
        GameObject timeSetter = Make("TimeSetter", parent, typeof(RectTransform), typeof(TimeSetterGUI));
        Text hour = Make("Hour", timeSetter.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Text minute = Make("Minute", timeSetter.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Image miniWatch = Make("MiniWatch", timeSetter.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        Make("ResetButton", timeSetter.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Animator), typeof(ResetUIButton));
        // Twenty-four mini watch sprites, named miniWatch0 to miniWatch23.
        TimeSetter = timeSetter.GetComponent<TimeSetterGUI>()
            .With("_hourText", hour)
            .With("_minutText", minute)
            .With("_miniWatch", miniWatch)
            .With("_miniWatchSprites", Arts("miniWatch", 24));
    }

    private static Fuzzy BuildFuzzy(FuzzyName name, Transform parent)
    {
        // The three BoxCollider2D are added after Make, because Make adds each type only once and
        // would skip a second BoxCollider2D.
        GameObject go = Make(name.ToString(), parent, typeof(Fuzzy), typeof(SentHoverEffect), typeof(SentDropEffect));
        BoxCollider2D head = go.AddComponent<BoxCollider2D>();
        // With the default 1 × 1 size, the head box sits one unit up, the body at the centre and
        // the feet one unit down, stacked without gaps.
        head.offset = new Vector2(0f, 1f);
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        BoxCollider2D feet = go.AddComponent<BoxCollider2D>();
        feet.offset = new Vector2(0f, -1f);

        GameObject model = Make("Model", go.transform, typeof(Animator), typeof(AudioSource), typeof(FuzzyAnimationController));
        GameObject torso = Make("Torso", model.transform, typeof(FuzzyRendererSorter));
        GameObject leftLeg = Make("LeftLeg", model.transform, typeof(FuzzyRendererSorter));
        GameObject rightLeg = Make("RightLeg", model.transform, typeof(FuzzyRendererSorter));
        // Each part is a child with a FuzzyRendererSorter, built under the parent given.
        Func<string, Transform, FuzzyRendererSorter> part = (partName, partParent) =>
            Make(partName, partParent, typeof(FuzzyRendererSorter)).GetComponent<FuzzyRendererSorter>();

        // The torso's own FuzzyRendererSorter also serves as _fuzzyObject; the arms, body clothes
        // and holder are built under the torso, and the foot clothes under each leg.
        model.GetComponent<FuzzyAnimationController>()
            .With("_dayClothes", Arts(name + "Day", 4))
            .With("_nightClothes", Arts(name + "Night", 4))
            .With("_fuzzyTorso", torso)
            .With("_fuzzyLeftLeg", leftLeg)
            .With("_fuzzyRightLeg", rightLeg)
            .With("_fuzzyObject", torso.GetComponent<FuzzyRendererSorter>())
            .With("_leftArmF", part("LeftArm", torso.transform))
            .With("_rightArmF", part("RightArm", torso.transform))
            .With("_leftFootF", leftLeg.GetComponent<FuzzyRendererSorter>())
            .With("_rightFootF", rightLeg.GetComponent<FuzzyRendererSorter>())
            .With("_leftArmClothesF", part("LeftArmClothes", torso.transform))
            .With("_rightArmClothesF", part("RightArmClothes", torso.transform))
            .With("_leftFootClothesF", part("LeftFootClothes", leftLeg.transform))
            .With("_rightFootClothesF", part("RightFootClothes", rightLeg.transform))
            .With("_bodyClothesF", part("BodyClothes", torso.transform))
            .With("_holderObjectFuzzyRenderer", part("Holder", torso.transform))
            .With("_animationsSounds", Sounds(name + "Animation", 13))
            .With("_getObjectSounds", Sounds(name + "GetObject", 3));

        // The Fuzzy's head, body and feet colliders are the three boxes added above.
        return go.GetComponent<Fuzzy>()
            .With("_nameOfThisFuzzy", name)
            .With("_headCollider", head)
            .With("_bodyCollider", body)
            .With("_feetCollider", feet)
            .With("_layingInBedHeadColliderXCoorOffset", 1f)
            .With("_inBathHeadColliderYCoorOffset", 0.5f);
    }

    // [THE INTRO]

    private static readonly string[] IntroPartNames =
        { "animal1", "animal2", "animal3", "bird", "chimney1", "chimney2", "chimney3", "cloud", "door", "owl", "plane", "startButton", "window1", "window2", "window3" };

    /// <summary>When each intro part starts, before the delay.</summary>
    public static float IntroStartTime(int part) { return 0.5f * (part + 1); }

    private static void BuildIntro()
    {
        BuildCamera();
        // Built as an inactive root together with its own camera; the music clip lasts 30 s.
        GameObject intro = Make("IntroTimeline", null, typeof(IntroTimeline), typeof(AudioSource), typeof(BoxCollider2D));
        intro.GetComponent<AudioSource>().clip = Sound("introMusic", 30f);
        IntroTimeline timeline = intro.GetComponent<IntroTimeline>().With("_delayTime", IntroDelay);
        IntroParts.Clear();
        // Part i starts at 0.5 × (i + 1) s: animal1 at 0.5 s, and window3, with i = 14, at 7.5 s.
        for (int i = 0; i < IntroPartNames.Length; i++)
        {
            GameObject part = Make(IntroPartNames[i], intro.transform, typeof(Animator), typeof(AudioSource), typeof(ClickOnIntroPart));
            ClickOnIntroPart clickable = part.GetComponent<ClickOnIntroPart>().With("_sound", Sound(IntroPartNames[i]));
            IntroParts.Add(clickable);
            // Each part fills two fields named after it; bird, with i = 3, fills _bird and
            // _birdStartTime with 2.0 s.
            timeline.With("_" + IntroPartNames[i], clickable).With("_" + IntroPartNames[i] + "StartTime", IntroStartTime(i));
        }
        // The intro wakes only once every part and start time is set.
        intro.SetActive(true);
    }

    // [THE ROOMS]

    private struct DoorPlan
    {
        /// <summary>
        /// The room the door leads to, which is also the key under which BuildDoor files the door
        /// in Doors.
        /// </summary>
        public RoomName to;
        public Door.MovingDirectionThroughDoor direction;
        /// <summary>
        /// Passed on as _isThisDoorLocked; only the Upstairs door to the Bedroom is set true.
        /// </summary>
        public bool locked;
    }

    /// <summary>The house: where each room lies and which doors lead on; the door to the Bedroom is for the premium version.</summary>
    private static int Placement(RoomName room, List<DoorPlan> doors)
    {
        // Placement fills the caller's list through this helper and returns the room's placement
        // number: 0 for LivingRoom and Bathroom, 1 for EntranceHall and Upstairs, and 2 for
        // Kitchen and Bedroom.
        Action<RoomName, Door.MovingDirectionThroughDoor, bool> door = (to, direction, locked) =>
            doors.Add(new DoorPlan { to = to, direction = direction, locked = locked });
        switch (room)
        {
            case RoomName.EntranceHall:
                door(RoomName.LivingRoom, Door.MovingDirectionThroughDoor.Left, false);
                door(RoomName.Kitchen, Door.MovingDirectionThroughDoor.Right, false);
                door(RoomName.Upstairs, Door.MovingDirectionThroughDoor.Up, false);
                return 1;
            case RoomName.Kitchen:
                door(RoomName.EntranceHall, Door.MovingDirectionThroughDoor.Left, false);
                return 2;
            case RoomName.LivingRoom:
                door(RoomName.EntranceHall, Door.MovingDirectionThroughDoor.Right, false);
                return 0;
            case RoomName.Upstairs:
                door(RoomName.Bathroom, Door.MovingDirectionThroughDoor.Left, false);
                door(RoomName.Bedroom, Door.MovingDirectionThroughDoor.Right, true);
                door(RoomName.EntranceHall, Door.MovingDirectionThroughDoor.Down, false);
                return 1;
            case RoomName.Bathroom:
                door(RoomName.Upstairs, Door.MovingDirectionThroughDoor.Right, false);
                return 0;
            // Covers the Bedroom, and also any other RoomName passed in, such as Intro.
            default:
                door(RoomName.Upstairs, Door.MovingDirectionThroughDoor.Left, false);
                return 2;
        }
    }

    private static void BuildRoom(RoomName name)
    {
        BuildCamera();
        // Doors and Outside are reset so that they describe only the room being built.
        Doors.Clear();
        Outside = null;

        List<DoorPlan> plans = new List<DoorPlan>();
        int placement = Placement(name, plans);

        // The room root starts inactive and carries the "Room" tag.
        GameObject room = Make(name + "Room", null, typeof(Room));
        room.tag = "Room";
        Make("Light", room.transform, typeof(Light));
        CurrentRoom = room.GetComponent<Room>()
            .With("_nameOfThisRoom", name)
            .With("_thisRoomsPlacement", placement)
            .With("_minimumLightValue", 0.2f)
            .With("_topDayLightValue", RoomTopDayLight)
            .With("_topNightLightValue", 0.4f)
            .With("_topCloudyLightValue", 0.6f)
            .With("_topSunnyLightValue", 1.2f);

        // the walls, each with its door (child 0) and arrow (child 1)
        GameObject premiumPage = Make("PremiumPage", room.transform);
        // Each room gets one PremiumPage object, which all of its doors share.
        PremiumPage = premiumPage;
        // Right wall first, then left; each wall gets a door object whether or not a plan uses
        // that side, but only a planned side gets the Door components.
        foreach (bool right in new[] { true, false })
        {
            string side = right ? "Right" : "Left";
            GameObject wall = Make(side + "Wall", room.transform, typeof(SpriteRenderer), typeof(ReplaceWallsBasedOnPlatform));
            wall.transform.position = new Vector3(right ? 7.5f : -7.5f, 1f, 0f);
            // _thisWallSide is 0 for the right wall and 1 for the left.
            wall.GetComponent<ReplaceWallsBasedOnPlatform>().With("_thisWallSide", right ? 0 : 1).With("_isWall", true);
            // The field name comes from the side, giving _rightWall or _leftWall.
            CurrentRoom.With("_" + side.ToLower() + "Wall", wall.GetComponent<SpriteRenderer>());
            // FindIndex gives -1 when no plan goes this way, as on the Kitchen's right side; if
            // two plans share a direction, only the first is used.
            int plan = plans.FindIndex(p => p.direction == (right ? Door.MovingDirectionThroughDoor.Right : Door.MovingDirectionThroughDoor.Left));
            GameObject doorObject = Make(side + "Door", wall.transform, typeof(SpriteRenderer));
            if (plan >= 0) BuildDoor(doorObject, plans[plan], premiumPage);
            // The door is made before the arrow so that the door is child 0 and the arrow child 1.
            Make(side + "Arrow", wall.transform, typeof(SpriteRenderer));
        }
        foreach (DoorPlan plan in plans)
        {
            // Up and Down doors have no wall to sit on, so they hang straight from the room and
            // are named UpDoor or DownDoor.
            if (plan.direction == Door.MovingDirectionThroughDoor.Up || plan.direction == Door.MovingDirectionThroughDoor.Down)
            {
                BuildDoor(Make(plan.direction + "Door", room.transform, typeof(SpriteRenderer)), plan, premiumPage);
            }
        }
        if (name == RoomName.EntranceHall)
        {
            GameObject outside = Make("OutsideDoor", room.transform, typeof(Animator), typeof(BoxCollider2D), typeof(OutsideDoor));
            Outside = outside.GetComponent<OutsideDoor>();
        }

        // the background parts that take the room's colours
        foreach (BackgroundType type in Enum.GetValues(typeof(BackgroundType)))
        {
            // One background per BackgroundType, each given six sprites; for the Kitchen these run
            // from Kitchen_<type>_0 to Kitchen_<type>_5.
            GameObject part = Make(type + "Background", room.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ChangeColorObject));
            part.GetComponent<ChangeColorObject>()
                .With("_spritesToChooseBetween", Arts(name + "_" + type + "_", 6))
                .With("_thisBackgroundType", type);
        }
        // Activated last, so every wall, door and background wakes with its fields already set.
        room.SetActive(true);
    }

    private static void BuildDoor(GameObject door, DoorPlan plan, GameObject premiumPage)
    {
        // The Animator, collider and audio are added ahead of the Door component, so all of them
        // are in place when the room wakes.
        door.AddComponent<Animator>();
        door.AddComponent<BoxCollider2D>();
        door.AddComponent<AudioSource>();
        // The door is filed under its destination, so a later door to the same room would replace
        // this one in Doors.
        Doors[plan.to] = door.AddComponent<Door>()
            .With("_thisDoorMovingDirection", plan.direction)
            .With("_thisDoorGoesToRoom", plan.to)
            .With("_openDoorSound", Sound("openDoor"))
            .With("_closeDoorSound", Sound("closeDoor"))
            .With("_isThisDoorLocked", plan.locked)
            .With("_premiumPage", premiumPage);
    }
}

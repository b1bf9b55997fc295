/*
 * Builds four activity objects in code (phone, drink mixer, watch and storybook), then drives them
 * through the host. Each test starts in a room and builds its objects, calls one Engine.Step so
 * their Awake and Start run, and opens the activity directly or by handing the object to a Fuzzy.
 * Touches, taps and timed Engine.Run calls then play the user's part. The assertions read state
 * the scripts leave behind: sprite names, Euler angles, renderer colours, animator flags and audio
 * clips. The builders set private serialized fields by name through With. The tests fetch children
 * by index, so the order in which each builder creates children is part of what the tests rely on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FuzzyHouseScenes;

public class ActivityTests
{
    // [PHONE]

    private static readonly float[] DialButtonAngles = { 0f, 30f, 60f, 90f, 120f, 150f, 180f, 210f, 240f, 270f };

    /// <summary>
    /// The activity view is child 1 of the phone. Inside the view, children are made in this order:
    /// DialDisk (0), Marker (1), Reset (2), then Number0..Number3 (3 to 6). Disk, Digit and the
    /// reset tap in the dialling test depend on these indices.
    /// </summary>
    private static ObjectWithActivity Phone()
    {
        return Activities.Build("Phone", GUIController.ChangePanelContent.FuzzyPhoneBook, go =>
        {
            GameObject view = go.transform.GetChild(1).gameObject;
            GameObject disk = Host.Child(view, "DialDisk");
            for (int digit = 0; digit < 10; digit++)
            {
                GameObject button = Host.Child(disk, "Digit" + digit, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(DialButton));
                float angle = DialButtonAngles[digit] * Mathf.PI / 180f;
                // This puts each button on the unit circle at (sin(a+1), cos(a+1)), using the
                // digit's angle a plus one radian. For digit 0, a is 0, so the button sits near
                // (0.841, 0.540). The buttons are spaced 30 degrees apart.
                button.transform.localPosition = new Vector3(Mathf.Sin(angle + 1f), Mathf.Sin(angle + 1f + Mathf.PI / 2f), 0f);
                button.Get<DialButton>().With("_thisButtonValue", digit).With("_stopAngel", 30f);
            }
            GameObject marker = Host.Child(view, "Marker", typeof(SpriteRenderer), typeof(CircleCollider2D));
            GameObject receiver = Host.Child(go, "Receiver", typeof(SpriteRenderer));
            GameObject reset = Host.Child(view, "Reset", typeof(Animator), typeof(ResetButton));
            DialNumber[] numbers = new DialNumber[4];
            for (int i = 0; i < 4; i++)
            {
                // Each of the four number slots gets ten digit sprites. Digit reads the shown
                // digit back from the name of the sprite.
                numbers[i] = Host.Child(view, "Number" + i, typeof(SpriteRenderer), typeof(DialNumber)).Get<DialNumber>().With("_dialNumbers", Arts("digit", 10));
            }
            go.AddComponent<AudioSource>();
            go.Get<Phone>()
                .With("_dialDiskTransform", disk.transform)
                .With("_dialMarker", marker.Get<SpriteRenderer>())
                .With("_phoneReciever", receiver.Get<SpriteRenderer>())
                .With("_turningBackSpeed", 360f)
                .With("_allDialNumbers", numbers)
                .With("_thisResetButton", reset.Get<ResetButton>())
                .With("_draggingDialDiskSound", Sound("dialing"))
                .With("_turningBackSound", Sound("turningBack"))
                .With("_reachedEndSound", Sound("reachedEnd"))
                .With("_talkingToFuzziesSounds", new[] { "English", "Spanish", "Chinese", "Russian", "Italian", "French", "Default" }.Select(n => Sound(n, 3f)).ToArray());
        }, typeof(Phone), typeof(RendererSorter), typeof(MovableObject));
    }

    /// <summary>
    /// The dial disk is the first child of the view, so its z Euler angle shows how far it has been
    /// turned.
    /// </summary>
    private static Transform Disk(ObjectWithActivity phone) { return phone.View().transform.GetChild(0); }

    /// <summary>
    /// The dial is dragged from the button's own position to (-1, -1). OnTriggerEnter2D is sent to
    /// the button by name, with a null argument, after the move and before the release.
    /// </summary>
    private static void Dial(ObjectWithActivity phone, int digit)
    {
        Transform button = Disk(phone).GetChild(digit);
        Touch touch = Touch.Drag(button.gameObject, button.position).MoveTo(new Vector2(-1f, -1f));
        button.gameObject.SendMessage("OnTriggerEnter2D", null);
        touch.Release();
    }

    /// <summary>
    /// An empty slot gives "-", so four cleared slots read "----". Substring(5) drops the
    /// five-letter "digit" prefix, so "digit4" gives "4".
    /// </summary>
    private static string Digit(ObjectWithActivity phone, int index)
    {
        Sprite sprite = phone.View().transform.GetChild(3 + index).GetComponent<SpriteRenderer>().sprite;
        return sprite == null ? "-" : sprite.name.Substring(5);
    }

    /// <summary>
    /// This reads the second AudioSource of the phone and returns null when it has no clip. The
    /// first AudioSource is the one the builder adds.
    /// </summary>
    private static string Call(ObjectWithActivity phone) { return phone.GetComponents<AudioSource>()[1].clip?.name; }

    [Fact]
    public void DiallingAKnownNumberPlaysItsCallThenTheDigitsClear()
    {
        Host.StartIn(RoomName.EntranceHall);
        ObjectWithActivity phone = Phone();
        // One step runs Awake and Start before the activity is opened.
        Engine.Step(Host.Frame);
        Activities.Open(phone);

        Dial(phone, 4);
        Assert.Equal("4", Digit(phone, 0));
        Assert.NotEqual(0f, Disk(phone).eulerAngles.z);
        // With _turningBackSpeed at 360 degrees per second, any turn of up to a full circle
        // returns to 0 within the one-second run.
        Engine.Run(1f);
        Assert.Equal(0f, Disk(phone).eulerAngles.z);
        Dial(phone, 4);
        Dial(phone, 1);
        Dial(phone, 1);

        // The slots fill from the left in dialling order, so 4, 4, 1, 1 reads "4411". That number
        // leads to the "English" clip.
        Assert.Equal("4411", Digit(phone, 0) + Digit(phone, 1) + Digit(phone, 2) + Digit(phone, 3));
        Assert.Equal("English", Call(phone));
        Assert.True(phone.GetComponents<AudioSource>()[1].isPlaying);
        // The run is 3.1 seconds, a little longer than the 3f given to each call sound. After it,
        // all four slots are empty again.
        Engine.Run(3.1f);
        Assert.Equal("----", Digit(phone, 0) + Digit(phone, 1) + Digit(phone, 2) + Digit(phone, 3));

        Dial(phone, 3);
        // View child 2 is the reset button. Tapping it after one digit clears the first slot.
        Tap(phone.View().transform.GetChild(2));
        Assert.Equal("-", Digit(phone, 0));
    }

    // [DRINK MIXER]

    [Fact]
    public void DrinkMixerTogglesToppingsAndMixesColours()
    {
        Host.StartIn(RoomName.Kitchen);
        ObjectWithActivity drink = Activities.Build("Drink", GUIController.ChangePanelContent.FuzzyDrink, go =>
        {
            GameObject view = go.transform.GetChild(1).gameObject;
            // Each name gives two fields, name + "InSmallDrink" and name + "InBigDrink". The small
            // one is a SpriteRenderer on the object itself, and the big one is a GameObject in the
            // view. For example, "_limes" creates "_limesSmall" and "_limesBig".
            string[] parts = { "_iceCubes", "_strawberrys", "_limes", "_greenTopping", "_raspberry", "_purpleParasol" };
            foreach (string part in parts)
            {
                go.Get<Drink>()
                    .With(part + "InSmallDrink", Host.Child(go, part + "Small", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                    .With(part + "InBigDrink", Host.Child(view, part + "Big"));
            }
            go.Get<Drink>()
                .With("_colorInSmallDrink", Host.Child(go, "ColourSmall", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_colorInBigDrink", Host.Child(view, "ColourBig", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .drinkPartsEnabled = new bool[9];
        }, typeof(Drink), typeof(RendererSorter), typeof(MovableObject));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Engine.Step(Host.Frame);
        // The drink is dropped on Wooly at (0, -3). Child 0 of the drink then gets its MoveIn
        // flag, and the tap that follows opens the activity.
        Touch.Drag(drink).MoveTo(new Vector2(0f, -3f)).Release(wooly);
        Assert.True(drink.transform.GetChild(0).GetComponent<Animator>().GetBool("MoveIn"));

        Tap(drink.transform.GetChild(0));
        Engine.Step(Host.Frame);
        // The buttons are found by name, as the part followed by "Button". For example,
        // DrinkPart.Lime gives "LimeButton".
        SelecetDrinkPart Button(DrinkPart part) { return DrinkPartButtons.First(b => b.name == part + "Button"); }
        Color Colour() { return drink.transform.Find("ColourSmall").GetComponent<SpriteRenderer>().color; }

        // One lime tap shows three things at once: the small renderer, the big view object and the
        // image on the button's first child. A second tap hides the big view object again.
        Tap(Button(DrinkPart.Lime));
        Assert.True(drink.transform.Find("_limesSmall").GetComponent<SpriteRenderer>().enabled);
        Assert.True(drink.View().transform.Find("_limesBig").gameObject.activeSelf);
        Assert.True(Button(DrinkPart.Lime).transform.GetChild(0).GetComponent<Image>().enabled);
        Tap(Button(DrinkPart.Lime));
        Assert.False(drink.View().transform.Find("_limesBig").gameObject.activeSelf);

        // The mix follows which colours are switched on. The taps go blue (blue), then red on
        // (purple), blue off (red), yellow on (orange), red off (yellow), blue on (green), and
        // finally red on with all three on (brown). The last result is checked on the big drink.
        Tap(Button(DrinkPart.Blue));
        Assert.Equal(FuzzyColorValues.drinkBlue, Colour());
        Tap(Button(DrinkPart.Red));
        Assert.Equal(FuzzyColorValues.drinkPurple, Colour());
        Tap(Button(DrinkPart.Blue));
        Assert.Equal(FuzzyColorValues.drinkRed, Colour());
        Tap(Button(DrinkPart.Yellow));
        Assert.Equal(FuzzyColorValues.drinkOrange, Colour());
        Tap(Button(DrinkPart.Red));
        Assert.Equal(FuzzyColorValues.drinkYellow, Colour());
        Tap(Button(DrinkPart.Blue));
        Assert.Equal(FuzzyColorValues.drinkGreen, Colour());
        Tap(Button(DrinkPart.Red));
        Assert.Equal(FuzzyColorValues.drinkBrown, drink.View().transform.Find("ColourBig").GetComponent<SpriteRenderer>().color);
    }

    // [WATCH]

    private static ObjectWithActivity Watch()
    {
        return Activities.Build("Clock", GUIController.ChangePanelContent.FuzzyWatch, go =>
        {
            GameObject view = go.transform.GetChild(1).gameObject;
            // Big is created before Small, so view child 0 is the big hand and child 1 is the
            // small hand. The BigWatch animator created next is child 2, which the tests read as
            // the reward.
            foreach (Watch.WatchHandSize size in new[] { global::Watch.WatchHandSize.Big, global::Watch.WatchHandSize.Small })
            {
                Host.Child(view, size + "Hand", typeof(AudioSource), typeof(DragHandOnWatch)).Get<DragHandOnWatch>().With("_thisHandSize", size);
            }
            go.Get<Watch>()
                .With("_bigHand", Host.Child(go, "SmallBigHand").transform)
                .With("_smallHand", Host.Child(go, "SmallSmallHand").transform)
                .With("_bigWatchAnimator", Host.Child(view, "BigWatch", typeof(Animator)).Get<Animator>());
            // The opened watch is placed at the origin, where SetHand starts its drags.
            go.Get<ObjectWithActivity>().With("_activityPosition", Vector3.zero);
        }, typeof(Watch));
    }

    /// <summary>
    /// This gives a point at distance 2 in the direction measured anticlockwise from +x. For
    /// example, 90 gives (0, 2) and 0 gives (2, 0).
    /// </summary>
    private static Vector2 Towards(float degrees) { float r = degrees * Mathf.PI / 180f; return new Vector2(2f * (float)System.Math.Cos(r), 2f * (float)System.Math.Sin(r)); }

    private static void SetHand(ObjectWithActivity watch, int hand, float degreesFromTwelve)
    {
        // A clock angle runs clockwise from twelve, so it becomes 90 minus that angle. For
        // example, three o'clock (90) becomes 0 degrees and a drag to (2, 0).
        Touch.Drag(watch.View().transform.GetChild(hand).gameObject, Vector2.zero).MoveTo(Towards(90f - degreesFromTwelve)).Release();
    }

    /// <summary>Sets the hands to the time the time setter shows, or half an hour off.</summary>
    private static void SetShownTime(ObjectWithActivity watch, bool right)
    {
        // The hour is reduced modulo 12, so "12" puts the small hand at 0 degrees.
        int hour = int.Parse(TimeSetter.transform.GetChild(0).GetComponent<Text>().text) % 12;
        bool half = TimeSetter.transform.GetChild(1).GetComponent<Text>().text == "30";
        if (!right) half = !half;
        // The big hand (child 0) goes to 0 or 180 for the minutes. The small hand (child 1) goes
        // to hour*30, plus 15 on the half hour. For example, "03":"30" gives 180 and 105. With
        // right false, the half hour is flipped, so the big hand is 30 minutes off and the small
        // hand 15 degrees off.
        SetHand(watch, 0, half ? 180f : 0f);
        SetHand(watch, 1, hour * 30f + (half ? 15f : 0f));
    }

    [Fact]
    public void SettingTheWatchToTheShownTimePlaysTheRewardThenANewTimeComes()
    {
        Host.StartIn(RoomName.LivingRoom);
        ObjectWithActivity watch = Watch();
        Engine.Step(Host.Frame);
        Activities.Open(watch);
        Text hourText = TimeSetter.transform.GetChild(0).GetComponent<Text>();
        // The hour is shown with two digits, from 01 to 12, and the minutes only as 00 or 30.
        Assert.Matches("^(0[1-9]|1[01]|12)$", hourText.text);
        Assert.Matches("^(00|30)$", TimeSetter.transform.GetChild(1).GetComponent<Text>().text);
        Assert.StartsWith("miniWatch", TimeSetter.transform.GetChild(2).GetComponent<Image>().sprite.name);
        Animator reward = watch.View().transform.GetChild(2).GetComponent<Animator>();

        SetShownTime(watch, true);

        Assert.True(reward.GetBool("Rotate"));
        Transform bigHand = watch.View().transform.GetChild(0);
        float angle = bigHand.eulerAngles.z;
        int newTimes = 0;
        // The counter is attached after the time is set, so it only counts new times that come
        // later.
        TimeSetter.newTimeEvent += (hour, minute) => newTimes++;
        Engine.Run(0.5f);
        // The big hand keeps moving during the first half second after the reward starts.
        Assert.NotEqual(angle, bigHand.eulerAngles.z);
        Engine.Run(3.6f);
        Assert.True(newTimes > 0);
        angle = bigHand.eulerAngles.z;
        Engine.Run(0.5f);
        // After a new time has come, the hands stay still during a further half second.
        Assert.Equal(angle, bigHand.eulerAngles.z);
    }

    [Fact]
    public void AWrongWatchTimeAnUnknownNumberAndAShortSwipeDoNothingSpecial()
    {
        Host.StartIn(RoomName.LivingRoom);
        ObjectWithActivity watch = Watch();
        ObjectWithActivity phone = Phone();
        Engine.Step(Host.Frame);
        Activities.Open(watch);

        SetShownTime(watch, false);
        Assert.False(watch.View().transform.GetChild(2).GetComponent<Animator>().GetBool("Rotate"));

        // The change button's image is updated before the tap, so the tap leaves the watch.
        TheChangeButton.UpdateButtonImageThenAnimating();
        Tap(TheChangeButton);
        Activities.Open(phone);
        // 1234 is not a known number, so the call falls back to the "Default" clip.
        foreach (int digit in new[] { 1, 2, 3, 4 }) Dial(phone, digit);
        Assert.Equal("Default", Call(phone));

        Tap(TheChangeButton);
        ObjectWithActivity book = Book();
        Engine.Step(Host.Frame);
        Transform view = OpenBook(book);
        // The drag on the next right page is 0.5 long, shorter than its _minimumDeltaValueForSwipe
        // of 1, so page1 stays on the right.
        Touch.Drag(view.GetChild(2).gameObject, new Vector2(0f, 0f)).MoveTo(new Vector2(-0.5f, 0f)).Release();
        Assert.Equal("page1", view.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
    }

    // [BOOK]

    private static ObjectWithActivity Book()
    {
        // The view children are, in order, RightPage (0), LeftPage (1), NextRightPage (2) and
        // NextLeftPage (3). The book opens on page0 on the left and page1 on the right.
        return Activities.Build("Book", GUIController.ChangePanelContent.Nothing, go =>
        {
            GameObject view = go.transform.GetChild(1).gameObject;
            TurnPage right = Host.Child(view, "RightPage", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TurnPage)).Get<TurnPage>();
            TurnPage left = Host.Child(view, "LeftPage", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TurnPage)).Get<TurnPage>();
            Sprite[] pages = Arts("page", 6);
            right.GetComponent<SpriteRenderer>().sprite = pages[1];
            left.GetComponent<SpriteRenderer>().sprite = pages[0];
            // Both turning pages get a _dragingRange of 2, and the drags in the book test span
            // exactly 2.
            right.With("_thisPageSide", BedtimeStoryBook.PageSide.RightPage).With("_dragingRange", 2f).With("_turningBackSpeed", 2f);
            left.With("_thisPageSide", BedtimeStoryBook.PageSide.LeftPage).With("_dragingRange", 2f).With("_turningBackSpeed", 2f);
            GameObject nextRight = Host.Child(view, "NextRightPage", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PageInBook));
            GameObject nextLeft = Host.Child(view, "NextLeftPage", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PageInBook));
            nextRight.Get<PageInBook>().With("_thisPageSide", BedtimeStoryBook.PageSide.RightPage).With("_minimumDeltaValueForSwipe", 1f);
            nextLeft.Get<PageInBook>().With("_thisPageSide", BedtimeStoryBook.PageSide.LeftPage).With("_minimumDeltaValueForSwipe", 1f);
            go.Get<BedtimeStoryBook>()
                .With("_bookClosed", Art("bookClosed")).With("_bookFrontReading", Art("bookFront")).With("_bookSideReading", Art("bookSide"))
                .With("_allPages", pages)
                .With("_rightPageToTurn", right).With("_leftPageToTurn", left)
                .With("_nextRightPage", nextRight.Get<SpriteRenderer>()).With("_nextLeftPage", nextLeft.Get<SpriteRenderer>())
                .With("_rightPageTurnSound", Sound("rightPage")).With("_leftPageTurnSound", Sound("leftPage"));
    }, typeof(SpriteRenderer), typeof(BedtimeStoryBook), typeof(RendererSorter), typeof(MovableObject));
    }

    /// <summary>Hands the book to a Fuzzy and opens it.</summary>
    private static Transform OpenBook(ObjectWithActivity book)
    {
        // Dropping the book on Wooly and tapping child 0 opens it the same way the drink mixer is
        // opened. The extra step lets the opened view start.
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Engine.Step(Host.Frame);
        Touch.Drag(book).MoveTo(new Vector2(0f, -3f)).Release(wooly);
        Tap(book.transform.GetChild(0));
        Engine.Step(Host.Frame);
        return book.View().transform;
    }

    /// <summary>Taps the change button, turned to exit, and lets it turn back.</summary>
    private static void ExitActivity()
    {
        // The image update comes before the tap so that the tap exits, and the second update lets
        // the button turn back.
        TheChangeButton.UpdateButtonImageThenAnimating();
        Tap(TheChangeButton);
        TheChangeButton.UpdateButtonImageThenAnimating();
    }

    [Fact]
    public void BookPagesTurnByTapSwipeAndDragWithinTheBook()
    {
        Host.StartIn(RoomName.LivingRoom);
        ObjectWithActivity book = Book();
        Transform view = OpenBook(book);
        Assert.Equal("bookFront", book.GetComponent<SpriteRenderer>().sprite.name);
        // This gives the left page name and the right page name, for example "page0|page1".
        string Spread() { return view.GetChild(1).GetComponent<SpriteRenderer>().sprite.name + "|" + view.GetChild(0).GetComponent<SpriteRenderer>().sprite.name; }
        Assert.Equal("page0|page1", Spread());

        Tap(view.GetChild(2));
        Assert.Equal("page2|page3", Spread());
        // After one turn, the next right page shows the last page of the six.
        Assert.Equal("page5", view.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
        Touch.Drag(view.GetChild(0).gameObject, new Vector2(1f, 0f)).MoveTo(new Vector2(-1f, 0f)).Release();
        Assert.Equal("page4|page5", Spread());
        // At the last spread, a tap on the next right page does nothing, and the right page's
        // collider is switched off.
        Tap(view.GetChild(2));
        Assert.Equal("page4|page5", Spread());
        Assert.False(view.GetChild(0).GetComponent<BoxCollider2D>().enabled);

        // A drag of 2 from -2 to 0 on the next left page turns back one spread.
        Touch.Drag(view.GetChild(3).gameObject, new Vector2(-2f, 0f)).MoveTo(new Vector2(0f, 0f)).Release();
        Assert.Equal("page2|page3", Spread());
        Tap(view.GetChild(3));
        Tap(view.GetChild(3));
        Assert.Equal("page0|page1", Spread());

        // a slow swipe: no single move reaches the swipe distance, the whole swipe does
        Touch.Drag(view.GetChild(2).gameObject, new Vector2(1f, 0f)).MoveTo(new Vector2(0.5f, 0f)).MoveTo(new Vector2(0f, 0f)).MoveTo(new Vector2(-0.5f, 0f)).Release();
        Assert.Equal("page2|page3", Spread());

        // a book opened where it lies leaves with its scene, and its pages no longer turn with the next book's
        ExitActivity();
        // This book is opened in place with Activities.Open, not handed to a Fuzzy. Its right page
        // is pressed and released without moving.
        ObjectWithActivity lying = Book();
        Engine.Step(Host.Frame);
        Activities.Open(lying);
        Touch.Drag(lying.View().transform.GetChild(0).gameObject, new Vector2(1f, 0f)).Release();
        SpriteRenderer oldRightPage = lying.View().transform.GetChild(0).GetComponent<SpriteRenderer>();
        ExitActivity();
        Host.GoThroughDoor(RoomName.EntranceHall);
        ObjectWithActivity next = Book();
        Engine.Step(Host.Frame);
        Activities.Open(next);
        Touch.Drag(next.View().transform.GetChild(1).gameObject, new Vector2(-1f, 0f)).Release();
        // The old right page renderer, left behind by the room change, must still show sorting
        // order 3 after the next book's left page is dragged.
        Assert.Equal(3, oldRightPage.sortingOrder);
    }
}

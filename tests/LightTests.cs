/*
 * Exercises the light-related house objects through the test host: a square window that cycles
 * weather and room light, a window curtain, a roller blind on a circle window, shower and bed
 * curtains, lamps, a blinking hanging light, candles lit by a lighter, and a wood stove. Each test
 * starts a room with Host.StartIn and builds its objects with Host.Build and Host.Child. Private
 * fields are set by name through chained With calls, and one engine frame is stepped before the
 * objects are driven with Tap and Touch gestures. Several tests leave through one door and come
 * back, then rebuild the objects to check that values kept in the GameController are restored onto
 * the new instances.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static FuzzyHouseScenes;

public class LightTests
{
    /// <summary>
    /// Reads the intensity of the first Light found under the current room. Room-light assertions
    /// below compare this value to three decimals.
    /// </summary>
    private static float RoomLight() { return CurrentRoom.GetComponentInChildren<Light>().intensity; }

    /// <summary>
    /// Later code reaches these children by index, so their creation order is part of the contract:
    /// 0 RightSide, 1 LeftSide, 2 Glass (main part), 3 Frame (secondary part), 4 Weather, 5
    /// LeftCurtain.
    /// </summary>
    private static GameObject SquareWindow()
    {
        return Host.Build("Window", new Vector3(0f, 2f, 0f), go =>
        {
            Host.Child(go, "RightSide", typeof(BoxCollider2D));
            Host.Child(go, "LeftSide", typeof(BoxCollider2D));
            ClickedOnObjectPart main = Host.Child(go, "Glass", typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>();
            ClickedOnObjectPart secondary = Host.Child(go, "Frame", typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>();
            Host.Child(go, "Weather", typeof(MeshRenderer));
            GameObject curtain = Host.Child(go, "LeftCurtain", typeof(BoxCollider2D), typeof(AudioSource), typeof(DragToChangeCurtain));
            curtain.transform.localPosition = new Vector3(-1f, 0f, 0f);
            // The curtain pivots on its left side and scales between 1 and 0.1 over a 2-unit drag
            // range. _canChangeLightInRoom lets its position affect RoomLight.
            curtain.Get<DragToChangeCurtain>().With("_thisDraggingPivotPoint", DragToChangeCurtain.DraggingPivotPoint.LeftSide)
                .With("_topScale", 1f).With("_bottomScale", 0.1f).With("_dragingRange", 2f).With("_canChangeLightInRoom", true);
            // The four texture offsets line up with the four weather sounds in the order day,
            // night, cloudy, sunny. Night therefore maps to offset 0.25, which the test checks
            // after the first tap.
            go.Get<SquareWindow>()
                .With("_offsetsForTexture", new[] { 0f, 0.25f, 0.5f, 0.75f })
                .With("_startXOffset", 0.1f)
                .With("_weatherBackgroundSpeed", 0.1f)
                .With("_mainWindowPart", main)
                .With("_secondaryWindowPart", secondary)
                .With("_weatherSounds", new[] { "day", "night", "cloudy", "sunny" }.Select(n => Sound(n, 5f)).ToArray());
        }, typeof(AudioSource), typeof(SquareWindow));
    }

    [Fact]
    public void WindowCyclesTheWeatherAndACurtainDimsTheRoomAndIsRemembered()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        GameObject window = SquareWindow();
        Engine.Step(Host.Frame);
        // Child 4 is the Weather child; its x texture offset is recorded as the baseline for the
        // scrolling checks.
        Material weather = window.transform.GetChild(4).GetComponent<MeshRenderer>().material;
        float x = weather.mainTextureOffset.x;
        Host.Frames(10);
        // Ten frames must move the offset by 0.02, which is 0.002 per frame with
        // _weatherBackgroundSpeed at 0.1.
        Assert.Equal(x + 0.02f, weather.mainTextureOffset.x, 3);
        Host.Frames(400);
        // At 0.002 per frame, 400 more frames would add 0.8 and carry x far past 0.796. The range
        // check therefore needs the scroll to come back toward the 0.1 start offset rather than
        // grow without bound.
        Assert.InRange(weather.mainTextureOffset.x, 0.1f, 0.796f);

        // Tapping the Glass part moves the weather from the starting Day to Night.
        Tap(window.transform.GetChild(2));
        Assert.Equal(WeatherTypes.Night, game.GetWeatherTypeOfCurrentRoom());
        // Night is expected to set the room light to 0.4, select the second texture row (y 0.25)
        // and play the "night" clip.
        Assert.Equal(0.4f, RoomLight(), 3);
        Assert.Equal(0.25f, weather.mainTextureOffset.y);
        Assert.Equal("night", window.Get<AudioSource>().clip.name);
        Assert.True(window.Get<AudioSource>().isPlaying);
        // Night goes to Cloudy through Glass, Cloudy to Sunny through Frame (child 3) and Sunny
        // back to Day through Glass. This shows that either clickable part advances the cycle.
        foreach (WeatherTypes next in new[] { WeatherTypes.Cloudy, WeatherTypes.Sunny, WeatherTypes.Day })
        {
            Tap(window.transform.GetChild(next == WeatherTypes.Sunny ? 3 : 2));
            Assert.Equal(next, game.GetWeatherTypeOfCurrentRoom());
        }
        // After the full cycle the room light must be back at the shared RoomTopDayLight value.
        Assert.Equal(RoomTopDayLight, RoomLight(), 3);

        GameObject curtain = window.transform.GetChild(5).gameObject;
        // The drag starts on the curtain at world x -1 (window x 0 plus local -1) and ends at x 5,
        // well beyond the 2-unit range. The assertions pin the resulting end state.
        Touch.Drag(curtain, new Vector2(-1f, 2f)).MoveTo(new Vector2(5f, 2f)).Release();
        Assert.Equal(-1f, curtain.transform.localScale.x, 3);
        Assert.Equal(0.6f, RoomLight(), 3);
        // With the curtain fully drawn, the LeftSide collider (child 1) is disabled and the value
        // 1 is stored under LeftSide.
        Assert.False(window.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1f, game.GetCurtainValue(DragToChangeCurtain.DraggingPivotPoint.LeftSide));

        // Leaving and re-entering the room discards the window, so it is rebuilt and stepped once.
        // The curtain scale and the 0.6 light must then come from the GameController's stored
        // curtain value.
        Host.GoThroughDoor(RoomName.EntranceHall);
        Host.GoThroughDoor(RoomName.LivingRoom);
        window = SquareWindow();
        Engine.Step(Host.Frame);
        Assert.Equal(-1f, window.transform.GetChild(5).localScale.x, 3);
        Assert.Equal(0.6f, RoomLight(), 3);

        // A Fuzzy icon drag is held open while the curtain is dragged back. The curtain must stay
        // at -1, so it ignores drags made while a Fuzzy is being dragged; the icon is released
        // only after the check.
        Touch fuzzy = Touch.Drag(Icons[FuzzyName.Wooly].gameObject, Vector2.zero);
        Touch.Drag(window.transform.GetChild(5).gameObject, new Vector2(5f, 2f)).MoveTo(new Vector2(-1f, 2f)).Release();
        Assert.Equal(-1f, window.transform.GetChild(5).localScale.x, 3);
        fuzzy.Release();
    }

    [Fact]
    public void RollerBlindTogglesTheLightAndTheCircleWindowCyclesAtFullLight()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        // Children are 0 BlindOpen, 1 BlindClosed and 2 Weather. The root's own collider and
        // ClickedOnObjectPart make the window itself the tap target for weather.
        GameObject window = Host.Build("CircleWindow", new Vector3(0f, 2f, 0f), go =>
        {
            SpriteRenderer open = Host.Child(go, "BlindOpen", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PressedDownOnObject)).Get<SpriteRenderer>();
            SpriteRenderer closed = Host.Child(go, "BlindClosed", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PressedDownOnObject)).Get<SpriteRenderer>();
            Host.Child(go, "Weather", typeof(MeshRenderer));
            go.Get<CircleWindow>()
                .With("_rollerBlindOpen", open).With("_rollerBlindClosed", closed)
                .With("_offsetsForTexture", new[] { 0f, 0.25f, 0.5f, 0.75f })
                .With("_roomThisCircleWindowIsIn", RoomName.EntranceHall)
                .With("_rollerBlindSound", Sound("blind"))
                .With("_weatherSounds", Sounds("weather", 4));
        }, typeof(AudioSource), typeof(BoxCollider2D), typeof(ClickedOnObjectPart), typeof(CircleWindow));
        Engine.Step(Host.Frame);
        Transform open = window.transform.GetChild(0), closed = window.transform.GetChild(1);

        // Pressing the open blind closes it. The light drops to 0.2, the closed sprite becomes
        // visible and clickable, the root collider is disabled so weather cannot be tapped, and
        // false is stored for EntranceHall.
        Touch.Press(open.GetComponent<PressedDownOnObject>()).Release();
        Assert.Equal(0.2f, RoomLight(), 3);
        Assert.True(closed.GetComponent<SpriteRenderer>().enabled && closed.GetComponent<BoxCollider2D>().enabled);
        Assert.False(window.Get<BoxCollider2D>().enabled);
        Assert.False(game.GetRollerBlindValue(RoomName.EntranceHall));

        // Pressing the closed blind reopens it and stores true. The root becomes tappable again,
        // and the first tap gives Night at 0.4, the same light as the square window's Night.
        Touch.Press(closed.GetComponent<PressedDownOnObject>()).Release();
        Assert.True(game.GetRollerBlindValue(RoomName.EntranceHall));
        Tap(window);
        Assert.Equal(WeatherTypes.Night, game.GetWeatherTypeOfCurrentRoom());
        Assert.Equal(0.4f, RoomLight(), 3);
    }

    [Fact]
    public void ShowerAndBedCurtainsAreRememberedEachInItsOwnValue()
    {
        GameController game = Host.StartIn(RoomName.Bathroom);
        // Builds a standalone curtain with a bottom scale of 0 and a 2-unit drag range. The type
        // and side decide which GameController value it writes to.
        DragToChangeCurtain Curtain(DragToChangeCurtain.TypeOfCurtain type, DragToChangeCurtain.DraggingPivotPoint side)
        {
            return Host.Build(type + "Curtain", Vector3.zero, go => go.Get<DragToChangeCurtain>().With("_thisTypeOfCurtain", type)
                .With("_thisDraggingPivotPoint", side).With("_topScale", 1f).With("_bottomScale", 0f).With("_dragingRange", 2f),
                typeof(BoxCollider2D), typeof(AudioSource), typeof(DragToChangeCurtain)).Get<DragToChangeCurtain>();
        }
        DragToChangeCurtain shower = Curtain(DragToChangeCurtain.TypeOfCurtain.ShowerCurtain, DragToChangeCurtain.DraggingPivotPoint.RightSide);
        DragToChangeCurtain bed = Curtain(DragToChangeCurtain.TypeOfCurtain.BottomBed, DragToChangeCurtain.DraggingPivotPoint.RightSide);
        Engine.Step(Host.Frame);
        Assert.Equal(1f, shower.transform.localScale.x);

        // The expected stored values equal drag distance over the range: the shower moves 1 unit
        // (1 / 2 = 0.5) and the bed curtain moves 1.5 units (1.5 / 2 = 0.75).
        Touch.Drag(shower.gameObject, new Vector2(-2f, 0f)).MoveTo(new Vector2(-1f, 0f)).Release();
        Touch.Drag(bed.gameObject, Vector2.zero).MoveTo(new Vector2(-1.5f, 0f)).Release();

        Assert.Equal(0.5f, game.showerCurtainValue, 3);
        Assert.Equal(0.75f, game.GetBedCurtainValue(DragToChangeCurtain.TypeOfCurtain.BottomBed, DragToChangeCurtain.DraggingPivotPoint.RightSide), 3);
        // The TopBed and window-curtain values must stay 0, showing that each curtain type and
        // side keeps its own slot.
        Assert.Equal(0f, game.GetBedCurtainValue(DragToChangeCurtain.TypeOfCurtain.TopBed, DragToChangeCurtain.DraggingPivotPoint.RightSide));
        Assert.Equal(0f, game.GetCurtainValue(DragToChangeCurtain.DraggingPivotPoint.RightSide));
    }

    [Fact]
    public void LampsToggleAndAreRememberedAndTheHangingLightBlinks()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        // Local builder so the lamp can be rebuilt after changing rooms. The Light child is
        // toggled and the sprite switches between lampOn and lampOff.
        GameObject Lamp() => Host.Build("StandLamp", Vector3.zero, go =>
        {
            Host.Child(go, "Light", typeof(Light));
            go.Get<Lamp>().With("_nameOfThisLamp", LampName.StandLamp).With("_turnedOn", Art("lampOn")).With("_turnedOff", Art("lampOff"))
                .With("_turnLightOnOffSound", Sound("click"));
        }, typeof(SpriteRenderer), typeof(Lamp));
        GameObject lamp = Lamp();
        Engine.Step(Host.Frame);
        Assert.False(lamp.GetComponentInChildren<Light>().enabled);

        // One tap must turn the light on, show lampOn and play the click sound.
        Tap(lamp);
        Assert.True(lamp.GetComponentInChildren<Light>().enabled);
        Assert.Equal("lampOn", lamp.Get<SpriteRenderer>().sprite.name);
        Assert.Equal("click", lamp.Get<AudioSource>().played.Last().name);
        Host.GoThroughDoor(RoomName.EntranceHall);
        Host.GoThroughDoor(RoomName.LivingRoom);
        // The rebuilt lamp must start lit because GetLampTurnedOn(StandLamp) kept the state across
        // the room change.
        lamp = Lamp();
        Engine.Step(Host.Frame);
        Assert.True(lamp.GetComponentInChildren<Light>().enabled);
        Assert.True(game.GetLampTurnedOn(LampName.StandLamp));

        GameObject hanging = Host.Build("HangingLight", Vector3.zero, go => go.Get<LampHangLight>()
            .With("_lampHangLightOn", Art("hangOn")).With("_lampHangLightOff", Art("hangOff")), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(LampHangLight));
        Engine.Step(Host.Frame);
        // After one tap the hanging light is expected to alternate sprites. Collecting names over
        // 100 frames and requiring exactly two proves both hangOn and hangOff appeared.
        Tap(hanging);
        var shown = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 100; i++)
        {
            Engine.Step(Host.Frame);
            shown.Add(hanging.Get<SpriteRenderer>().sprite.name);
        }
        Assert.Equal(2, shown.Count);
        // A second tap stops the blinking; after 100 frames the sprite must settle on hangOff.
        Tap(hanging);
        Host.Frames(100);
        Assert.Equal("hangOff", hanging.Get<SpriteRenderer>().sprite.name);
    }

    /// <summary>
    /// The lighter sits at x 4 and sends the Lighter hover tag. Its flame sound is set directly on
    /// its AudioSource.
    /// </summary>
    private static GameObject Lighter()
    {
        return Host.Build("Lighter", new Vector3(4f, 0f, 0f), go =>
        {
            Host.Child(go, "Flame", typeof(SpriteRenderer));
            go.Get<SentHoverEffect>().With("_thisHoverEffectTag", HoverEffectTag.Lighter);
            go.Get<Lighter>().With("_fireIsOn", Art("lighterOn")).With("_fireIsOff", Art("lighterOff"));
            go.Get<AudioSource>().clip = Sound("flame");
        }, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(SentHoverEffect), typeof(Lighter));
    }

    /// <summary>
    /// The candles accept no drop effects and only the Lighter hover tag. Sprite index 0 is off and
    /// index 1 is on.
    /// </summary>
    private static GameObject Candles()
    {
        return Host.Build("Candles", new Vector3(0f, 0f, 0f), go =>
        {
            Host.Child(go, "Light", typeof(Light));
            Furniture.Receives(go, null, new[] { HoverEffectTag.Lighter });
            go.Get<Candles>().With("_candlesSprites", new[] { Art("candlesOff"), Art("candlesOn") });
        }, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ReceiveHoverEffect), typeof(Candles));
    }

    [Fact]
    public void ABurningLighterLightsTheCandlesAndATapBlowsThemOut()
    {
        Host.StartIn(RoomName.LivingRoom);
        GameObject lighter = Lighter();
        GameObject candles = Candles();
        Engine.Step(Host.Frame);

        // Dragging the lighter is expected to light its flame, and releasing it puts the flame
        // out.
        Touch touch = Touch.Drag(lighter, new Vector2(4f, 0f));
        Assert.True(lighter.Get<Lighter>().IsFireOn);
        // Hovering the burning lighter over the candles lights them, and they stay lit after the
        // lighter leaves and is released.
        touch.MoveTo(Vector2.zero).Enter(candles).Exit(candles).Release();
        Assert.False(lighter.Get<Lighter>().IsFireOn);

        Assert.Equal("candlesOn", candles.Get<SpriteRenderer>().sprite.name);
        Assert.True(candles.GetComponentInChildren<Light>().enabled);
        Tap(candles);
        Assert.Equal("candlesOff", candles.Get<SpriteRenderer>().sprite.name);
        Assert.False(candles.GetComponentInChildren<Light>().enabled);
    }

    /// <summary>
    /// Children 0 to 2 are the logs and child 3 is the Fire with its Light. The stove accepts
    /// Firewood drops and Lighter hovers, and the fire scale is 1, 2 or 3 by log count.
    /// </summary>
    private static GameObject Stove()
    {
        return Host.Build("Stove", new Vector3(-3f, -2f, 0f), go =>
        {
            SpriteRenderer[] logs = new SpriteRenderer[3];
            for (int i = 0; i < 3; i++) logs[i] = Host.Child(go, "Log" + i, typeof(SpriteRenderer)).Get<SpriteRenderer>();
            Host.Child(go, "Fire", typeof(SpriteRenderer), typeof(Light));
            Furniture.Receives(go, new[] { DropEffectTag.Firewood }, new[] { HoverEffectTag.Lighter });
            go.Get<Stove>().With("_firewoods", logs).With("_scaleForOneWood", 1f).With("_scaleForTwoWood", 2f).With("_scaleForThreeWood", 3f)
                .With("_placeFirewoodInStoveSound", Sound("log"));
            go.Get<AudioSource>().clip = Sound("fire", 10f);
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(ReceiveDropEffect), typeof(ReceiveHoverEffect), typeof(Stove));
    }

    private static GameObject Firewood()
    {
        // Firewood starts at (5, -2) and sends the Firewood drop tag. It is dragged through
        // DragableObject rather than MovableObject.
        return Host.Build("Firewood", new Vector3(5f, -2f, 0f), go => go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.Firewood),
            typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(SentDropEffect), typeof(DragableObject));
    }

    /// <summary>
    /// Drags the firewood from its own position and releases it onto the stove, so one call adds at
    /// most one log.
    /// </summary>
    private static void AddLog(GameObject firewood, GameObject stove) { Touch.Drag(firewood, firewood.transform.position).MoveTo(stove.transform.position).Release(stove); }

    [Fact]
    public void StoveTakesUpToThreeLogsBurnsByTheirNumberAndIsRemembered()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        GameObject stove = Stove(), firewood = Firewood(), lighter = Lighter();
        Engine.Step(Host.Frame);
        Transform fire = stove.transform.GetChild(3);

        AddLog(firewood, stove);
        // With one log, a burning lighter entering the stove lights the fire at scale 1 and light
        // range 20.
        Touch.Drag(lighter, new Vector2(4f, 0f)).MoveTo(new Vector2(-3f, -2f)).Enter(stove).Release();
        Assert.True(fire.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1f, fire.localScale.x);
        Assert.Equal(20f, fire.GetComponent<Light>().range);

        // Three more adds after the first still leave the count at 3, so the stove holds no more
        // than three logs. The scale follows to 3.
        AddLog(firewood, stove);
        AddLog(firewood, stove);
        AddLog(firewood, stove);
        Assert.Equal(3, game.numberOfFirewoodsInStove);
        Assert.Equal(3f, fire.localScale.x);
        Assert.True(stove.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled);
        Assert.False(stove.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled);

        // After a room change the rebuilt stove must come up burning from the stored state. With
        // three logs the light range is 50 instead of 20.
        Host.GoThroughDoor(RoomName.EntranceHall);
        Host.GoThroughDoor(RoomName.LivingRoom);
        stove = Stove();
        Engine.Step(Host.Frame);
        fire = stove.transform.GetChild(3);
        Assert.True(fire.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(50f, fire.GetComponent<Light>().range);

        // A tap puts the fire out, hides the log sprites, and resets both the stored fire flag and
        // the log count to 0.
        Tap(stove);
        Assert.False(fire.GetComponent<SpriteRenderer>().enabled);
        Assert.False(stove.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled);
        Assert.False(game.isFireInStoveOn);
        Assert.Equal(0, game.numberOfFirewoodsInStove);
    }

    [Fact]
    public void ALighterThatDoesNotBurnAndAStoveWithoutWoodLightNothing()
    {
        Host.StartIn(RoomName.LivingRoom);
        GameObject stove = Stove(), lighter = Lighter(), candles = Candles();
        Engine.Step(Host.Frame);

        // Only pressing the lighter, without dragging it, leaves its flame off, so entering the
        // candles does not light them.
        Touch.Press(lighter, new Vector2(4f, 0f)).Enter(candles).Release();
        // This lighter is dragged, unlike the one above, but the stove has no logs, so neither the
        // fire sprite nor its Light may turn on.
        Touch.Drag(lighter, new Vector2(4f, 0f)).MoveTo(new Vector2(-3f, -2f)).Enter(stove).Release();

        Assert.Equal("candlesOff", candles.Get<SpriteRenderer>().sprite.name);
        Assert.False(stove.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled);
        Assert.False(stove.GetComponentInChildren<Light>().enabled);
    }
}

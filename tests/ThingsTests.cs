/*
 * Tests the interactive objects in the rooms. Each test builds objects at run time with
 * Host.Build, Host.Child and private fields set by name. It then taps, drags or fires trigger
 * entries, and runs the engine for set times. Many asserts pick parts by child index, so the order
 * in which Host.Child calls are made decides which part each index reaches. Timed effects are
 * configured with lengths of about 2 seconds and checked after running a little past them, for
 * example 2.1 seconds. Sounds are checked through the clips an AudioSource reports as played.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static FuzzyHouseScenes;

public class ThingsTests
{
    /// <summary>
    /// Returns the sprite's name, or null through the null-conditional when the renderer has no
    /// sprite.
    /// </summary>
    private static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite?.name; }
    private static string Sprite(Transform t) { return Sprite(t.gameObject); }
    /// <summary>
    /// "Shown" means the SpriteRenderer is enabled, not that the GameObject is active.
    /// </summary>
    private static bool Shown(Transform t) { return t.GetComponent<SpriteRenderer>().enabled; }

    [Fact]
    public void KitchenKnobsDishwasherTapCupAndPitcher()
    {
        Host.StartIn(RoomName.Kitchen);
        GameObject oven = Host.Build("Oven", Vector3.zero, go =>
        {
            Oven oven = go.Get<Oven>();
            // Children are added in loop order. Indexes 0 to 2 are the oven heating and the left
            // and right hotplates, and 3 to 5 are the left, middle and right knobs.
            foreach (string part in new[] { "_ovenHeating", "_hotplateLeft", "_hotplateRight" })
                oven.With(part, Host.Child(go, part, typeof(SpriteRenderer)).Get<SpriteRenderer>());
            foreach (string knob in new[] { "_leftButton", "_middleButton", "_rightButton" })
                oven.With(knob, Host.Child(go, knob, typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>());
            oven.With("_turnOnHotPlateSound", Sound("plateOn")).With("_turnOffHotPlateSound", Sound("plateOff"))
                .With("_turnOnOvenSound", Sound("ovenOn")).With("_turnOffOvenSound", Sound("ovenOff"));
        }, typeof(AudioSource), typeof(Oven));
        GameObject dishwasher = Host.Build("Dishwasher", Vector3.zero, go =>
        {
            Host.Child(go, "Lights", typeof(SpriteRenderer), typeof(Animator));
            go.Get<Dishwash>().With("_turnOnButton", Host.Child(go, "Button", typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>())
                .With("_turnOffSprite", Art("lightsOff")).With("_turnOnWorkingLightsRunTime", 2f).With("_workingSound", Sound("washing"));
        }, typeof(AudioSource), typeof(Dishwash));
        GameObject tap = Kitchen.Tap(new Vector3(3f, 0f, 0f));
        MovableObject cup = Kitchen.Cup(new Vector3(3f, -1f, 0f));
        MovableObject juiceCup = Kitchen.Cup(new Vector3(-3f, -1f, 0f));
        Color juice = new Color(1f, 0.5f, 0f, 1f);
        GameObject pitcher = Host.Build("Pitcher", new Vector3(-2f, 0f, 0f), go =>
        {
            go.Get<Pitcher>()
                .With("_pourLiquidRenderer", Host.Child(go, "Pouring", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_newSpriteRenderer", Host.Child(go, "Jug", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_pourLiquidCollider", Host.Child(go, "PourCollider", typeof(BoxCollider2D)).Get<BoxCollider2D>())
                .With("_colorOfContent", juice);
        }, typeof(BoxCollider2D), typeof(RendererSorter), typeof(Pitcher), typeof(MovableObject));
        Engine.Step(Host.Frame);

        // The left knob toggles the left hotplate at index 1 and turns to 270 degrees, then back
        // to 0 on the second tap.
        Transform leftKnob = oven.transform.GetChild(3);
        Tap(leftKnob);
        Assert.True(Shown(oven.transform.GetChild(1)));
        Assert.Equal(270f, leftKnob.eulerAngles.z);
        Assert.Equal("plateOn", oven.Get<AudioSource>().played.Last().name);
        Tap(leftKnob);
        Assert.False(Shown(oven.transform.GetChild(1)));
        Assert.Equal(0f, leftKnob.eulerAngles.z);
        // The middle knob at index 4 turns on the oven heating at index 0 and plays the ovenOn
        // clip.
        Tap(oven.transform.GetChild(4));
        Assert.True(Shown(oven.transform.GetChild(0)));
        Assert.Equal("ovenOn", oven.Get<AudioSource>().played.Last().name);

        // The dishwasher's button is child 1 and its lights are child 0. The lights animate for
        // the configured 2 seconds, then stop and show the lightsOff sprite.
        Tap(dishwasher.transform.GetChild(1));
        Assert.True(dishwasher.GetComponentInChildren<Animator>().enabled);
        Engine.Run(2.1f);
        Assert.False(dishwasher.GetComponentInChildren<Animator>().enabled);
        Assert.Equal("lightsOff", Sprite(dishwasher.transform.GetChild(0)));

        Tap(tap);
        Transform water = tap.transform.GetChild(0);
        Assert.True(Shown(water) && water.GetComponent<BoxCollider2D>().enabled && tap.Get<AudioSource>().isPlaying);
        // With the tap running, its water child has an enabled collider. A cup entering it shows
        // the cup's first child. A second tap hides the water and stops the sound.
        Host.TriggerEnter(cup.gameObject, water);
        Assert.True(Shown(cup.transform.GetChild(0)));
        Tap(tap);
        Assert.False(Shown(water) || tap.Get<AudioSource>().isPlaying);

        // The pitcher's children are the pouring sprite (0), the jug (1) and the pour collider
        // (2). Dragging the pitcher enables the pour collider.
        Touch pour = Touch.Drag(pitcher, new Vector2(-2f, 0f)).MoveTo(new Vector2(-3f, 0f));
        Assert.True(pitcher.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled);
        // The juice cup's second child entering the pour collider tilts the jug to 45 degrees and
        // shows the pouring sprite. It also tints the cup's contents with the pitcher's juice
        // colour and plays the cup's sound. Releasing the pitcher undoes the tilt and the sound.
        Host.TriggerEnter(juiceCup.transform.GetChild(1).gameObject, pitcher.transform.GetChild(2));
        Assert.Equal(45f, pitcher.transform.GetChild(1).eulerAngles.z);
        Assert.True(Shown(pitcher.transform.GetChild(0)));
        Assert.Equal(juice, juiceCup.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        Assert.True(juiceCup.GetComponent<AudioSource>().isPlaying);
        pour.Release();
        Assert.Equal(0f, pitcher.transform.GetChild(1).eulerAngles.z);
        Assert.False(juiceCup.GetComponent<AudioSource>().isPlaying);

        // Tapping the filled cup hides its contents child again.
        Tap(juiceCup);
        Assert.False(Shown(juiceCup.transform.GetChild(0)));
    }

    /// <summary>
    /// Builds a coloured record named from the colour, such as RedRecord. It has an animated Label
    /// child and sends the VinylRecord drop tag, which the holder and turntable both receive.
    /// </summary>
    private static MovableObject Record(FuzzyColor colour)
    {
        return Furniture.Movable(colour + "Record", new Vector3(0f, -3f, 0f), go =>
        {
            Host.Child(go, "Label", typeof(Animator));
            go.Get<MovableObjectWithColor>().With("_thisFuzzyColor", colour);
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.VinylRecord);
        }, typeof(MovableObjectWithColor), typeof(SentDropEffect), typeof(VinylRecord));
    }

    [Fact]
    public void TurntablePlaysTheRecordsMusicAndTheFuzziesDance()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        GameObject holder = Host.Build("VinylHolder", new Vector3(-4f, 0f, 0f), go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.VinylRecord });
            go.Get<VinylHolder>().With("_redRecordOffsetPosition", new Vector3(0f, 1f, 0f)).With("_yellowRecordOffsetPosition", new Vector3(0f, -1f, 0f));
        }, typeof(BoxCollider2D), typeof(ReceiveDropEffect), typeof(VinylHolder));
        GameObject turntable = Host.Build("Turntable", new Vector3(2f, 0f, 0f), go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.VinylRecord });
            go.Get<VinylTurntable>()
                .With("_offsetPosition", new Vector3(0f, 0.5f, 0f))
                .With("_turntablePlayerOn", Host.Child(go, "On", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_turntablePlayerOff", Host.Child(go, "Off", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_clickedOnPlayerOn", Host.Child(go, "OnPart", typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>())
                .With("_clickedOnPlayerOff", Host.Child(go, "OffPart", typeof(BoxCollider2D), typeof(ClickedOnObjectPart)).Get<ClickedOnObjectPart>())
                .With("_vinylStartingSound", Sound("needle", 1f))
                .With("_redVinylMusic", Sound("redMusic", 3f)).With("_greenVinylMusic", Sound("greenMusic", 3f))
                .With("_blueVinylMusic", Sound("blueMusic", 3f)).With("_yellowVinylMusic", Sound("yellowMusic", 3f));
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(ReceiveDropEffect), typeof(VinylTurntable));
        MovableObject red = Record(FuzzyColor.Red), yellow = Record(FuzzyColor.Yellow);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Engine.Step(Host.Frame);
        AudioSource player = turntable.Get<AudioSource>();

        Touch.Drag(red).MoveTo(new Vector2(-4f, 0f)).Release(holder);
        // A red record dropped on the holder sits at the holder's (-4, 0) plus the red offset (0,
        // 1), which is (-4, 1), and is turned to 270 degrees.
        Assert.Equal(new Vector3(-4f, 1f, 0f).ToString(), red.transform.position.ToString());
        Assert.Equal(270f, red.transform.eulerAngles.z);

        Touch.Drag(red).MoveTo(new Vector2(2f, 0f)).Release(turntable);
        // After the drop on the turntable, the red record is expected back in its holder slot at
        // (-4, 1).
        Assert.Equal(new Vector3(-4f, 1f, 0f).ToString(), red.transform.position.ToString());
        Touch.Drag(yellow).MoveTo(new Vector2(1f, 1f)).Release(turntable);
        // Yellow lands at the turntable's (2, 0) plus the (0, 0.5) offset. The controller records
        // that a yellow record is on the turntable.
        Assert.Equal(new Vector3(2f, 0.5f, 0f).ToString(), yellow.transform.position.ToString());
        Assert.True(game.hasTurnTableAVinylOnIt);
        Assert.Equal(FuzzyColor.Yellow, game.colorOfVinylOnTurnTable);
        // With yellow already on the turntable, a red record dropped there goes back to its holder
        // slot.
        Touch.Drag(red).MoveTo(new Vector2(2f, 1f)).Release(turntable);
        Assert.Equal(new Vector3(-4f, 1f, 0f).ToString(), red.transform.position.ToString());

        // The turntable's children are On (0), Off (1), OnPart (2) and OffPart (3). A tap on child
        // 3, the part set as the off-state click part, plays the 1-second needle clip and sets the
        // record label's IsPlaying.
        Tap(turntable.transform.GetChild(3));
        Assert.Equal("needle", player.played.Last().name);
        Assert.True(yellow.GetComponentInChildren<Animator>().GetBool("IsPlaying"));
        // After the needle clip, the yellow music plays and the fuzzy in the room dances. Once the
        // 3-second music ends, playback, dancing and the label animation all stop.
        Engine.Run(1.1f);
        Assert.Equal("yellowMusic", player.clip.name);
        Assert.True(player.isPlaying);
        Assert.True(wooly.Animator().GetBool("Dance"));
        Engine.Run(3f);
        Assert.False(player.isPlaying);
        Assert.False(wooly.Animator().GetBool("Dance"));
        Assert.False(yellow.GetComponentInChildren<Animator>().GetBool("IsPlaying"));

        Tap(turntable.transform.GetChild(3));
        Engine.Run(1.1f);
        // After another start, a tap on child 2 stops the music and enables the Off renderer at
        // child 1.
        Tap(turntable.transform.GetChild(2));
        Assert.False(player.isPlaying);
        Assert.True(turntable.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled);

        // the records leave with their scene and no longer hear the game's collider switch
        BoxCollider2D redCollider = red.GetComponent<BoxCollider2D>();
        Host.GoThroughDoor(RoomName.EntranceHall);
        // red == null uses Unity's object equality, which reports the record as gone after the
        // room change. The collider reference taken before the change still reads enabled.
        Assert.True(red == null && redCollider.enabled);
        // Tapping the change button and running its image update leaves that collider as it was.
        Tap(TheChangeButton);
        TheChangeButton.UpdateButtonImageThenAnimating();
        Assert.True(redCollider.enabled);
    }

    [Fact]
    public void ToiletFlushesToothbrushesGoToTheirPlaceAndTheTowelHangs()
    {
        GameController game = Host.StartIn(RoomName.Bathroom);
        GameObject toilet = Host.Build("Toilet", Vector3.zero, go =>
        {
            Host.Child(go, "FlushWater", typeof(SpriteRenderer));
            GameObject button = Host.Child(go, "FlushButton", typeof(BoxCollider2D), typeof(ClickedOnObjectPart));
            go.Get<Toilet>().With("_clickedOnFlushButton", button.Get<ClickedOnObjectPart>()).With("_flushButtonTransform", button.transform)
                .With("_pushedFlushButtonPosition", new Vector3(0f, -0.1f, 0f)).With("_flushingTime", 2f).With("_flushingSound", Sound("flush"));
        }, typeof(AudioSource), typeof(Toilet));
        GameObject holder = Host.Build("ToothbrushHolder", new Vector3(3f, 1f, 0f), go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.Toothbrush });
            go.Get<ToothbrushHolder>().With("_greenToothbrushOffsetPosition", new Vector3(0.2f, 0.5f, 0f));
        }, typeof(BoxCollider2D), typeof(ReceiveDropEffect), typeof(ToothbrushHolder));
        MovableObject brush = Furniture.Movable("GreenToothbrush", new Vector3(3.2f, 1.5f, 0f), go =>
        {
            go.Get<MovableObjectWithColor>().With("_thisFuzzyColor", FuzzyColor.Green);
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.Toothbrush);
        }, typeof(MovableObjectWithColor), typeof(SentDropEffect), typeof(Toothbrush));
        GameObject rack = Host.Build("TowelRack", new Vector3(-3f, 1f, 0f), go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.Towel });
            go.Get<AudioSource>().clip = Sound("hang");
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(ReceiveDropEffect), typeof(TowelRack));
        MovableObject towel = Furniture.Movable("Towel", new Vector3(-3f, 1f, 0f), go =>
        {
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.Towel);
            go.Get<Towel>().With("_towelHanging", Art("hanging")).With("_towelIsNew", Art("new")).With("_towelInUse", Art("inUse"));
        }, typeof(SentDropEffect), typeof(Towel));
        Engine.Step(Host.Frame);

        // The toilet's children are the flush water (0) and the flush button (1). A tap shows the
        // water, lowers the button to local y -0.1 and plays the flush clip. After the 2-second
        // flushing time, both are expected back.
        Tap(toilet.transform.GetChild(1));
        Assert.True(Shown(toilet.transform.GetChild(0)));
        Assert.Equal(-0.1f, toilet.transform.GetChild(1).localPosition.y);
        Assert.Equal("flush", toilet.Get<AudioSource>().played.Last().name);
        Engine.Run(2.1f);
        Assert.False(Shown(toilet.transform.GetChild(0)));
        Assert.Equal(0f, toilet.transform.GetChild(1).localPosition.y);

        // The brush is expected to start on StaticWallObjects. Once it is dropped on open floor it
        // is off the holder and on MovedObject.
        Assert.Equal("StaticWallObjects", brush.GetComponent<SpriteRenderer>().sortingLayerName);
        Touch.Drag(brush).MoveTo(new Vector2(0f, 0f)).Release();
        Assert.False(game.GetToothbrushOnHolder(FuzzyColor.Green));
        Assert.Equal("MovedObject", brush.GetComponent<SpriteRenderer>().sortingLayerName);
        Touch.Drag(brush).MoveTo(new Vector2(3f, 1f)).Release(holder);
        Assert.True(game.GetToothbrushOnHolder(FuzzyColor.Green));
        // A brush dropped back on the holder lands at the holder's (3, 1) plus the green offset
        // (0.2, 0.5), which is (3.2, 1.5), and returns to StaticWallObjects.
        Assert.Equal(new Vector3(3.2f, 1.5f, 0f).ToString(), brush.transform.position.ToString());
        Assert.Equal("StaticWallObjects", brush.GetComponent<SpriteRenderer>().sortingLayerName);

        Assert.Equal("hanging", Sprite(towel.gameObject));
        Touch move = Touch.Drag(towel).MoveTo(new Vector2(0f, 0f));
        // A towel shows the hanging sprite on its rack and the new sprite while held. It shows
        // hanging again when released on the rack, which plays its hang clip.
        Assert.Equal("new", Sprite(towel.gameObject));
        move.Release(rack);
        Assert.Equal("hanging", Sprite(towel.gameObject));
        Assert.Equal("hang", rack.Get<AudioSource>().played.Last().name);
    }

    [Fact]
    public void TeddyBearGoesIntoTheToyMusicBoxAndRockingHorsePlayForTheirTime()
    {
        Host.StartIn(RoomName.LivingRoom);
        GameObject toy = Host.Build("BedroomToy", new Vector3(3f, -2f, 0f), go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.TeddyBear });
            go.Get<BedroomToy>().With("_teddyBaerRenderer", Host.Child(go, "TeddyInside", typeof(SpriteRenderer)).Get<SpriteRenderer>())
                .With("_bedroomToyColliderSizeWithTeaddyBear", new Vector2(2f, 3f)).With("_teddyBearColliderSizeInBedroomToy", new Vector2(0.5f, 0.5f));
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(ReceiveDropEffect), typeof(BedroomToy));
        MovableObject bear = Furniture.Movable("TeddyBear", new Vector3(-2f, -3f, 0f), go =>
        {
            Host.Child(go, "Trigger", typeof(BoxCollider2D), typeof(ColliderSwitch));
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.TeddyBear);
        }, typeof(SentDropEffect), typeof(TeddyBear));
        GameObject musicBox = Host.Build("MusicBox", Vector3.zero, go => go.Get<MusicBox>().With("_playingMusicTime", 2f), typeof(Animator), typeof(MusicBox));
        GameObject horse = Host.Build("RockingHorse", Vector3.zero, go =>
        {
            go.Get<RockingHorse>().With("_rockingAnimationTime", 2f);
            go.Get<AudioSource>().clip = Sound("rocking", 10f);
        }, typeof(AudioSource), typeof(RockingHorse));
        Engine.Step(Host.Frame);

        // A bear dropped into the toy becomes the toy's child and is hidden. The TeddyInside
        // sprite shows instead, and the toy's collider grows to the configured height of 3.
        Touch.Drag(bear).MoveTo(new Vector2(3f, -2f)).Release(toy);
        Assert.Same(toy.transform, bear.transform.parent);
        Assert.False(bear.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Shown(toy.transform.GetChild(0)));
        Assert.Equal(3f, toy.Get<BoxCollider2D>().size.y);
        // Dragging the bear out puts it back under the living room's contents, shows it again and
        // returns the toy's collider height to 1.
        Touch.Drag(bear).MoveTo(new Vector2(0f, -2f)).Release();
        Assert.Same(RoomContents[(int)RoomName.LivingRoom].transform, bear.transform.parent);
        Assert.True(bear.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1f, toy.Get<BoxCollider2D>().size.y);

        // A click whose event data reports dragging is ignored, so the music box does not start.
        ExecuteEvents.Execute(musicBox, new PointerEventData { dragging = true }, ExecuteEvents.pointerClickHandler);
        Assert.False(musicBox.Get<Animator>().GetBool("IsPlaying"));
        Tap(musicBox);
        Tap(horse);
        // The rocking sound is started here by a direct call, alongside the tap.
        horse.Get<RockingHorse>().PlayRockingHorseSound();
        Assert.True(musicBox.Get<Animator>().GetBool("IsPlaying"));
        Assert.True(horse.Get<Animator>().enabled && horse.Get<AudioSource>().isPlaying);
        // The music box and the horse are both configured for 2 seconds, so both have stopped at
        // 2.1 seconds.
        Engine.Run(2.1f);
        Assert.False(musicBox.Get<Animator>().GetBool("IsPlaying"));
        Assert.False(horse.Get<Animator>().enabled || horse.Get<AudioSource>().isPlaying);
    }

    [Fact]
    public void SmallToysChangeAnimateSoundSnowSwimAndTakeLetters()
    {
        Host.StartIn(RoomName.EntranceHall);
        GameObject picture = Host.Build("Flowers", Vector3.zero, go => go.Get<ChangeSpriteOnClick>().With("_sprites", Arts("flowers", 3)),
            typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ChangeSpriteOnClick));
        GameObject radio = Host.Build("Radio", Vector3.zero, go =>
        {
            Host.Child(go, "Notes", typeof(SpriteRenderer), typeof(Animator));
            go.Get<AudioSource>().clip = Sound("radio", 10f);
        }, typeof(BoxCollider2D), typeof(AudioSource), typeof(ObjectWithAnimation));
        GameObject bell = Host.Build("Bell", Vector3.zero, go => go.Get<PlaySoundOnClick>().With("_soundToPlayOnClick", Sound("ring", 1f)), typeof(PlaySoundOnClick));
        GameObject globe = Host.Build("SnowGlobe", Vector3.zero, go =>
        {
            Host.Child(go, "Snow", typeof(SpriteRenderer));
            go.Get<SnowGloble>().With("_snowAnimationTime", 2f).With("_minimumDragDelta", 0.5f);
        }, typeof(SnowGloble));
        GameObject fish = Host.Build("Fish", Vector3.zero, go => go.Get<Fish>().With("_swimmingSpeed", 1f).With("_boundsCoordinate", 0.5f)
            .With("_normalFish", Art("fish")).With("_turningHalfFish", Art("halfTurned")).With("_turningFish", Art("turned")), typeof(SpriteRenderer), typeof(Fish));
        GameObject slot = Host.Build("MailSlot", Vector3.zero, go =>
        {
            Furniture.Receives(go, new[] { DropEffectTag.Letter }, new[] { HoverEffectTag.Letter });
            go.Get<MailSlot>().With("_openMailSlot", Art("slotOpen")).With("_closedMailSlot", Art("slotClosed"))
                .With("_openMailSlotSound", Sound("open")).With("_closeMailSlotSound", Sound("close"));
        }, typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider2D), typeof(ReceiveDropEffect), typeof(MailSlot));
        MovableObject letter = Furniture.Movable("Letter", new Vector3(2f, 0f, 0f), go =>
        {
            go.Get<SentHoverEffect>().With("_thisHoverEffectTag", HoverEffectTag.Letter);
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.Letter);
        }, typeof(SentHoverEffect), typeof(SentDropEffect), typeof(Letter));
        Engine.Step(Host.Frame);

        int told = -1;
        // The event passes the new sprite index. Starting from index 0, one tap gives index 1 and
        // the sprite flowers1.
        picture.Get<ChangeSpriteOnClick>().changedSpriteEvent += index => told = index;
        Tap(picture);
        Assert.Equal("flowers1", Sprite(picture));
        Assert.Equal(1, told);
        // The dragging click is ignored. The two taps that follow step the index from 1 to 2, then
        // wrap past the third sprite to 0, which is flowers0.
        ExecuteEvents.Execute(picture, new PointerEventData { dragging = true }, ExecuteEvents.pointerClickHandler);
        Tap(picture);
        Tap(picture);
        Assert.Equal("flowers0", Sprite(picture));

        Assert.False(Shown(radio.transform.GetChild(0)));
        // The radio toggles its notes child and its sound together.
        Tap(radio);
        Assert.True(Shown(radio.transform.GetChild(0)) && radio.Get<AudioSource>().isPlaying);
        Tap(radio);
        Assert.False(Shown(radio.transform.GetChild(0)) || radio.Get<AudioSource>().isPlaying);

        Tap(bell);
        Engine.Run(0.5f);
        // The second tap comes 0.5 seconds into the 1-second ring. Only one played clip is
        // expected, so a tap while the bell rings does not play it again.
        Tap(bell);
        Assert.Single(bell.Get<AudioSource>().played);

        // A 0.2 drag stays under the 0.5 minimum drag delta and shows no snow. Moving on to 1 and
        // releasing shows the snow, which hides again after its 2-second animation.
        Touch shake = Touch.Drag(globe, Vector2.zero).MoveTo(new Vector2(0.2f, 0f));
        Assert.False(Shown(globe.transform.GetChild(0)));
        shake.MoveTo(new Vector2(1f, 0f)).Release();
        Assert.True(Shown(globe.transform.GetChild(0)));
        Engine.Run(2.1f);
        Assert.False(Shown(globe.transform.GetChild(0)));

        // The loop steps up to 100 frames, stopping early once the fish shows its half-turned
        // sprite. That sprite is expected once the fish reaches the 0.5 bound.
        for (int i = 0; i < 100 && Sprite(fish) != "halfTurned"; i++) Engine.Step(Host.Frame);
        Assert.Equal("halfTurned", Sprite(fish));
        Assert.True(fish.transform.localPosition.x >= 0.5f);
        Engine.Run(0.5f);
        // After the turn, the fish is mirrored to x scale -1, shows the normal sprite again and
        // swims toward smaller x.
        Assert.Equal(-1f, fish.transform.localScale.x);
        Assert.Equal("fish", Sprite(fish));
        float x = fish.transform.position.x;
        Engine.Run(0.2f);
        Assert.True(fish.transform.position.x < x);

        // The letter's hover opens the slot. Releasing the letter on the slot closes it and plays
        // the close clip.
        Touch post = Touch.Drag(letter).MoveTo(Vector2.zero).Enter(slot);
        Assert.Equal("slotOpen", Sprite(slot));
        post.Release(slot);
        Assert.Equal("slotClosed", Sprite(slot));
        Assert.Equal("close", slot.Get<AudioSource>().played.Last().name);
    }
}

/*
 * Tests fuzzies being seated, laid down, washed and bathed on furniture. Each test builds the
 * furniture at run time through Host.Build or the Furniture helpers, setting private fields by
 * name with With. It then drags fuzzies with Touch or Furniture.DropFuzzyOn and checks the result
 * three ways: animator flags, placed positions and sorting layers, and the GameController's
 * records of which chair, bed or bath holds a fuzzy. Hovering sets a pose flag before the release,
 * and releasing places the fuzzy. Dragging the fuzzy away clears the controller's record, and
 * taken furniture refuses a second fuzzy.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static FuzzyHouseScenes;

public class SeatTests
{
    /// <summary>
    /// Reads the sorting layer of the first child of the fuzzy's first child, which the tests use
    /// to check the layer the fuzzy was placed in.
    /// </summary>
    private static string Layer(Fuzzy fuzzy) { return fuzzy.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName; }

    [Fact]
    public void ChairSeatsADroppedFuzzyAndDraggingItAwayFreesTheChair()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Chair chair = Furniture.Chair(ChairType.LivingRoomLeft, new Vector3(2f, -2f, 0f), FuzzyDirection.Right);
        Engine.Step(Host.Frame);

        // The pose flags are expected while the fuzzy only hovers the chair, before release. A
        // chair facing Right also sets ToTheSide.
        Touch drag = Touch.Drag(wooly).MoveTo(new Vector2(2f, -2f)).Enter(chair.gameObject);
        Assert.True(wooly.Animator().GetBool("Sitting"));
        Assert.True(wooly.Animator().GetBool("ToTheSide"));
        drag.Release(chair);

        // The seated fuzzy sits 0.5 above the chair's (2, -2), at (2, -1.5).
        Assert.Equal(new Vector3(2f, -1.5f, 0f).ToString(), wooly.transform.position.ToString());
        Assert.Equal("PlacedForegroundFuzzy", Layer(wooly));
        // Placing a fuzzy plays the placeFuzzy clip on the controller's own AudioSource.
        Assert.Equal("placeFuzzy", game.GetComponent<AudioSource>().clip.name);
        Assert.True(game.GetChairHaveFuzzy(ChairType.LivingRoomLeft));
        // A chair facing Right leaves the seated fuzzy mirrored.
        Assert.True(wooly.IsFuzzyMirrored());

        // Releasing on open floor, away from any furniture, frees the chair in the controller and
        // ends the Sitting pose.
        Touch.Drag(wooly).MoveTo(new Vector2(-2f, 0f)).Release();
        Assert.False(game.GetChairHaveFuzzy(ChairType.LivingRoomLeft));
        Assert.False(wooly.Animator().GetBool("Sitting"));
    }

    [Fact]
    public void KitchenTableSeatsFuzziesFromTheLeftAndTheToiletSeatPlaysTheirSound()
    {
        GameController game = Host.StartIn(RoomName.Kitchen);
        Chair left = Furniture.Chair(ChairType.KitchenLeft, new Vector3(-2f, -2f, 0f), FuzzyDirection.Right);
        Chair right = Furniture.Chair(ChairType.KitchenRight, new Vector3(2f, -2f, 0f), FuzzyDirection.Left);
        // The table receives fuzzy drops and is given its chairs in the order left, then right.
        GameObject table = Host.Build("KitchenTable", new Vector3(0f, -2f, 0f), go =>
        {
            Furniture.Receives(go, Furniture.FuzzyDrops);
            go.Get<KitchenTable>().With("_chairsAroundTheKitchenTable", new[] { left, right });
        }, typeof(BoxCollider2D), typeof(ReceiveDropEffect), typeof(KitchenTable));
        Chair toilet = Furniture.Chair(ChairType.Toilet, new Vector3(5f, -2f, 0f), FuzzyDirection.Front, playsSound: true);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        Fuzzy siena = Fuzzies[FuzzyName.Siena];
        Engine.Step(Host.Frame);

        // Both fuzzies are dropped on the table itself, not on a chair. The first goes to the left
        // chair at (-2, -1.5) and the second to the right chair at (2, -1.5), so the table fills
        // its chairs in array order.
        Furniture.DropFuzzyOn(wooly, table);
        Furniture.DropFuzzyOn(hopsy, table);

        Assert.Equal(new Vector3(-2f, -1.5f, 0f).ToString(), wooly.transform.position.ToString());
        Assert.Equal(new Vector3(2f, -1.5f, 0f).ToString(), hopsy.transform.position.ToString());
        Assert.True(game.GetChairHaveFuzzy(ChairType.KitchenLeft) && game.GetChairHaveFuzzy(ChairType.KitchenRight));

        Furniture.DropFuzzyOn(siena, toilet.gameObject);
        // The last clip played by Siena's child AudioSource must match SienaAnimation1 followed by
        // 1 or 2, so either clip passes.
        AudioClip toiletSound = siena.GetComponentInChildren<AudioSource>().played.Last();
        Assert.Matches("SienaAnimation1[12]", toiletSound.name);
    }

    /// <summary>
    /// Builds a bed at (-3, -2) with its quilt as the only child at local y -0.5. The quilt is set
    /// up as a TopBedQuilt that scales between 1 and 0.2 over a 2-unit drag. The bed lays fuzzies
    /// 0.3 above itself and moves the quilt to local y 0.2 while it holds a fuzzy. The later
    /// asserts depend on these numbers.
    /// </summary>
    private static Bed BuildBed(BedType type, FuzzyDirection direction)
    {
        return Host.Build(type.ToString(), new Vector3(-3f, -2f, 0f), go =>
        {
            GameObject quilt = Host.Child(go, "Quilt", typeof(BoxCollider2D), typeof(AudioSource), typeof(DragToChangeCurtain));
            quilt.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            quilt.Get<DragToChangeCurtain>()
                .With("_thisTypeOfCurtain", DragToChangeCurtain.TypeOfCurtain.TopBedQuilt)
                .With("_isQuilt", true)
                .With("_topScale", 1f)
                .With("_bottomScale", 0.2f)
                .With("_dragingRange", 2f);
            Furniture.Receives(go, Furniture.FuzzyDrops, Furniture.FuzzyHovers);
            go.Get<Bed>()
                .With("_thisBedType", type)
                .With("_directionForThisBed", direction)
                .With("_offsetPositionForPlacingFuzzy", new Vector3(0f, 0.3f, 0f))
                .With("_placeFuzzyInThisLayer", SortingLayers.PlacedBackgroundFuzzy)
                .With("_transformOfQuilt", quilt.transform)
                .With("_containFuzzyPosition", new Vector3(0f, 0.2f, 0f));
        }, typeof(BoxCollider2D), typeof(Bed)).Get<Bed>();
    }

    [Fact]
    public void BedLaysAFuzzyDownTheQuiltAndTapsPutItToSleep()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        Bed bed = BuildBed(BedType.TopBed, FuzzyDirection.Left);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Engine.Step(Host.Frame);
        Transform quilt = bed.transform.GetChild(0);

        Touch drag = Touch.Drag(wooly).MoveTo(new Vector2(-3f, -2f)).Enter(bed.gameObject);
        // Hovering the bed sets Laying before the release.
        Assert.True(wooly.Animator().GetBool("Laying"));
        drag.Release(bed);

        // The fuzzy lies at the bed's y of -2 plus the 0.3 offset, which is -1.7. A bed facing
        // Left flips the fuzzy's first child to x scale -1.
        Assert.Equal(new Vector3(-3f, -1.7f, 0f).ToString(), wooly.transform.position.ToString());
        Assert.Equal(-1f, wooly.transform.GetChild(0).localScale.x);
        Assert.Equal("PlacedBackgroundFuzzy", Layer(wooly));
        // While the bed holds a fuzzy, the quilt sits at the containing height of 0.2.
        Assert.Equal(0.2f, quilt.localPosition.y, 3);
        Assert.True(game.GetBedTypeContainsFuzzy(BedType.TopBed));
        Assert.Same(wooly, game.GetFuzzyInBed(BedType.TopBed));

        // Taps on a fuzzy lying in a bed switch Sleeping on, then off again.
        Tap(wooly);
        Assert.True(wooly.Animator().GetBool("Sleeping"));
        Tap(wooly);
        Assert.False(wooly.Animator().GetBool("Sleeping"));

        // Dragging the quilt 3 units to the right, more than its 2-unit range, gives a quilt value
        // of 1 and puts the fuzzy to sleep. Dragging it back wakes the fuzzy.
        Touch.Drag(quilt.gameObject, new Vector2(-3f, -2f)).MoveTo(new Vector2(0f, -2f)).Release();
        Assert.True(wooly.Animator().GetBool("Sleeping"));
        Assert.Equal(1f, game.GetQuiltValue(DragToChangeCurtain.TypeOfCurtain.TopBedQuilt));
        Touch.Drag(quilt.gameObject, new Vector2(0f, -2f)).MoveTo(new Vector2(-3f, -2f)).Release();
        Assert.False(wooly.Animator().GetBool("Sleeping"));

        Touch.Drag(wooly).MoveTo(new Vector2(2f, 0f)).Release();
        Assert.False(game.GetBedTypeContainsFuzzy(BedType.TopBed));
        Assert.Null(game.GetFuzzyInBed(BedType.TopBed));
        // Once the fuzzy is taken out, the quilt returns to its empty height of -0.5.
        Assert.Equal(-0.5f, quilt.localPosition.y, 3);
    }

    [Fact]
    public void BedStillHoldsItsFuzzyWhenTheRoomIsEnteredAgain()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Bed before = BuildBed(BedType.BottomBed, FuzzyDirection.Right);
        Engine.Step(Host.Frame);
        Furniture.DropFuzzyOn(wooly, before.gameObject);
        // Leaving the room and coming back is expected to keep the controller's record of the
        // fuzzy in the bottom bed.
        Host.GoThroughDoor(RoomName.EntranceHall);
        Host.GoThroughDoor(RoomName.LivingRoom);

        // A new bed of the same type is built after the return. Its quilt starts at the containing
        // height of 0.2 because of that record, and the fuzzy is shown again.
        Bed bed = BuildBed(BedType.BottomBed, FuzzyDirection.Right);
        Engine.Step(Host.Frame);

        Assert.True(wooly.IsShown());
        Assert.Equal(0.2f, bed.transform.GetChild(0).localPosition.y, 3);
        Touch.Drag(wooly).MoveTo(new Vector2(2f, 0f)).Release();
        Assert.False(game.GetBedTypeContainsFuzzy(BedType.BottomBed));
    }

    [Fact]
    public void TakenSeatsAndBedsAreNotGivenToASecondFuzzy()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        Chair chair = Furniture.Chair(ChairType.SofaLeft, new Vector3(2f, -2f, 0f), FuzzyDirection.Front);
        Bed bed = BuildBed(BedType.LeftBed, FuzzyDirection.Right);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        Fuzzy siena = Fuzzies[FuzzyName.Siena];
        Fuzzy chip = Fuzzies[FuzzyName.Chip];
        Engine.Step(Host.Frame);
        Furniture.DropFuzzyOn(wooly, chair.gameObject);
        Furniture.DropFuzzyOn(hopsy, bed.gameObject);

        // Siena hovers a chair Wooly already holds, and no Sitting pose is expected. The bed taken
        // by Hopsy likewise refuses Chip below.
        Touch toChair = Touch.Drag(siena).MoveTo(new Vector2(2f, -2f)).Enter(chair.gameObject);
        Assert.False(siena.Animator().GetBool("Sitting"));
        toChair.Release(chair);
        Touch toBed = Touch.Drag(chip).MoveTo(new Vector2(-3f, -2f)).Enter(bed.gameObject);
        Assert.False(chip.Animator().GetBool("Laying"));
        toBed.Release(bed);

        Assert.False(siena.IsCurrentlyPlacedOnObject);
        Assert.False(chip.IsCurrentlyPlacedOnObject);
        Assert.Same(hopsy, game.GetFuzzyInBed(BedType.LeftBed));
        // Wooly stays in the seat with the same position after the refused drop.
        Assert.Equal(new Vector3(2f, -1.5f, 0f).ToString(), wooly.transform.position.ToString());
    }

    [Fact]
    public void OldBedQuiltsMoveToTheirHeights()
    {
        Host.StartIn(RoomName.LivingRoom);
        GameObject oldBed = Host.Build("OldBed", Vector3.zero, go =>
        {
            GameObject main = Host.Child(go, "MainQuilt");
            GameObject second = Host.Child(go, "SecondQuilt");
            go.Get<OldBed>()
                .With("_mainQuiltTransform", main.transform).With("_mainQuiltYCoordinateContainFuzzy", 0.4f).With("_mainQuiltYCoordinateWithoutFuzzy", -0.4f)
                .With("_secondQuiltTransform", second.transform).With("_secondQuiltYCoordinateContainFuzzy", 0.6f).With("_secondQuiltYCoordinateWithoutFuzzy", -0.6f);
        }, typeof(OldBed));
        OldBed bed = oldBed.Get<OldBed>();

        // Passing true moves a quilt to its containing height and false to its empty height. The
        // main quilt is the first child and should end at 0.4, and the second quilt should end at
        // -0.6.
        bed.ChangePositionOfQuilt(OldBed.QuiltType.Main, true);
        bed.ChangePositionOfQuilt(OldBed.QuiltType.Second, false);

        Assert.Equal(0.4f, oldBed.transform.GetChild(0).localPosition.y);
        Assert.Equal(-0.6f, oldBed.transform.GetChild(1).localPosition.y);
    }

    [Fact]
    public void WashbasinTakesOneFuzzyAtATime()
    {
        Host.StartIn(RoomName.Bathroom);
        GameObject basin = Host.Build("Washbasin", new Vector3(3f, -1f, 0f), go =>
        {
            Furniture.Receives(go, Furniture.FuzzyDrops, Furniture.FuzzyHovers);
            go.Get<Washbasin>().With("_offsetPosition", new Vector3(0f, -1f, 0f));
        }, typeof(BoxCollider2D), typeof(Washbasin));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        Engine.Step(Host.Frame);

        // The washing fuzzy stands at the basin's (3, -1) plus the (0, -1) offset, which is (3,
        // -2). A second fuzzy hovering the taken basin gets no WashingHands pose and is not placed
        // when released.
        Furniture.DropFuzzyOn(wooly, basin);
        Touch second = Touch.Drag(hopsy).MoveTo(new Vector2(3f, -1f)).Enter(basin);

        Assert.True(wooly.Animator().GetBool("WashingHands"));
        Assert.Equal(new Vector3(3f, -2f, 0f).ToString(), wooly.transform.position.ToString());
        Assert.False(hopsy.Animator().GetBool("WashingHands"));
        second.Release(basin);
        Assert.False(hopsy.IsCurrentlyPlacedOnObject);
    }

    [Fact]
    public void BathTakesAFallingFuzzyTheSoapBubblesAndAFloatingToy()
    {
        GameController game = Host.StartIn(RoomName.Bathroom);
        // The bathtub's first child holds the soap bubbles. The tub receives bath-toy drops and
        // places a bathing fuzzy 0.5 above itself.
        GameObject bath = Host.Build("Bathtub", new Vector3(-3f, -2f, 0f), go =>
        {
            Host.Child(go, "SoapBubbles", typeof(TriggerSoapBubbles));
            go.Get<ReceiveDropEffect>().With("_receivedDropEffects", new[] { DropEffectTag.BathTubToy });
            go.Get<Shower>().With("_offsetPositionForPlacingFuzzy", new Vector3(0f, 0.5f, 0f));
        }, typeof(BoxCollider2D), typeof(Shower));
        SetLayerOnCollision bathTrigger = Furniture.Surface("BathTrigger", SortingLayers.PlacedBackgroundFuzzy, FuzzyCollisionType.Bath);
        MovableObject duck = Furniture.Movable("Duck", new Vector3(0f, -3f, 0f), go =>
        {
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.BathTubToy);
            go.Get<BathroomToy>().With("amplitude", 0.1f).With("speed", 3f);
        }, typeof(SentDropEffect), typeof(BathroomToy));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(-3f, 0f));
        Engine.Step(Host.Frame);

        // Entering the bath trigger directly, without a drop, puts the fuzzy in the tub at the
        // tub's y of -2 plus 0.5, which is -1.5. The controller then records the tub as occupied.
        Host.TriggerEnter(wooly.gameObject, bathTrigger);
        Assert.True(wooly.Animator().GetBool("InBath"));
        Assert.Equal(new Vector3(-3f, -1.5f, 0f).ToString(), wooly.transform.position.ToString());
        Assert.True(game.GetBathRoomCondition(Shower.ShowerConditions.HasFuzzyInBathTub));
        BoxCollider2D[] colliders = wooly.GetComponents<BoxCollider2D>();
        // Of the fuzzy's three box colliders, only the first stays enabled while it bathes.
        Assert.True(colliders[0].enabled && !colliders[1].enabled && !colliders[2].enabled);

        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(-3f, 0f));
        // The tub takes only one fuzzy, so Hopsy entering the same trigger gets no InBath pose.
        Host.TriggerEnter(hopsy.gameObject, bathTrigger);
        Assert.False(hopsy.Animator().GetBool("InBath"));

        Touch.Drag(wooly).MoveTo(new Vector2(2f, 0f)).Release();
        Assert.False(game.GetBathRoomCondition(Shower.ShowerConditions.HasFuzzyInBathTub));

        bath.transform.GetChild(0).GetComponent<TriggerSoapBubbles>().ShowSoapBubbles();
        Assert.True(game.GetBathRoomCondition(Shower.ShowerConditions.SoapBubblesInWater));

        // A duck dropped on the bath bobs, so its y changes over 5 frames. While it is dragged it
        // stays at the drag's y of 1.
        Touch.Drag(duck).MoveTo(new Vector2(-3f, -2f)).Release(bath);
        float y = duck.transform.position.y;
        Host.Frames(5);
        Assert.NotEqual(y, duck.transform.position.y);
        Touch drag = Touch.Drag(duck).MoveTo(new Vector2(0f, 1f));
        Host.Frames(5);
        Assert.Equal(1f, duck.transform.position.y);
        drag.Release();
    }
}

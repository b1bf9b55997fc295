/*
 * Covers movable objects and the things that receive them: Fuzzies taking and holding dropped
 * objects, held objects flipping with the Fuzzy's facing, cups and drinking, busy Fuzzies refusing
 * objects, dragging, falling and landing on surfaces, the basket, child renderer sorting, a
 * cupboard with doors and a shelf, snapping drop targets, the dreamcatcher, and firewood returning
 * home. Objects come from the Furniture and Kitchen helpers or Host.Build, with private fields set
 * by name through With. After one engine frame, Touch drags released onto a target play out each
 * gesture. The assertions then read parenting, sorting layers and orders, sprites, colliders and
 * animator flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static FuzzyHouseScenes;

public class ObjectTests
{
    /// <summary>
    /// Yarn tells the receiving Fuzzy to play the Knitting animation and switches between a normal
    /// and a knitting sprite.
    /// </summary>
    private static MovableObject Yarn(Vector3 position)
    {
        return Furniture.Movable("Yarn", position, go =>
        {
            go.Get<SentAnimationForFuzzyOnDrop>().With("_thisAnimationOnDrop", FuzzyOnDropAction.Knitting);
            go.Get<Yarn>().With("_yarnNormal", Art("yarn")).With("_yarnKnitting", Art("knitting"));
        }, typeof(SentAnimationForFuzzyOnDrop), typeof(Yarn));
    }

    /// <summary>
    /// Drags the object onto the Fuzzy's position and releases it on that Fuzzy, the gesture used
    /// to hand objects over.
    /// </summary>
    private static void GiveTo(MovableObject mo, Fuzzy fuzzy)
    {
        Touch.Drag(mo).MoveTo(fuzzy.transform.position).Release(fuzzy);
    }

    [Fact]
    public void FuzzyHoldsADroppedObjectUntilItIsDraggedAway()
    {
        Host.StartIn(RoomName.LivingRoom);
        MovableObject yarn = Yarn(new Vector3(3f, -3f, 0f));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Engine.Step(Host.Frame);

        GiveTo(yarn, wooly);

        // A held object sets Holding plus the animation the object sends (Knitting here) and plays
        // a sound whose name starts with the Fuzzy's name.
        Animator animator = wooly.Animator();
        Assert.True(animator.GetBool("Holding"));
        Assert.True(animator.GetBool("Knitting"));
        Assert.StartsWith("WoolyGetObject", wooly.GetComponentInChildren<AudioSource>().played.Last().name);
        // The yarn is reparented under the Fuzzy's Holder child and copies its sorting order and
        // layer so it draws with the Fuzzy. The Fuzzy's second collider is switched off while
        // holding.
        FuzzyRendererSorter holder = wooly.GetComponentsInChildren<FuzzyRendererSorter>().First(f => f.name == "Holder");
        Assert.Same(holder.transform, yarn.transform.parent);
        Assert.Equal(holder.GetSortingOrder(), yarn.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(holder.GetSortingLayer().ToString(), yarn.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.False(wooly.GetComponents<BoxCollider2D>()[1].enabled);
        Assert.Equal("knitting", yarn.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Same(wooly, yarn.ThisObjectIsHoldByFuzzy);

        // Dragging the object out of the Fuzzy's hands must undo all of this: Holding is cleared,
        // the yarn returns under the LivingRoom contents, and its normal sprite and the Fuzzy's
        // collider are restored.
        Touch.Drag(yarn).MoveTo(new Vector2(4f, 0f)).Release();

        Assert.False(animator.GetBool("Holding"));
        Assert.Same(RoomContents[(int)RoomName.LivingRoom].transform, yarn.transform.parent);
        Assert.Equal("yarn", yarn.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(wooly.GetComponents<BoxCollider2D>()[1].enabled);
    }

    [Fact]
    public void HeldObjectsFollowTheFuzzysDirection()
    {
        Host.StartIn(RoomName.Bathroom);
        // One chair seats a Fuzzy facing Left and the other facing Back, so both seated directions
        // are checked.
        Chair left = Furniture.Chair(ChairType.Toilet, new Vector3(-2f, -2f, 0f), FuzzyDirection.Left);
        Chair back = Furniture.Chair(ChairType.Bedroom, new Vector3(2f, -2f, 0f), FuzzyDirection.Back);
        // The hairdryer's child 0 is the Air sprite and child 1 holds the Blowing animator; both
        // should run only while it is held.
        MovableObject hairdryer = Furniture.Movable("Hairdryer", new Vector3(0f, -3f, 0f), go =>
        {
            Host.Child(go, "Air", typeof(SpriteRenderer));
            Host.Child(go, "Blowing", typeof(Animator));
        }, typeof(Hairdryer));
        MovableObject toothbrush = Furniture.Movable("Toothbrush", new Vector3(1f, -3f, 0f), null, typeof(MovableObjectWithColor), typeof(Toothbrush));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        Engine.Step(Host.Frame);
        // The Fuzzies are seated first and only then given their objects, so the object must take
        // the direction the Fuzzy already has.
        Furniture.DropFuzzyOn(wooly, left.gameObject);
        Furniture.DropFuzzyOn(hopsy, back.gameObject);

        GiveTo(hairdryer, wooly);
        GiveTo(toothbrush, hopsy);

        Assert.True(hairdryer.GetComponentInChildren<Animator>().enabled);
        Assert.True(hairdryer.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        // Both held objects are mirrored to x scale -1 while their Fuzzies sit.
        Assert.Equal(-1f, hairdryer.transform.localScale.x, 3);
        Assert.Equal(-1f, toothbrush.transform.localScale.x, 3);

        // standing up, they face front again
        Touch.Drag(wooly).MoveTo(new Vector2(0f, -3f)).Release();
        Touch.Drag(hopsy).MoveTo(new Vector2(1f, -3f)).Release();
        Assert.Equal(1f, hairdryer.transform.localScale.x, 3);
        Assert.Equal(1f, toothbrush.transform.localScale.x, 3);

        // Taking the hairdryer away must stop its Blowing animator.
        Touch.Drag(hairdryer).MoveTo(new Vector2(4f, 0f)).Release();
        Assert.False(hairdryer.GetComponentInChildren<Animator>().enabled);

        // a letter: dropping its Fuzzy on the left chair updates it three times, standing up once more
        MovableObject letter = Furniture.Movable("Letter", new Vector3(2f, -3f, 0f), null, typeof(Letter));
        // The letter is created mid-test, so one frame is stepped before it is used.
        Engine.Step(Host.Frame);
        GiveTo(letter, wooly);
        Furniture.DropFuzzyOn(wooly, left.gameObject);
        Assert.Equal(-1f, letter.transform.localScale.x, 3);
        Touch.Drag(wooly).MoveTo(new Vector2(0f, -3f)).Release();
        Assert.Equal(1f, letter.transform.localScale.x, 3);
    }

    [Fact]
    public void AFullCupMakesTheFuzzyDrinkAndAnEmptyOneDoesNot()
    {
        // Both cups start alike; only the first is filled, by tapping the tap on and entering the
        // tap's child 0 trigger.
        Host.StartIn(RoomName.Kitchen);
        MovableObject cup = Kitchen.Cup(new Vector3(3f, -3f, 0f));
        MovableObject emptyCup = Kitchen.Cup(new Vector3(4f, -3f, 0f));
        GameObject water = Kitchen.Tap(new Vector3(3f, 0f, 0f));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        Engine.Step(Host.Frame);
        Tap(water);
        Host.TriggerEnter(cup.gameObject, water.transform.GetChild(0));

        GiveTo(cup, wooly);
        GiveTo(emptyCup, hopsy);

        // The full cup makes Wooly drink, hides the cup's child 0 and shows the drinkingCup
        // sprite.
        Assert.True(wooly.Animator().GetBool("Drink"));
        Assert.False(cup.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("drinkingCup", cup.GetComponent<SpriteRenderer>().sprite.name);
        // FuzzyDoneDrinking is called directly to end drinking, which must restore the plain cup
        // sprite.
        wooly.GetComponentInChildren<FuzzyAnimationController>().FuzzyDoneDrinking();
        Assert.Equal("cup", cup.GetComponent<SpriteRenderer>().sprite.name);
        // Hopsy holds the empty cup but must not drink.
        Assert.True(hopsy.Animator().GetBool("Holding"));
        Assert.False(hopsy.Animator().GetBool("Drink"));
    }

    [Fact]
    public void ABusyFuzzyTakesNothing()
    {
        Host.StartIn(RoomName.LivingRoom);
        // The first yarn keeps one Fuzzy busy holding; the second is offered to each busy Fuzzy in
        // turn.
        MovableObject first = Yarn(new Vector3(3f, -3f, 0f));
        MovableObject second = Yarn(new Vector3(4f, -3f, 0f));
        GameObject basin = Host.Build("Washbasin", new Vector3(-3f, -1f, 0f), go =>
            Furniture.Receives(go, Furniture.FuzzyDrops, Furniture.FuzzyHovers), typeof(BoxCollider2D), typeof(Washbasin));
        SetLayerOnCollision bed = Furniture.Surface("BedTop", SortingLayers.PlacedBackgroundFuzzy, FuzzyCollisionType.Bed);
        Fuzzy holding = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Fuzzy washing = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(1f, -3f));
        // Siena is taken from the scene's Fuzzies rather than placed, then made to jump by
        // entering the bed surface trigger.
        Fuzzy jumping = Fuzzies[FuzzyName.Siena];
        Engine.Step(Host.Frame);
        GiveTo(first, holding);
        Furniture.DropFuzzyOn(washing, basin);
        Host.TriggerEnter(jumping.gameObject, bed);

        // Each busy Fuzzy, whether holding, washing or jumping, must refuse the object. The final
        // null check shows nobody ended up with it.
        foreach (Fuzzy busy in new[] { holding, washing, jumping })
        {
            GiveTo(second, busy);
            Assert.NotSame(busy, second.ThisObjectIsHoldByFuzzy);
        }
        Assert.Null(second.ThisObjectIsHoldByFuzzy);
    }

    [Fact]
    public void DraggedObjectsFallLandOnSurfacesAndGoIntoTheBasket()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        MovableObject ball = Furniture.Movable("Ball", new Vector3(3f, 0f, 0f));
        SetLayerOnCollision table = Furniture.Surface("Table", SortingLayers.PlacedForegroundObject);
        Engine.Step(Host.Frame);
        // The basket collider is expected off until something is being dragged.
        BoxCollider2D basketCollider = Basket.GetComponent<BoxCollider2D>();
        Assert.False(basketCollider.enabled);

        // While dragged, the ball moves to z -1, draws on the MovedObject layer, turns its own
        // collider off, and enables the basket collider. Release switches the basket collider back
        // off.
        Touch drag = Touch.Drag(ball).MoveTo(new Vector2(1f, 2f));
        // Positions are compared as formatted strings rather than exact floats.
        Assert.Equal(new Vector3(1f, 2f, -1f).ToString(), ball.transform.position.ToString());
        Assert.Equal("MovedObject", ball.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.False(ball.GetComponent<BoxCollider2D>().enabled);
        Assert.True(game.IsOneOrMoreObjectBeingDragged);
        Assert.True(basketCollider.enabled);
        drag.Release();
        Assert.False(basketCollider.enabled);

        Host.Frames(10);
        Assert.Equal(1f, ball.transform.position.y, 3);
        // The sorting index is read before landing; landing on the table must give the ball that
        // index plus one on the table's layer and play a sound starting with "place".
        int index = game.GetObjectSortingIndex(false);
        Host.TriggerEnter(ball.gameObject, table);
        Host.Frames(10);
        Assert.Equal(1f, ball.transform.position.y, 3);
        Assert.Equal("PlacedForegroundObject", ball.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(index + 1, ball.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.StartsWith("place", game.GetComponent<AudioSource>().played.Last().name);

        // Released low with no surface, the ball keeps falling. After 30 frames its y, starting
        // from -4, must lie between -5.45 and -5.3.
        Touch.Drag(ball).MoveTo(new Vector2(0f, -4f)).Release();
        Host.Frames(30);
        Assert.InRange(ball.transform.position.y, -5.45f, -5.3f);

        // Released onto the basket, the ball is parented under the basket's child 1 and moved to
        // the GUIObject layer.
        Touch.Drag(ball).MoveTo(new Vector2(-6f, -4f)).Release(Basket);
        Assert.Same(Basket.transform.GetChild(1), ball.transform.parent);
        Assert.Equal("GUIObject", ball.GetComponent<SpriteRenderer>().sortingLayerName);
    }

    [Fact]
    public void AChildRendererStaysItsAddedValueAboveItsObject()
    {
        Host.StartIn(RoomName.LivingRoom);
        MovableObject vase = Furniture.Movable("Vase", new Vector3(3f, 0f, 0f), go =>
        {
            // The Flowers child must always draw _addedSortingValue (1) above the vase. The vase
            // sends PillowBig so the hook below will accept it.
            Host.Child(go, "Flowers", typeof(RendererSorter)).Get<RendererSorter>().With("_addedSortingValue", 1);
            go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.PillowBig);
        }, typeof(SentDropEffect));
        SetLayerOnCollision table = Furniture.Surface("Table", SortingLayers.PlacedForegroundObject);
        GameObject hook = Host.Build("Hook", new Vector3(0f, 2f, 0f), go =>
        {
            go.Get<ReceiveDropEffect>().With("_receivedDropEffects", new[] { DropEffectTag.PillowBig });
            go.Get<SetPositionAndSortingLayerOnDropEffect>().With("_seletedSortingLayer", SortingLayers.PlacedWallObjects);
        }, typeof(BoxCollider2D), typeof(SetPositionAndSortingLayerOnDropEffect));
        Engine.Step(Host.Frame);
        SpriteRenderer vaseRenderer = vase.GetComponent<SpriteRenderer>();
        SpriteRenderer flowers = vase.transform.GetChild(0).GetComponent<SpriteRenderer>();

        // The flowers' order is checked after landing, during a drag, after landing again, and
        // after snapping to the hook. In that last case the flowers must also follow the vase onto
        // the PlacedWallObjects layer.
        Furniture.DragAndLand(vase, new Vector2(1f, 2f), table);
        Assert.Equal(vaseRenderer.sortingOrder + 1, flowers.sortingOrder);
        Touch drag = Touch.Drag(vase);
        Assert.Equal(vaseRenderer.sortingOrder + 1, flowers.sortingOrder);
        drag.MoveTo(new Vector2(2f, 2f)).Release();
        Host.TriggerEnter(vase.gameObject, table);
        Assert.Equal(vaseRenderer.sortingOrder + 1, flowers.sortingOrder);

        Touch.Drag(vase).MoveTo(new Vector2(0f, 2f)).Release(hook);
        Assert.Equal("PlacedWallObjects", flowers.sortingLayerName);
        Assert.Equal(vaseRenderer.sortingOrder + 1, flowers.sortingOrder);
    }

    [Fact]
    public void CupboardTakesObjectsThatFitAndItsDoorsOpenAndClose()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        GameObject cupboard = Host.Build("Cupboard", new Vector3(-4f, 0f, 0f), go =>
        {
            // Children 0 to 3 are the door sprites in the order of names. Door type is i % 2, so
            // the two Main sprites get 0 and the two Second sprites get 1.
            SpriteRenderer[] doors = new SpriteRenderer[4];
            string[] names = { "MainOpen", "SecondOpen", "MainClosed", "SecondClosed" };
            for (int i = 0; i < 4; i++)
            {
                GameObject door = Host.Child(go, names[i], typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ClickedOnDoorObject));
                door.Get<ClickedOnDoorObject>().With("_thisDoorType", i % 2);
                doors[i] = door.Get<SpriteRenderer>();
            }
            // The shelf is child 4 at local y 1, which is world y 1 since the cupboard sits at y
            // 0.
            GameObject shelf = Host.Child(go, "Shelf", typeof(BoxCollider2D), typeof(PlaceMovableObjectsInside));
            shelf.transform.localPosition = new Vector3(0f, 1f, 0f);
            shelf.Get<PlaceMovableObjectsInside>()
                .With("_offsetYCoordinate", 0.2f)
                .With("_isThisObjectADoor", true)
                .With("_placeObjectsInThisLayerThenPlaced", SortingLayers.StaticBackgroundObject);
            go.Get<ObjectWithDoor>()
                .With("_thisObjectType", ObjectWithDoor.ObjectType.DoubleDoor)
                .With("_mainDoorOpen", doors[0]).With("_secondDoorOpen", doors[1])
                .With("_mainDoorClosed", doors[2]).With("_secondDoorClosed", doors[3])
                .With("_openSound", Sound("cupboardOpen")).With("_closeSound", Sound("cupboardClose"));
        }, typeof(AudioSource), typeof(ObjectWithDoor));
        // Only the jar may be placed inside objects; the "Big" object keeps the default.
        MovableObject jar = Furniture.Movable("Jar", new Vector3(3f, 0f, 0f), go => go.Get<MovableObject>().With("_canBePlacedInsideObjects", true));
        MovableObject chairToy = Furniture.Movable("Big", new Vector3(4f, 0f, 0f));
        Engine.Step(Host.Frame);
        Transform mainOpen = cupboard.transform.GetChild(0), mainClosed = cupboard.transform.GetChild(2);
        GameObject shelfObject = cupboard.transform.GetChild(4).gameObject;

        // Tapping the closed main door swaps it for the open sprite, turns each collider on or off
        // accordingly, and plays the open sound.
        Tap(mainClosed);
        Assert.True(mainOpen.GetComponent<SpriteRenderer>().enabled && mainOpen.GetComponent<BoxCollider2D>().enabled);
        Assert.False(mainClosed.GetComponent<SpriteRenderer>().enabled || mainClosed.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("cupboardOpen", cupboard.Get<AudioSource>().played.Last().name);

        Touch.Drag(jar).MoveTo(new Vector2(-3.5f, 1f)).Release(shelfObject);
        Touch.Drag(chairToy).MoveTo(new Vector2(-4.5f, 1f)).Release(shelfObject);
        Host.Frames(5);

        // The jar keeps its drop x and sits at the shelf's y plus _offsetYCoordinate: 1 + 0.2 =
        // 1.2. It also takes the configured layer and sets isPlacedInsideObject.
        Assert.Equal(new Vector3(-3.5f, 1.2f, 0f).ToString(), jar.transform.position.ToString());
        Assert.Equal("StaticBackgroundObject", jar.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.True(jar.isPlacedInsideObject);
        // The open main door must sort two above the current object index so it draws over what
        // the shelf holds.
        Assert.Equal(game.GetObjectSortingIndex(false) + 2, mainOpen.GetComponent<SpriteRenderer>().sortingOrder);
        // The object that may not be placed inside is not held at shelf height and falls below y
        // 1.
        Assert.True(chairToy.transform.position.y < 1f);

        // Tapping the open main door closes it and plays the close sound.
        Tap(mainOpen);
        Assert.True(mainClosed.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("cupboardClose", cupboard.Get<AudioSource>().played.Last().name);
    }

    [Fact]
    public void DropTargetsAndTheDreamcatcherSnapObjectsAndTheFirewoodGoesBack()
    {
        Host.StartIn(RoomName.LivingRoom);
        GameObject hook = Host.Build("PosterHook", new Vector3(0f, 2f, 0f), go =>
        {
            go.Get<ReceiveDropEffect>().With("_receivedDropEffects", new[] { DropEffectTag.PillowBig });
            // The hook snaps an accepted object to its own position plus this offset.
            go.Get<SetPositionAndSortingLayerOnDropEffect>()
                .With("_offsetPosition", new Vector3(0f, -0.5f, 0f))
                .With("_seletedSortingLayer", SortingLayers.PlacedWallObjects);
        }, typeof(BoxCollider2D), typeof(SetPositionAndSortingLayerOnDropEffect));
        MovableObject pillow = Furniture.Movable("Pillow", new Vector3(3f, -3f, 0f),
            go => go.Get<SentDropEffect>().With("_thisDropEffectTag", DropEffectTag.PillowBig), typeof(SentDropEffect));
        // The dreamcatcher has two rest positions and a y split at 1.
        MovableObject dreamcatcher = Furniture.Movable("Dreamcatcher", new Vector3(-3f, 3f, 0f), go => go.Get<Dreamcatcher>()
            .With("_topPosition", new Vector3(-3f, 3f, 0f)).With("_bottomPosition", new Vector3(-3f, -1f, 0f)).With("_separationCoordinateInYaxe", 1f),
            typeof(Dreamcatcher));
        GameObject firewood = Host.Build("Firewood", new Vector3(5f, -2f, 0f), null,
            typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(DragableObject));
        Engine.Step(Host.Frame);

        // The pillow is released at (0.3, 2.2) but must end at the hook's (0, 2) plus (0, -0.5),
        // giving (0, 1.5); the drop point itself is ignored.
        Touch.Drag(pillow).MoveTo(new Vector2(0.3f, 2.2f)).Release(hook);
        // Released at y 0.5, below the split value 1, the dreamcatcher must snap to its bottom
        // position (-3, -1).
        Touch.Drag(dreamcatcher).MoveTo(new Vector2(-2f, 0.5f)).Release();
        Host.Frames(5);

        Assert.Equal(new Vector3(0f, 1.5f, 0f).ToString(), pillow.transform.position.ToString());
        Assert.Equal("PlacedWallObjects", pillow.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.Equal(new Vector3(-3f, -1f, 0f).ToString(), dreamcatcher.transform.position.ToString());

        // The firewood sprite is hidden at rest and shown only while dragged. Released over
        // nothing, it hides again and returns to its start at (5, -2).
        Assert.False(firewood.Get<SpriteRenderer>().enabled);
        Touch wood = Touch.Drag(firewood.Get<DragableObject>());
        Assert.True(firewood.Get<SpriteRenderer>().enabled);
        wood.MoveTo(new Vector2(0f, 0f)).Release();
        Assert.False(firewood.Get<SpriteRenderer>().enabled);
        Assert.Equal(new Vector3(5f, -2f, 0f).ToString(), firewood.transform.position.ToString());
    }
}

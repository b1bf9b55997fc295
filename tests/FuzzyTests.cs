/*
 * Five xUnit facts cover Fuzzies and their clothes in the entrance hall. Fuzzies are taken from
 * and returned to the panel icons, dragged until they reach the room's side limits, and left to
 * fall onto the floor or onto a surface. Clothes are worn by their own Fuzzy only. Presses, drags
 * and drops are simulated with Touch, collisions by sending OnTriggerEnter2D through Host.
 * Outcomes are read from positions, sorting layers, animator bools, played sounds and
 * GameController state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FuzzyHouseScenes;

public class FuzzyTests
{
    /// <summary>
    /// Reads the game's AudioSource record of played clips and returns the most recent one, so it
    /// needs at least one clip to have played.
    /// </summary>
    private static AudioClip LastSound(GameController game) { var played = game.GetComponent<AudioSource>().played; return played[played.Count - 1]; }

    [Fact]
    public void PanelIconsShowTakeAndTakeBackTheFuzzies()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        DragFuzzyIcon icon = Icons[FuzzyName.Wooly];
        Fuzzy wooly = Fuzzies[FuzzyName.Wooly];

        // A press without a drag shows Wooly at the press point with z −1 and his collider off,
        // and plays "takeFuzzy". Releasing without a drag hides him again.
        Touch press = Touch.Press(icon.gameObject, new Vector2(3f, -1f));
        Assert.True(wooly.IsShown());
        Assert.Equal(new Vector3(3f, -1f, -1f).ToString(), wooly.transform.position.ToString());
        Assert.False(wooly.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("takeFuzzy", LastSound(game).name);
        press.Release();
        Assert.False(wooly.IsShown());

        // A drag hands the drag to the Fuzzy itself, not the icon. His placement stays
        // EntranceHall while he is carried.
        Touch drag = Touch.Drag(icon.gameObject, new Vector2(3f, -1f));
        Assert.Same(wooly.gameObject, drag.Data.pointerDrag);
        Assert.True(game.IsOneOrMoreFuzzyBeingDragged);
        Assert.Equal(RoomName.EntranceHall, game.GetPlacementOfFuzzy(FuzzyName.Wooly));
        GameObject panel = FuzzyPanelController.Instance.gameObject;
        // Hovering over the panel fills the icon again and leaving empties it. Dropping on the
        // panel sets the placement to None and plays "dropFuzzy".
        drag.Enter(panel);
        Assert.False(icon.isEmpty);
        drag.Exit(panel);
        Assert.True(icon.isEmpty);
        drag.Enter(panel).Release(panel);

        Assert.False(wooly.IsShown());
        Assert.Equal(RoomName.None, game.GetPlacementOfFuzzy(FuzzyName.Wooly));
        Assert.Equal("dropFuzzy", LastSound(game).name);
        Assert.False(game.IsOneOrMoreFuzzyBeingDragged);

        // Opening an activity greys the icon and stops it taking raycasts, so no Fuzzy can be
        // taken out meanwhile.
        Activities.Open(Activities.Build("Picture", GUIController.ChangePanelContent.FuzzyPictures));
        Assert.Equal(FuzzyColorValues.disabledColor, icon.GetComponent<Image>().color);
        Assert.False(icon.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void DraggedFuzzyFollowsThePointerThenFallsAndLandsOnASurface()
    {
        Host.StartIn(RoomName.EntranceHall);
        Fuzzy wooly = Fuzzies[FuzzyName.Wooly];
        SetLayerOnCollision shelf = Furniture.Surface("Shelf", SortingLayers.PlacedBackgroundFuzzy);

        Touch drag = Touch.Drag(Icons[FuzzyName.Wooly].gameObject, new Vector2(0f, 2f));
        // Moving from x 0 to x 10 leaves Wooly at x 7.5, the side limit of this room. While
        // carried, his torso (child 0 of child 0) draws on the MovedFuzzy layer.
        drag.MoveTo(new Vector2(10f, 2f));
        Assert.Equal(new Vector3(7.5f, 2f, -1f).ToString(), wooly.transform.position.ToString());
        SpriteRenderer torso = wooly.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        Assert.Equal("MovedFuzzy", torso.sortingLayerName);
        drag.Release();

        // After release he falls. Ten frames (0.2 s) later y is 1 to three decimals, and touching
        // the shelf keeps it there while moving the torso to the shelf's PlacedBackgroundFuzzy
        // layer.
        Host.Frames(10);
        Assert.Equal(1f, wooly.transform.position.y, 3);
        Host.TriggerEnter(wooly.gameObject, shelf);
        Host.Frames(10);

        Assert.Equal(1f, wooly.transform.position.y, 3);
        Assert.Equal("PlacedBackgroundFuzzy", torso.sortingLayerName);
    }

    [Fact]
    public void FuzzyStaysInTheRoomStopsAtTheFloorAndJumpsOnABed()
    {
        Host.StartIn(RoomName.EntranceHall);
        Fuzzy hopsy = Fuzzies[FuzzyName.Hopsy];
        SetLayerOnCollision bed = Furniture.Surface("BedTop", SortingLayers.PlacedBackgroundFuzzy, FuzzyCollisionType.Bed);

        Touch drag = Touch.Drag(Icons[FuzzyName.Hopsy].gameObject, new Vector2(0f, -3f));
        // The left limit mirrors the right one: x −10 is held at −7.5.
        drag.MoveTo(new Vector2(-10f, -3f));
        Assert.Equal(-7.5f, hopsy.transform.position.x);
        // Touching the bed while still carried must not start a jump.
        Host.TriggerEnter(hopsy.gameObject, bed);
        Assert.False(hopsy.Animator().GetBool("Jumping"));
        drag.Release();

        // After 20 frames Hopsy has come to rest on the floor, a little below the −3 where he was
        // dropped.
        Host.Frames(20);
        Assert.InRange(hopsy.transform.position.y, -3.45f, -3.3f);

        // Once he has landed, the bed trigger sets both "Jumping" and "Jump".
        Host.TriggerEnter(hopsy.gameObject, bed);
        Assert.True(hopsy.Animator().GetBool("Jumping"));
        Assert.True(hopsy.Animator().GetBool("Jump"));
    }

    /// <summary>
    /// The clothes start at (4,0,0), belong to Wooly, and are sent to (5,1,0) when he takes them.
    /// </summary>
    private static FuzzyClothes BuildClothes(Sprite day, Sprite night)
    {
        return Host.Build("WoolyClothes", new Vector3(4f, 0f, 0f), go => go.Get<FuzzyClothes>()
            .With("_thisClothesBelongsTo", FuzzyName.Wooly)
            .With("_normalClothesSprite", day)
            .With("_nightClothesSprite", night)
            .With("_takeClothesSound", Sound("takeClothes"))
            .With("_positionForNormalClothes", new Vector3(5f, 1f, 0f)),
            typeof(BoxCollider2D), typeof(RendererSorter), typeof(AudioSource), typeof(FuzzyClothes)).Get<FuzzyClothes>();
    }

    [Fact]
    public void OwnClothesDroppedOnTheFuzzySwapDayAndNightClothes()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Sprite day = Art("day"), night = Art("night");
        FuzzyClothes clothes = BuildClothes(day, night);
        Engine.Step(Host.Frame);
        // While Wooly still wears his normal clothes, the loose set shows the night sprite.
        Assert.Same(night, clothes.GetComponent<SpriteRenderer>().sprite);

        // Dropping on Wooly swaps the sets. He no longer uses normal clothes, the loose set shows
        // the day sprite on PlacedBackgroundObject at the normal-clothes position, and Wooly goes
        // idle.
        Touch.Drag(clothes).MoveTo(new Vector2(0f, -3f)).Release(wooly);

        Assert.False(game.GetFuzzyUsingNormalClothes(FuzzyName.Wooly));
        Assert.Same(day, clothes.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new Vector3(5f, 1f, 0f).ToString(), clothes.transform.position.ToString());
        Assert.Equal("PlacedBackgroundObject", clothes.GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.True(wooly.Animator().GetBool("Idle"));
    }

    [Fact]
    public void ClothesAreRefusedByOtherFuzziesAndBySeatedOnes()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        Fuzzy hopsy = Host.PutFuzzy(FuzzyName.Hopsy, new Vector2(-2f, -3f));
        Fuzzy wooly = Host.PutFuzzy(FuzzyName.Wooly, new Vector2(0f, -3f));
        Chair chair = Furniture.Chair(ChairType.EntranceHall, new Vector3(0f, -2f, 0f), FuzzyDirection.Front);
        FuzzyClothes clothes = BuildClothes(Art("day"), Art("night"));
        Engine.Step(Host.Frame);

        // Hopsy refuses Wooly's clothes: nothing changes for Wooly and the clothes go back to
        // their start at (4,0,0).
        Touch.Drag(clothes).MoveTo(new Vector2(-2f, -3f)).Release(hopsy);
        Assert.True(game.GetFuzzyUsingNormalClothes(FuzzyName.Wooly));
        Assert.Equal(new Vector3(4f, 0f, 0f).ToString(), clothes.transform.position.ToString());

        // A Fuzzy seated on a chair refuses even his own clothes.
        Furniture.DropFuzzyOn(wooly, chair.gameObject);
        Touch.Drag(clothes).MoveTo(new Vector2(0f, -2f)).Release(wooly);
        Assert.True(game.GetFuzzyUsingNormalClothes(FuzzyName.Wooly));
    }
}

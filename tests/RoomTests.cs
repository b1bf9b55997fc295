/*
 * Tests moving between rooms through doors. Each test starts the game in a named room with
 * Host.StartIn and drives input with Tap or Touch. The door's opening end is called directly
 * through DoorHasOpen, and the test then steps one frame before checking the results. It checks
 * the GameController's current and last room, which room contents are active, and the wall, light,
 * sprite and sorting values of the room it lands in. Room changes are only expected to be visible
 * after that frame step, so every path that changes rooms ends with Engine.Step.
 */
using UnityEngine;
using Xunit;
using static FuzzyHouseScenes;

public class RoomTests
{
    [Fact]
    public void TappingADoorOpensItAndItsOpeningEndChangesTheRoom()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        Door door = Doors[RoomName.Kitchen];

        // A tap on the door is expected to set the door animator's Open trigger, and the next
        // assert reads that trigger back.
        Tap(door);
        Assert.True(door.Trigger("Open"));
        door.DoorHasOpen();
        // Right after DoorHasOpen the entrance hall is still active, so the opening end itself
        // does not swap rooms; the swap only shows after the following frame step.
        Assert.True(RoomContents[(int)RoomName.EntranceHall].activeSelf);
        Engine.Step(Host.Frame);

        Assert.Equal(RoomName.Kitchen, game.CurrentRoomName);
        // LastRoomName keeps the room that was just left, so going from the entrance hall into the
        // kitchen leaves it as EntranceHall.
        Assert.Equal(RoomName.EntranceHall, game.LastRoomName);
        Assert.False(RoomContents[(int)RoomName.EntranceHall].activeSelf);
        Assert.True(RoomContents[(int)RoomName.Kitchen].activeSelf);
        Assert.Equal(RoomName.Kitchen, CurrentRoom.NameOfThisRoom);
        // Fading the walls acts on the room just entered: the kitchen's left wall takes the
        // disabled colour.
        game.FadeWalls(false, 1f);
        Assert.Equal(FuzzyColorValues.disabledColor, CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void DroppingADraggedFuzzyOnAnOpenDoorTakesItIntoThatRoom()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        Door door = Doors[RoomName.Kitchen];

        // The drag starts on Wooly's inventory icon at (2, 0) rather than on a fuzzy in the room,
        // then moves to (6, 0) and hovers the kitchen door.
        Touch touch = Touch.Drag(Icons[FuzzyName.Wooly].gameObject, new Vector2(2f, 0f));
        touch.MoveTo(new Vector2(6f, 0f)).Enter(door.gameObject);
        Assert.True(door.Trigger("Open"));
        door.DoorHasOpen();
        Engine.Step(Host.Frame);
        // Opening the door while the fuzzy is still held does not change rooms; the change waits
        // for the release on the door plus one frame.
        Assert.Equal(RoomName.EntranceHall, game.CurrentRoomName);

        touch.Release(door);
        Engine.Step(Host.Frame);

        Assert.Equal(RoomName.Kitchen, game.CurrentRoomName);
        Assert.Equal(RoomName.Kitchen, game.GetPlacementOfFuzzy(FuzzyName.Wooly));
        // Positions are compared through Vector3.ToString, which rounds each component, so tiny
        // float error cannot fail the check. The fuzzy keeps the drop's x of 6 and is expected at
        // y -3 and z -1.
        Assert.Equal(new Vector3(6f, -3f, -1f).ToString(), Fuzzies[FuzzyName.Wooly].transform.position.ToString());
        Assert.True(Fuzzies[FuzzyName.Wooly].transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        // Once the fuzzy is placed in the room, its inventory icon is expected to be empty.
        Assert.True(Icons[FuzzyName.Wooly].isEmpty);
    }

    [Fact]
    public void OutsideDoorLeadsBackToTheIntroAndDoorsPlayTheirSounds()
    {
        Host.StartIn(RoomName.EntranceHall);
        Door door = Doors[RoomName.Kitchen];
        // Both door sounds go through the same AudioSource, so playing the close sound replaces
        // the open clip on it.
        door.PlayOpenDoorSoundEffect();
        AudioSource doorSound = door.GetComponent<AudioSource>();
        Assert.Equal("openDoor", doorSound.clip.name);
        Assert.True(doorSound.isPlaying);
        door.PlayCloseDoorSoundEffect();
        Assert.Equal("closeDoor", doorSound.clip.name);

        Touch touch = Touch.Press(Outside);
        Assert.True(Outside.Trigger("Open"));
        touch.Release();
        // The Open trigger is set while the outside door is pressed and is expected to be cleared
        // on release. The next frame loads the Intro scene and disables the game canvas.
        Assert.False(Outside.Trigger("Open"));
        Engine.Step(Host.Frame);

        Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(GameCanvas.enabled);
    }

    [Fact]
    public void LockedDoorShowsThePremiumPageAndDoorsIgnoreTapsWhileAnActivityButtonShows()
    {
        GameController game = Host.StartIn(RoomName.Upstairs);
        Door locked = Doors[RoomName.Bedroom];
        Assert.False(PremiumPage.activeSelf);

        Tap(locked);
        // The locked bedroom door still gets its opening end and a frame step, but the game stays
        // Upstairs and shows the premium page instead.
        locked.DoorHasOpen();
        Engine.Step(Host.Frame);

        Assert.True(PremiumPage.activeSelf);
        Assert.False(locked.Trigger("Open"));
        Assert.Equal(RoomName.Upstairs, game.CurrentRoomName);
        Assert.False(game.IsPremiumVersion);

        // Tapping an object with an activity shows its button. While it shows, a tap on an
        // unlocked door must leave that door's Open trigger unset.
        ObjectWithActivity activity = Activities.Build("Picture", GUIController.ChangePanelContent.FuzzyPictures);
        Tap(activity);
        Door open = Doors[RoomName.Bathroom];
        Tap(open);
        Assert.False(open.Trigger("Open"));
    }

    [Fact]
    public void RoomStartsWithItsColoursLightWallsAndFrontObjects()
    {
        GameController game = Host.StartIn(RoomName.Kitchen);
        // The shelf's ReplaceWallsBasedOnPlatform uses wall side 1. After the first frame it is
        // expected at x -7.9, up from -3, with y and z kept.
        GameObject piece = Host.Build("Shelf", new Vector3(-3f, 2f, 0.5f),
            go => go.Get<ReplaceWallsBasedOnPlatform>().With("_thisWallSide", 1), typeof(ReplaceWallsBasedOnPlatform));
        SetLayerOnCollision counter = Furniture.Surface("Counter", SortingLayers.PlacedBackgroundObject, FuzzyCollisionType.None, typeof(AlwaysStayInFront));
        MovableObject cup = Furniture.Movable("Jar", new Vector3(1f, 0f, 0f));
        Engine.Step(Host.Frame);

        // Each colour-changing part's sprite name is built from the room, the part's background
        // type and the colour index the controller holds for that type, joined by underscores, for
        // example Kitchen_<type>_<index>.
        foreach (ChangeColorObject part in CurrentRoom.GetComponentsInChildren<ChangeColorObject>())
        {
            int colour = game.GetColorOfBackgroundType(part.TypeOfBackground);
            Assert.Equal(CurrentRoom.NameOfThisRoom + "_" + part.TypeOfBackground + "_" + colour, part.GetComponent<SpriteRenderer>().sprite.name);
        }
        // The room light's intensity must match RoomTopDayLight to 3 decimal places.
        Assert.Equal(RoomTopDayLight, CurrentRoom.GetComponentInChildren<Light>().intensity, 3);

        SpriteRenderer wall = CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>();
        // A fade to false sets the wall and its second child to the disabled colour. A fade back
        // to true is checked on the first child, which returns to the normal colour.
        game.FadeWalls(false, 1f);
        Assert.Equal(FuzzyColorValues.disabledColor, wall.color);
        Assert.Equal(FuzzyColorValues.disabledColor, wall.transform.GetChild(1).GetComponent<SpriteRenderer>().color);
        game.FadeWalls(true, 1f);
        Assert.Equal(FuzzyColorValues.normal, wall.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Vector3(-7f, 1f, 0f).ToString(), wall.transform.position.ToString());
        Assert.Equal(new Vector3(-7.9f, 2f, 0.5f).ToString(), piece.transform.position.ToString());

        SpriteRenderer front = counter.GetComponent<SpriteRenderer>();
        // The counter has AlwaysStayInFront and starts 10 above the controller's object sorting
        // index. After the cup lands on it twice it sits 9 above, still over the cup. With an
        // index of 20, that is 30 first and then 29.
        Assert.Equal(game.GetObjectSortingIndex(false) + 10, front.sortingOrder);
        Furniture.DragAndLand(cup, new Vector2(0f, 1f), counter);
        Furniture.DragAndLand(cup, new Vector2(0f, 1f), counter);
        Assert.Equal(game.GetObjectSortingIndex(false) + 9, front.sortingOrder);
        Assert.True(front.sortingOrder > cup.GetComponent<SpriteRenderer>().sortingOrder);
    }
}

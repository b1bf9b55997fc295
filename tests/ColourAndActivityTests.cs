/*
 * Three xUnit facts drive the game through the Host and FuzzyHouseScenes helpers: colour mode in
 * the kitchen, an activity's button and view in the entrance hall, and a picture frame in the
 * living room. Each fact starts in a room, adds the GUI or room objects it needs, and simulates
 * taps. Animation events and state-machine exits are called by hand in the order the animators
 * would fire them. It then asserts on colours, colliders, animator bools and what the
 * GameController remembers for the room.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FuzzyHouseScenes;

public class ColourAndActivityTests
{
    /// <summary>
    /// A default state info handed to the state-machine behaviours' OnStateExit, which the tests
    /// call directly in place of an animator leaving a state.
    /// </summary>
    private static readonly AnimatorStateInfo State = new AnimatorStateInfo();

    /// <summary>
    /// Children are created in order, so "Colour" is child 0 and "Selected" is child 1; the test
    /// reads child 1's Image as the selection marker. Every button built here is bound to the Top
    /// background part.
    /// </summary>
    private static ChangeColorGUIButton ColourButton(Transform parent, FuzzyColor colour)
    {
        // The object name comes from the enum's text, so FuzzyColor.Red gives "RedButton".
        GameObject button = Host.Child(parent.gameObject, colour + "Button", typeof(RectTransform), typeof(Image), typeof(Button), typeof(AudioSource), typeof(ChangeColorGUIButton));
        Host.Child(button, "Colour", typeof(RectTransform), typeof(Image));
        Host.Child(button, "Selected", typeof(RectTransform), typeof(Image));
        return button.Get<ChangeColorGUIButton>().With("_colorForThisButton", colour).With("_backgroundForThisButton", BackgroundType.Top);
    }

    private static void TapChangeButton() { Tap(TheChangeButton); }

    [Fact]
    public void ColourModeFadesTheRoomAndColoursABackgroundPartOfThisRoomOnly()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        Host.GoThroughDoor(RoomName.Kitchen);
        Transform colours = PanelContents[GUIController.ChangePanelContent.FuzzyColors];
        // The walls button lives inside the FuzzyColors content of the change panel, so the colour
        // buttons built under it share that panel's show and hide.
        GameObject walls = Host.Child(colours.gameObject, "WallsButton", typeof(RectTransform), typeof(Image), typeof(Button), typeof(Animator), typeof(AudioSource), typeof(SelectExclusiveGUIButton));
        walls.Get<SelectExclusiveGUIButton>().With("_thisAnimator", walls.Get<Animator>())
            .With("_thisTypeOfButton", TypeOfGUIButton.ColorButton)
            .With("_clickSound", Sound("click")).With("_panelOutSound", Sound("out")).With("_panelInSound", Sound("in"));
        ChangeColorGUIButton red = ColourButton(walls.transform, FuzzyColor.Red);
        ChangeColorGUIButton blue = ColourButton(walls.transform, FuzzyColor.Blue);
        // The kitchen's Top part is the one the colour buttons recolour; its collider should be on
        // only while colour mode is active.
        ChangeColorObject top = CurrentRoom.GetComponentsInChildren<ChangeColorObject>().First(c => c.TypeOfBackground == BackgroundType.Top);
        // This is the collider of the door back to the entrance hall, which colour mode must
        // switch off and leaving it must restore.
        BoxCollider2D doorCollider = Doors[RoomName.EntranceHall].GetComponent<BoxCollider2D>();
        // The hall's Top part is expected to stay at this value after the kitchen's is changed,
        // which shows that colours are kept per room.
        int topColourInHall = (int)FuzzyColor.Red;

        // The tap sets the change button's "Turn" bool. The 0.6 s run, the image update and the
        // panel's move-in exit then stand in for the animation steps that finish entering colour
        // mode.
        TapChangeButton();
        Assert.True(TheChangeButton.GetComponent<Animator>().GetBool("Turn"));
        Engine.Run(0.6f);
        TheChangeButton.UpdateButtonImageThenAnimating();
        new EndOfMovingChangePanelIn().OnStateExit(ChangePanelAnimator, State, 0);

        // In colour mode the object material becomes fully transparent, while walls, panel icons
        // and basket take disabledColor. The door collider goes off and the Top part's comes on,
        // so only background parts take taps.
        Assert.Equal(0f, ObjectMaterial.color.a);
        Assert.Equal(FuzzyColorValues.disabledColor, CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>().color);
        Assert.False(doorCollider.enabled);
        Assert.True(top.GetComponent<BoxCollider2D>().enabled);
        Assert.True(ChangePanelAnimator.gameObject.activeSelf && ChangePanelAnimator.GetBool("MoveIn"));
        Assert.True(colours.gameObject.activeSelf);
        Assert.True(walls.Get<Animator>().GetBool("MoveIn"));
        Assert.Equal(FuzzyColorValues.disabledColor, Icons[FuzzyName.Wooly].GetComponent<Image>().color);
        Assert.Equal(FuzzyColorValues.disabledColor, Basket.GetComponent<SpriteRenderer>().color);

        // Tapping blue swaps the Top sprite for the one named after room, part and colour number,
        // "Kitchen_Top_" plus (int)Blue. It stores that number in the controller and moves the
        // "Selected" marker from red to blue.
        Tap(blue);
        Assert.Equal("Kitchen_Top_" + (int)FuzzyColor.Blue, top.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((int)FuzzyColor.Blue, game.GetColorOfBackgroundType(BackgroundType.Top));
        Assert.True(blue.transform.GetChild(1).GetComponent<Image>().enabled);
        Assert.False(red.transform.GetChild(1).GetComponent<Image>().enabled);

        // Leaving is two-staged: the walls button moves out first and the panel stays active until
        // the walls button's exit callback runs. Only after the following 0.6 s are colours,
        // colliders and icons restored.
        TapChangeButton();
        Assert.False(walls.Get<Animator>().GetBool("MoveIn"));
        Assert.True(ChangePanelAnimator.gameObject.activeSelf);
        new InExitModeTriggerCallback().OnStateExit(walls.Get<Animator>(), State, 0);
        Engine.Run(0.6f);

        Assert.Equal(FuzzyColorValues.normal, ObjectMaterial.color);
        Assert.Equal(FuzzyColorValues.normal, CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>().color);
        Assert.True(doorCollider.enabled);
        Assert.False(top.GetComponent<BoxCollider2D>().enabled);
        Assert.False(ChangePanelAnimator.gameObject.activeSelf);
        Assert.True(Icons[FuzzyName.Wooly].GetComponent<CanvasGroup>().blocksRaycasts);

        // Back in the hall the Top colour is still the hall's own, not the kitchen's blue.
        Host.GoThroughDoor(RoomName.EntranceHall);
        Assert.Equal(topColourInHall, game.GetColorOfBackgroundType(BackgroundType.Top));
    }

    [Fact]
    public void ActivityButtonShowsForAWhileAndOpensTheActivityUntilExit()
    {
        GameController game = Host.StartIn(RoomName.EntranceHall);
        // The object sits at (2,0,0) with its button as child 0 and its view as child 1, and opens
        // the FuzzyPictures content of the change panel.
        ObjectWithActivity activity = Activities.Build("Picture", GUIController.ChangePanelContent.FuzzyPictures);
        Animator button = activity.transform.GetChild(0).GetComponent<Animator>();
        // One frame lets the new object's start-up run before it is tapped.
        Engine.Step(Host.Frame);

        // The first tap shows the activity button and blocks the doors. After ShowingTime (2 s)
        // plus 0.1 s the button has moved out again and doors are clickable.
        Tap(activity);
        Assert.True(button.GetBool("MoveIn"));
        Assert.False(game.canClickOnDoors);
        Engine.Run(Activities.ShowingTime + 0.1f);
        Assert.False(button.GetBool("MoveIn"));
        Assert.True(game.canClickOnDoors);

        Tap(activity);
        // Dragging the object from (2,0) to (3,0) right after a tap hides the button at once and
        // leaves doors and the change background button clickable.
        Touch.Drag(activity).MoveTo(new Vector2(3f, 0f)).Release();
        Assert.False(button.GetBool("MoveIn"));
        Assert.True(game.canClickOnDoors && game.canClickOnChangeBackgroundButton);

        Activities.Open(activity);
        // Opening an activity goes through the same image update as colour mode, called here by
        // hand.
        TheChangeButton.UpdateButtonImageThenAnimating();
        Assert.True(activity.View().activeSelf);
        // The view is centred at the origin just in front of the room (z −0.05). The positions are
        // compared through ToString, which prints few decimals, so tiny float errors don't fail
        // the check.
        Assert.Equal(new Vector3(0f, 0f, -0.05f).ToString(), activity.View().transform.position.ToString());
        Assert.True(PanelContents[GUIController.ChangePanelContent.FuzzyPictures].gameObject.activeSelf);
        Assert.True(ChangePanelAnimator.GetBool("MoveIn"));
        Assert.Equal(FuzzyColorValues.disabledColor, CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>().color);
        Assert.False(Doors[RoomName.Kitchen].GetComponent<BoxCollider2D>().enabled);
        Assert.False(Icons[FuzzyName.Siena].GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(FuzzyColorValues.disabledColor, Basket.GetComponent<SpriteRenderer>().color);
        // An open activity pauses the Fuzzies: Siena's animator speed drops to 0 and her icon
        // stops taking raycasts.
        Assert.Equal(0f, Fuzzies[FuzzyName.Siena].Animator().speed);

        // The change button closes the activity and undoes every effect checked above, including
        // animator speed back to 1.
        TapChangeButton();

        Assert.False(activity.View().activeSelf);
        Assert.False(ChangePanelAnimator.GetBool("MoveIn"));
        Assert.True(Doors[RoomName.Kitchen].GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(FuzzyColorValues.normal, CurrentRoom.transform.Find("LeftWall").GetComponent<SpriteRenderer>().color);
        Assert.True(Icons[FuzzyName.Siena].GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(1f, Fuzzies[FuzzyName.Siena].Animator().speed);
        Assert.True(game.canClickOnDoors);
    }

    [Fact]
    public void PictureButtonPutsThePictureInTheFrameAndTheRoomRemembersIt()
    {
        GameController game = Host.StartIn(RoomName.LivingRoom);
        // The callback runs after Activities.Build has added the button and view, so the small
        // picture becomes child 2 of the frame and the big picture child 0 of the view.
        ObjectWithActivity frame = Activities.Build("Frame", GUIController.ChangePanelContent.FuzzyPictures, go =>
        {
            GameObject small = Host.Child(go, "SmallPicture", typeof(SpriteRenderer));
            GameObject big = Host.Child(go.transform.GetChild(1).gameObject, "BigPicture", typeof(SpriteRenderer));
            go.Get<FrameWithPicture>().With("_smallPictureSpriteRenderer", small.Get<SpriteRenderer>()).With("_bigPictureSpriteRenderer", big.Get<SpriteRenderer>());
        }, typeof(FrameWithPicture));
        // The picture button carries id 4 and sits in the same FuzzyPictures content the frame
        // opens.
        GameObject pictureButton = Host.Child(PanelContents[GUIController.ChangePanelContent.FuzzyPictures].gameObject, "Picture4",
            typeof(RectTransform), typeof(Image), typeof(Button), typeof(AudioSource), typeof(ChangePictureGUIButton));
        pictureButton.Get<ChangePictureGUIButton>().With("_idForThisPicture", 4);
        Engine.Step(Host.Frame);
        // Before any choice the living room's frame shows picture 2.
        Assert.Equal("smallPicture2", frame.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);

        Activities.Open(frame);
        // With the frame open, one tap sets both sprites to picture 4 and makes 4 the picture id
        // the controller keeps for the current room.
        Tap(pictureButton);

        Assert.Equal("smallPicture4", frame.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("bigPicture4", frame.View().transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(4, game.GetPictureIDForCurrentRoom());
    }
}

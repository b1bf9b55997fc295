/*
 * Tests start-up. Starting in the intro scene leaves the game canvas disabled. Building a second
 * GameController, FuzzyPanelController or IntroTimeline after the first has started leaves each
 * static Instance on the first object.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartingTheFirstSceneLoadsTheIntroWithTheGameCanvasOff()
    {
        Host.StartInIntro();

        Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(IntroTimeline.Instance);
        Assert.False(FuzzyHouseScenes.GameCanvas.enabled);
    }

    [Fact]
    public void ASecondControllerPanelOrTimelineThatWakesLeavesTheFirstInUse()
    {
        GameController game = Host.StartInIntro();
        FuzzyPanelController panel = FuzzyPanelController.Instance;
        IntroTimeline timeline = IntroTimeline.Instance;

        // Each duplicate is built with the components its type is given in the scene, after the
        // first instances are already in place.
        Host.Build("GameController", Vector3.zero, null, typeof(AudioSource), typeof(GameController));
        Host.Build("FuzzyPanel", Vector3.zero, null, typeof(RectTransform), typeof(FuzzyPanelController));
        Host.Build("IntroTimeline", Vector3.zero, null, typeof(AudioSource), typeof(IntroTimeline));

        Assert.Same(game, GameController.Instance);
        Assert.Same(panel, FuzzyPanelController.Instance);
        Assert.Same(timeline, IntroTimeline.Instance);
    }
}

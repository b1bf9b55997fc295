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
}

/*
 * Five xUnit facts cover the Intro scene. The intro parts activate on a timeline with music, and a
 * tap moves on to the entrance hall with its starting Fuzzies. The parents' gate is checked with
 * accepted and refused birth years. Page, link, free-version and store-logo objects are also
 * checked. The gate facts build the gate after the Intro has loaded and judge opened links by
 * Application.lastOpenedURL.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FuzzyHouseScenes;

public class IntroTests
{
    [Fact]
    public void IntroPlaysItsPartsAndMusicThenATapEntersTheEntranceHall()
    {
        GameController game = Host.StartInIntro();
        // Right after loading, part 3 has not activated.
        Assert.False(IntroParts[3].Trigger("Activate"));

        // Running to 0.1 s before part 3's start time shows the parts activating in order: part 2
        // is on, part 3 is still off, and the timeline's music is playing.
        Engine.Run(IntroDelay + IntroStartTime(3) - 0.1f);
        Assert.True(IntroParts[2].Trigger("Activate"));
        Assert.False(IntroParts[3].Trigger("Activate"));
        Assert.True(IntroTimeline.Instance.GetComponent<AudioSource>().isPlaying);

        // A part can also be activated by tapping it, ahead of its time.
        Tap(IntroParts[14]);
        Assert.True(IntroParts[14].Trigger("Activate"));

        Tap(IntroTimeline.Instance);
        Engine.Step(Host.Frame);

        // The hall loads with Siena already in the room (her icon empty, her body shown) and Wooly
        // still in the panel.
        Assert.Equal(RoomName.EntranceHall, game.CurrentRoomName);
        Assert.True(GameCanvas.enabled);
        Assert.True(RoomContents[(int)RoomName.EntranceHall].activeSelf);
        Assert.True(Icons[FuzzyName.Siena].isEmpty);
        Assert.False(Icons[FuzzyName.Wooly].isEmpty);
        Assert.True(Fuzzies[FuzzyName.Siena].transform.GetChild(0).GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// The address given to the gate, checked later against the last opened URL.
    /// </summary>
    private const string GooglePlay = "https://play.google.example/fuzzyhouse";

    /// <summary>The parents' gate of the Intro: its button, the panel with the field, the check and exit buttons.</summary>
    private static ParentsControl BuildParentsGate(ParentsControl.ActionAtCorrectBirthYear action, out Button open)
    {
        // Children are made in the order Check, Exit, BirthYear, Wrong, so EnterYear taps child 0
        // to check and the exit test taps child 1.
        GameObject panel = Host.Build("ParentsControl", Vector3.zero, go =>
        {
            GameObject check = Host.Child(go, "Check", typeof(Button));
            GameObject exit = Host.Child(go, "Exit", typeof(Button));
            Host.Child(go, "BirthYear", typeof(InputField));
            Host.Child(go, "Wrong", typeof(Animator));
            go.Get<ParentsControl>()
                .With("_thisCheckButton", check.Get<Button>())
                .With("_exitButton", exit.Get<Button>())
                .With("_thisActionAfterCorrectBirthYear", action)
                .With("_urlLinkToGooglePlay", GooglePlay);
        }, typeof(ParentsControl));
        GameObject button = Host.Build("ParentsButton", Vector3.zero,
            go => go.Get<OpenParentControlPanel>().With("_thisParentControlPanel", panel.Get<ParentsControl>()),
            typeof(Button), typeof(OpenParentControlPanel));
        // One frame lets both objects start up; after it the gate panel is inactive until its
        // button is tapped.
        Engine.Step(Host.Frame);
        open = button.Get<Button>();
        return panel.Get<ParentsControl>();
    }

    /// <summary>Starts in the Intro with the parents' gate and taps its button open.</summary>
    private static ParentsControl OpenParentsGate(ParentsControl.ActionAtCorrectBirthYear action)
    {
        Host.StartInIntro();
        ParentsControl gate = BuildParentsGate(action, out Button open);
        Tap(open);
        Engine.Step(Host.Frame);
        return gate;
    }

    private static void EnterYear(ParentsControl gate, string year)
    {
        // The year is written straight into the field, then the check button is tapped.
        gate.GetComponentInChildren<InputField>().text = year;
        Tap(gate.transform.GetChild(0));
    }

    [Fact]
    public void ParentsGateOpensTheLinkForAGrownUpAndExitAllowsTapsAgain()
    {
        GameController game = Host.StartInIntro();
        ParentsControl gate = BuildParentsGate(ParentsControl.ActionAtCorrectBirthYear.OpenPlatformStore, out Button open);
        Assert.False(gate.gameObject.activeSelf);

        Tap(open);
        Engine.Step(Host.Frame);
        Assert.True(gate.gameObject.activeSelf);
        // While the gate is open a tap on the timeline does not leave the Intro scene.
        Tap(IntroTimeline.Instance);
        Engine.Step(Host.Frame);
        Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // 1900 is accepted: the configured address is opened and the field is cleared.
        EnterYear(gate, "1900");
        Assert.Equal(GooglePlay, Application.lastOpenedURL);
        Assert.Equal(string.Empty, gate.GetComponentInChildren<InputField>().text);

        // Exit hides the gate and lets the timeline take taps again.
        Tap(gate.transform.GetChild(1));
        Assert.False(gate.gameObject.activeSelf);
        Assert.True(IntroTimeline.Instance.canClickToFuzzyHouse);
    }

    [Fact]
    public void ParentsGateWithTheWebsiteSettingOpensTheWebsite()
    {
        ParentsControl gate = OpenParentsGate(ParentsControl.ActionAtCorrectBirthYear.OpenFuzzyWebsite);

        // With the current year as Y, Y−14 is accepted. With the website setting the gate opens
        // its own website address rather than the configured one.
        EnterYear(gate, (DateTime.Today.Year - 14).ToString());

        Assert.Equal("http://www.playroom.example", Application.lastOpenedURL);
    }

    [Fact]
    public void ParentsGateRefusesAWrongBirthYear()
    {
        ParentsControl gate = OpenParentsGate(ParentsControl.ActionAtCorrectBirthYear.OpenPlatformStore);
        Animator wrong = gate.GetComponentInChildren<Animator>();

        // Refused inputs include Y−13, 1899, an empty string and text that is no number. Together
        // with the accepted 1900 and Y−14, the edges of the accepted range lie between those
        // pairs.
        foreach (string year in new[] { (DateTime.Today.Year - 13).ToString(), "1899", "", "abc" })
        {
            // The trigger is reset first so each input is judged on its own; each refusal sets
            // "Show" again and clears the field.
            wrong.ResetTrigger("Show");
            EnterYear(gate, year);

            Assert.True(wrong.GetBool("Show"), year);
            Assert.Equal(string.Empty, gate.GetComponentInChildren<InputField>().text);
        }
        Assert.Null(Application.lastOpenedURL);
    }

    [Fact]
    public void PageAndLinkButtonsAndTheFreeVersionSigns()
    {
        Host.StartInIntro();
        GameObject page = Host.Build("InfoPage", Vector3.zero, null);
        GameObject pageButton = Host.Build("InfoButton", Vector3.zero,
            go => go.Get<EnableGUIPage>().With("_thisPageCanvas", page), typeof(Button), typeof(EnableGUIPage));
        GameObject link = Host.Build("Link", Vector3.zero,
            go => go.Get<URLLinkButton>().With("_linkToURL", "https://fuzzyhouse.example/privacy"), typeof(Button), typeof(URLLinkButton));
        GameObject freeSign = Host.Build("FreeVersion", Vector3.zero, null, typeof(ShowOnlyInFreeVersion));
        Sprite googlePlay = Art("googlePlay");
        GameObject store = Host.Build("StoreLogo", Vector3.zero,
            go => go.Get<ShowStoreBasedOnPlatform>().With("_appStore", Art("appStore")).With("_googlePlayStore", googlePlay),
            typeof(Image), typeof(ShowStoreBasedOnPlatform));
        Engine.Step(Host.Frame);
        Assert.False(page.activeSelf);

        // The flag is cleared first so the assert after the taps proves that opening the page sets
        // it back.
        IntroTimeline.Instance.canClickToFuzzyHouse = false;
        Tap(pageButton);
        Tap(link);

        Assert.True(page.activeSelf);
        Assert.True(IntroTimeline.Instance.canClickToFuzzyHouse);
        Assert.Equal("https://fuzzyhouse.example/privacy", Application.lastOpenedURL);
        // The free-version sign stays active, and the store logo takes the sprite given as
        // _googlePlayStore.
        Assert.True(freeSign.activeSelf);
        Assert.Same(googlePlay, store.Get<Image>().sprite);
    }
}

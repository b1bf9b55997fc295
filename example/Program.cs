/*
 * Drives one short run of the game from outside and prints the game's state after each step. It
 * starts the game and steps frames, lets the intro play out, taps the intro, then taps the door to
 * the Kitchen and finishes its opening. FuzzyHouseScenes builds the scenes and sends the touches,
 * and Engine advances time. After each step, Report shows the scene, the rooms, each Fuzzy's
 * placement and icon, and then either the intro parts or the room's doors.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the first scene, runs frames, and does what a child does first — waits for the intro,
/// taps it to enter the house, walks through a door — printing what happened after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        FuzzyHouseScenes.StartGame();
        Engine.Step(0.02f);
        Engine.Step(0.02f);
        Report("started");

        // The time given is 1 + 0.5 × 15 + 0.1 = 8.6 s, a little past the moment part 14, the last
        // of the 15 intro parts, is due after the delay.
        Engine.Run(FuzzyHouseScenes.IntroDelay + FuzzyHouseScenes.IntroStartTime(14) + 0.1f);
        Report("after the intro played");

        FuzzyHouseScenes.Tap(IntroTimeline.Instance);
        Engine.Step(0.02f);
        Report("tapped the intro");

        Door door = FuzzyHouseScenes.Doors[RoomName.Kitchen];
        FuzzyHouseScenes.Tap(door);
        Console.WriteLine("tapped the door to the Kitchen: Open = " + door.GetComponent<Animator>().GetBool("Open"));
        // The Animator here only records the Open flag and plays nothing, so DoorHasOpen is called
        // by hand before the next frame runs.
        door.DoorHasOpen();
        Engine.Step(0.02f);
        Report("the door has opened");
    }

    /// <summary>
    /// Prints one block of state, with Time.time given to two decimals, such as "8.64".
    /// </summary>
    private static void Report(string step)
    {
        GameController game = GameController.Instance;
        Console.WriteLine("== " + step + " (t = " + Time.time.ToString("F2") + " s)");
        Console.WriteLine("   scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name
            + ", current room " + game.CurrentRoomName + ", last room " + game.LastRoomName
            + ", game canvas " + (FuzzyHouseScenes.GameCanvas.enabled ? "on" : "off"));
        foreach (var pair in FuzzyHouseScenes.Fuzzies)
        {
            Console.WriteLine("   " + pair.Key + ": placed in " + game.GetPlacementOfFuzzy(pair.Key)
                + ", icon " + (FuzzyHouseScenes.Icons[pair.Key].isEmpty ? "empty" : "filled"));
        }
        // Which list is printed depends on whether an IntroTimeline instance exists at the time of
        // the report.
        if (IntroTimeline.Instance != null)
        {
            // A part counts as activated only when its Animator's Activate flag reads true; a flag
            // that was never set reads false.
            int active = FuzzyHouseScenes.IntroParts.Count(p => p.GetComponent<Animator>().GetBool("Activate"));
            Console.WriteLine("   intro parts activated: " + active + " of " + FuzzyHouseScenes.IntroParts.Count
                + ", music " + (IntroTimeline.Instance.GetComponent<AudioSource>().isPlaying ? "playing" : "silent"));
        }
        else
        {
            Console.WriteLine("   doors to: " + string.Join(", ", FuzzyHouseScenes.Doors.Select(d =>
                d.Key + (d.Value.GetComponent<Animator>().GetBool("Open") ? " (open)" : " (closed)"))));
        }
    }
}

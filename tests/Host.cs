using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The game keeps statics: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests do as the host does: start the game, walk to a room, drag, drop and trigger.</summary>
public static class Host
{
    public const float Frame = 0.02f;

    /// <summary>Starts the game and runs the frames that load the Intro.</summary>
    public static GameController StartInIntro()
    {
        GameController game = FuzzyHouseScenes.StartGame();
        Engine.Step(Frame);
        Engine.Step(Frame);
        return game;
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the scripts keep static state: one test at a time, each on a fresh level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test plays the level from its start with keys, as a player would, through the example's host.
public abstract class Partida
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own host and level.
    /// </summary>
    protected readonly Host host = new Host();
    protected Level level => host.level;

    protected void Play(params string[] commands)
    {
        foreach (var command in commands)
            host.Command(command);
    }

    /// <summary>
    /// Only exact "sound " lines count, one per clip played.
    /// </summary>
    protected static int Played(string sound) => Engine.log.Count(line => line == "sound " + sound);
    protected static Vector3 At(GameObject item) => item.transform.position;
    /// <summary>
    /// The tolerance is 0.05 either way.
    /// </summary>
    protected static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.05f, expected + 0.05f);
}

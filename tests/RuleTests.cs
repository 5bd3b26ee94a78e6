/*
 * Checks the limits the job tests rely on: the ray's mana threshold, restarting an interrupted
 * weave, time standing still while paused and the spider picking the nearer player.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Partida
{
    [Fact]
    public void WithoutEnoughManaTheRayDoesNotFire()
    {
        // 700 steps of E drain mana until the ray stops; a fresh E then still cannot fire, with
        // mana left between 1 and 19.
        Play("E 700");
        Assert.False(level.rayo.activeSelf);
        Play("1", "E");
        Assert.False(level.rayo.activeSelf);
        Assert.InRange(level.mana.mana, 1, 19);
    }

    [Fact]
    public void LettingGoOfEBeforeTheWeaveIsDoneStartsItOver()
    {
        // Two 60-step holds split by a release do not build the bridge; 45 more complete 105 held
        // at once.
        Play("Z", "D 40", "E 60", "5", "E 60");
        Assert.False(level.puente.activeSelf);
        Play("E 45");
        Assert.True(level.puente.activeSelf);
    }

    [Fact]
    public void WhilePausedTimeStandsStill()
    {
        Play("E", "Escape", "2");
        float time = Time.time, mana = level.mana.mana;
        Play("D 50");
        // Paused, Time.time, mana and position stay put even with D held.
        Assert.Equal(time, Time.time);
        Assert.Equal(mana, level.mana.mana);
        Near(0, At(level.nene).x);
        Play("Escape", "D 50");
        Near(1, At(level.nene).x);
    }

    [Fact]
    public void TheSpiderChasesTheNearestPlayer()
    {
        Play("Z", "D 275", "120");
        // Jacinta walked up to the spider is nearer than the boy left at the start, so she is
        // bitten.
        Assert.Equal(1, Played("DañoAbuela"));
        Assert.Equal(0, Played("DañoNiño"));
    }
}

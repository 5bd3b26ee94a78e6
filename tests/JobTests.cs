using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of ../shared/JOBS.md.
public class JobTests : Partida
{
    [Fact]
    public void ZOrTabSwitchesWhoMovesAndTheCameraFollowsThem()
    {
        Play("Z", "D 50");
        Near(1, At(level.jacinta).x);
        Near(0, At(level.nene).x);
        // The camera's z depends on who it follows: -0.75 with Jacinta, -0.25 with the boy, as
        // checked again after Tab.
        Near(-0.75f, At(level.camara).z);
        // Tab hands control back, so the next D moves the boy while Jacinta keeps the x she
        // reached.
        Play("Tab", "D 50");
        Near(1, At(level.nene).x);
        Near(1, At(level.jacinta).x);
        Near(-0.25f, At(level.camara).z);
    }

    [Fact]
    public void WalkingTurnsTowardTheMoveAndRunningIsFaster()
    {
        Play("D 50");
        Near(1, At(level.nene).x);
        // An euler y of 90 faces +x, the way D moved; 270 below faces -x.
        Near(90, level.nene.transform.eulerAngles.y);
        Play("A,LeftShift 50");
        // The same 50 steps with LeftShift carry the boy 1.7 back, from x 1 to -0.7, against 1 for
        // walking, which shows running is faster.
        Near(-0.7f, At(level.nene).x);
        Near(270, level.nene.transform.eulerAngles.y);
    }

    [Fact]
    public void SpaceJumpsFromTheGroundAndTheFallLands()
    {
        Play("Space 15");
        // Mid-jump after 15 steps: above 0.5 and no Landing sound yet.
        Assert.True(At(level.nene).y > 0.5f);
        Assert.Equal(0, Played("Landing"));
        Play("50");
        // The fall settles at about 0.15, not 0, and Landing plays exactly once.
        Near(0.15f, At(level.nene).y);
        Assert.Equal(1, Played("Landing"));
    }

    [Fact]
    public void TouchingALanitaCountsItShowsItAndRemovesIt()
    {
        // Taken before the touch because the last assertion needs a destroyed object to compare
        // equal to null.
        var lanita = Engine.Objects.First(o => o.CompareTag("Lanita"));
        Play("D 60");
        Assert.Equal(1, Mov.lanitas);
        Assert.Equal("1", level.nene.GetComponent<Mov>().TXTlana.text);
        Assert.True(lanita == null);
    }

    [Fact]
    public void TheCameraFollowsAndShowsTheEffectWhileTheBushHidesTheBoy()
    {
        Play("D 110");
        // At 110 steps right the boy is in the bush and the effect is on; 70 more steps plus 20
        // idle take him out and turn it off.
        Assert.True(level.efecto.activeSelf);
        Play("D 70", "20");
        Assert.False(level.efecto.activeSelf);
        // Out of the bush the camera sits over the boy: same x, 0.28 lower in y, at z -0.25.
        Near(At(level.nene).x, At(level.camara).x);
        Near(At(level.nene).y - 0.28f, At(level.camara).y);
        Near(-0.25f, At(level.camara).z);
    }

    [Fact]
    public void TheRayCostsManaDrainsItWhileHeldAndStopsOnRelease()
    {
        var animator = level.nene.GetComponent<Animator>();
        Play("E 11");
        Assert.True(level.rayo.activeSelf && animator.GetBool("Attack"));
        // After 11 steps of E mana already lies between 78 and 79.5, the firing cost plus the
        // drain while held.
        Assert.InRange(level.mana.mana, 78, 79.5f);
        Play("50");
        Assert.False(level.rayo.activeSelf || animator.GetBool("Attack"));
        // Released, mana climbs back into 82 to 85, so it refills while the ray is off.
        Assert.InRange(level.mana.mana, 82, 85);
        // The slider may trail the mana value by up to 0.5 but never passes it.
        Assert.InRange(level.mana.visualMana.value, level.mana.mana - 0.5f, level.mana.mana);
    }

    [Fact]
    public void JacintaWeavesTheBridgeHoldingEAtTheTela()
    {
        var tejer = level.jacinta.GetComponent<Tejer>();
        Play("Z", "D 40");
        Assert.True(level.cartel.activeSelf);
        Assert.Equal(1, Played("AlertaTejer"));
        // After D 40 she stands near 0.8 (50 steps give 1); holding E with D keeps her there while
        // the line reaches its full z scale of 1 and the bridge is still off.
        Play("E,D 50");
        Near(0.8f, At(level.jacinta).x);
        Near(1, tejer.line.localScale.z);
        Assert.False(level.puente.activeSelf);
        // 55 more steps of E, 105 held in all, finish the weave: bridge on, PuenteListo once, sign
        // off.
        Play("E 55");
        Assert.True(level.puente.activeSelf);
        Assert.Equal(1, Played("PuenteListo"));
        Assert.False(level.cartel.activeSelf);
    }

    [Fact]
    public void MovingAgainstTheBridgeLiftsJacinta()
    {
        // The weave above, then 45 steps into the bridge raise her above 0.25.
        Play("Z", "D 40", "E 105", "D 45");
        Assert.True(At(level.jacinta).y > 0.25f);
    }

    [Fact]
    public void TheSpiderBitesTheBoyAndTheRayKillsIt()
    {
        var enemigo = level.arana.GetComponent<Ohmyenemy>();
        // 275 steps right reach the spider; 120 idle steps let it bite the boy, leaving health in
        // 70 to 75.
        Play("D 275", "120");
        Assert.InRange(level.vida.vidaPlayer, 70, 75);
        Assert.Equal(1, Played("DañoNiño"));
        Assert.True(level.nene.GetComponent<Animator>().GetBool("daño"));
        // 150 steps of ray take its health to zero or below; death freezes its Rigidbody, and 50
        // more steps destroy it.
        Play("E 150");
        Assert.True(enemigo.enemigo_vida <= 0);
        Assert.Equal(1, Played("ArañaMuerte"));
        Assert.True(level.arana.GetComponent<Animator>().GetBool("muerte"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, level.arana.GetComponent<Rigidbody>().constraints);
        Play("50");
        Assert.True(level.arana == null);
    }

    [Fact]
    public void TheKilledSpiderLeavesYarnThatCounts()
    {
        Play("D 275", "E 100");
        // The kill drops one Lanita beyond x 5; walking and W onto it bring the count to 3 with
        // those met on the way.
        Assert.Single(Engine.Objects, o => o.CompareTag("Lanita") && At(o).x > 5);
        Play("D 26", "W 15");
        Assert.Equal(3, Mov.lanitas);
    }

    [Theory]
    [InlineData("", "MuerteNiño")]
    [InlineData("Z", "MuerteAbuela")]
    public void AtNoHealthTheActiveCharacterDiesWithItsSoundAndGameOverLoadsTwoSecondsLater(string cambio, string muerte)
    {
        // Z first makes Jacinta the active one, so she is the one expected to die.
        var jugador = cambio == "Z" ? level.jacinta : level.nene;
        Play(cambio, "D 275");
        // Single steps until the log holds Game over, capped at 1000 so a run that never reaches
        // it fails on the asserts instead of looping forever.
        for (int i = 0; i < 1000 && !Engine.log.Contains("Game over!"); i++)
            Play("1");
        Assert.True(jugador.GetComponent<Animator>().GetBool("muerte"));
        Assert.False(jugador.GetComponent<Mov>().enabled);
        Assert.Equal(1, Played(muerte));
        // Exactly one death sound of either kind: only the active character dies.
        Assert.Equal(1, Played("MuerteNiño") + Played("MuerteAbuela"));
        Play("D 95");
        // With Mov disabled, D no longer moves the dead player, who stays at 5.5, and no scene is
        // requested yet.
        Near(5.5f, At(jugador).x);
        Assert.Null(SceneManager.requested);
        Play("10");
        Assert.Equal("GameOver", SceneManager.requested);
        Assert.InRange(level.vida.VidaVisual.value, level.vida.vidaPlayer - 0.3f, level.vida.vidaPlayer);
    }

    [Fact]
    public void EscapeOpensAndClosesThePauseMenuAndItsButtonsWork()
    {
        Play("Escape", "5");
        Assert.True(level.menuPausa.activeSelf);
        // Pausing sets timeScale to 0; resuming, by Escape or the Reanudar button, sets it back to
        // 1.
        Assert.Equal(0, Time.timeScale);
        Play("Escape", "1");
        Assert.False(level.menuPausa.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play("Escape", "5", "click Pausa Reanudar", "1");
        Assert.False(level.menuPausa.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play("click Pausa irEscenaMenu 0");
        // irEscenaMenu with 0 goes through the build-index LoadScene, so the request is recorded
        // as the text "0".
        Assert.Equal("0", SceneManager.requested);
        Play("click Pausa Salir");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuButtonsLoadTheNamedSceneAndQuitWithTimeRunning()
    {
        Play("Escape", "5", "click cambioescena CargarScena Bosque");
        Assert.Equal("Bosque", SceneManager.requested);
        Play("click cambioescena Salir");
        // Salir pressed while paused must still leave timeScale at 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EnteringTheEndLoadsTheSceneItNames()
    {
        // Running right for 450 steps reaches the end, which names Nivel2.
        Play("D,LeftShift 450");
        Assert.Equal("Nivel2", SceneManager.requested);
    }

    [Fact]
    public void FootstepsPlayTheirClipsThrottled()
    {
        Play("D 150");
        // Footsteps are spaced out: 150 walking steps give 4 PlayerMove plays, 40 running steps 3
        // PlayerRun plays, and at most one object named Sound remains.
        Assert.Equal(4, Played("PlayerMove"));
        Play("D,LeftShift 40");
        Assert.Equal(3, Played("PlayerRun"));
        Assert.InRange(Engine.Objects.Count(o => o.name == "Sound"), 0, 1);
    }

    [Fact]
    public void TheSignFacesTheCamera()
    {
        Play("Z", "D 40");
        var toCamera = (At(level.camara) - At(level.cartel)).normalized;
        // A dot product above 0.999 allows at most about 2.6 degrees between the sign's forward
        // and the direction to the camera.
        Assert.True(Vector3.Dot(level.cartel.transform.forward, toCamera) > 0.999f);
    }
}

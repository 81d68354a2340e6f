// Enemies, losing, the final chase, winning, the editor shortcuts, the sign and the fan.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : Session
{
    /// <summary>
    /// Half a second must carry the chaser 1.4 to 2 units toward lower z, and the animId 1 line
    /// marks its chase animation. Three seconds later, the knock from Vault A's disuader and animId
    /// 0 show it was turned back, and it must stand between z 18.7 and 19.
    /// </summary>
    [Fact]
    public void ChaserChasesWithin12UnitsAndIsTurnedAwayAtAClosedVault()
    {
        ChaserOn();
        var chaser = Find("Chaser");
        chaser.position = new Vector3(0, 0, 27);
        Do("wait 0.5");
        Assert.InRange(chaser.position.z, 25, 25.6f);
        Assert.True(Saw("Chaser model animator animId = 1"));
        Do("wait 3");
        Assert.True(Saw("Vault A disuader plays knock") && Saw("Chaser model animator animId = 0"));
        Assert.InRange(chaser.position.z, 18.7f, 19);
    }

    [Fact]
    public void ChaserDrawsItsRoamSpotAgain()
    {
        ChaserOn();
        // The player is put 100 units away on z, out of reach. After 20 seconds the chaser is
        // expected to have drawn a new roam spot and walked from x 40 to below z -5.
        Find("Chaser").position = new Vector3(40, 0, 0);
        Player.position = new Vector3(40, 0, -100);
        Do("wait 20");
        Assert.True(Find("Chaser").position.z < -5);
    }

    [Fact]
    public void BlockersTurnTowardThePlayerAndTeleportToFreeWaypoints()
    {
        Start(true);
        Do("click Start", "wait 0.1");
        var (grandma, raisin) = (Find("Grandma"), Find("Raisin"));
        // The forward vectors are taken after the first 0.1 s so that the next half second of
        // turning can be measured as an angle. About 7 degrees for Grandma and 10 for Raisin over
        // 25 steps of 0.02 s comes to roughly 0.28 and 0.4 degrees a step.
        var (g, r) = (grandma.forward, raisin.forward);
        Do("wait 0.5");
        Assert.InRange(Angle(g, grandma.forward), 6.5f, 7.5f);
        Assert.InRange(Angle(r, raisin.forward), 9.5f, 10.5f);
        Do("wait 0.5");
        // After a full second both blockers have teleported. The occupied waypoints must be
        // exactly those at z 8 and 44, in that order, each blocker must stand on one of them, and
        // there must be one particle object per teleport.
        var taken = Object.FindObjectsOfType<occupied>();
        Assert.Equal(new[] { 8f, 44f }, taken.Where(o => o.isOccupied).Select(o => o.transform.position.z));
        Assert.Contains(grandma.position.z, new[] { 8f, 44f });
        Assert.Contains(raisin.position.z, new[] { 8f, 44f });
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Teleport particles"));
    }

    [Fact]
    public void BlockersStayWithNoFreeWaypoint()
    {
        Start(true);
        Do("click Start", "wait 0.1");
        // Every waypoint is marked occupied, which leaves no target, so both blockers must still
        // stand at their starting z of 20 and 32 after 10 seconds.
        foreach (var o in Object.FindObjectsOfType<occupied>()) o.isOccupied = true;
        Do("wait 10");
        Assert.Equal(20f, Find("Grandma").position.z);
        Assert.Equal(32f, Find("Raisin").position.z);
    }

    [Fact]
    public void CaughtPlayerSeesTheJumpscareAndTheGameRestarts()
    {
        StartGame();
        var grandma = Find("Grandma");
        grandma.position = new Vector3(0, 0, 2);
        // Escape pressed just after the catch must not open the pause menu, and the controller
        // stays off while the jumpscare plays.
        Do("wait 0.1", "key Escape");
        foreach (var line in new[] { "Grandma model off", "Grandma jumpscare on", "Jumpscare camera on", "JUMPSCARE plays granny scream", "Jumpscare image on" })
            Assert.True(Saw(line), line);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        Assert.False(Saw("Pause menu on"));
        // A second LoseGame call, here with 1, must not start Raisin's jumpscare over the running
        // one, and Grandma must not move.
        GAME.instance.LoseGame(1);
        Do("wait 3.8");
        Assert.False(Saw("Raisin jumpscare on"));
        Assert.Equal(new Vector3(0, 0, 2).ToString(), grandma.position.ToString());
        // The scene unload must come after 3.8 s of further waiting but by 4.0 s, and a second
        // load of SampleScene shows the restart.
        Assert.False(Saw("scene SampleScene unloaded"));
        Do("wait 0.2");
        Assert.True(Saw("scene SampleScene unloaded"));
        Do("wait 1");
        Assert.Equal(2, Count("scene SampleScene loaded"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void ClosedVaultBetweenSavesThePlayer()
    {
        StartGame();
        LeaveOffice();
        Do("key W 0.3");
        // Grandma is put 2.3 units ahead on z, past the still-closed Vault A, and no jumpscare may
        // follow.
        Find("Grandma").position = Player.position + new Vector3(0, 0, 2.3f);
        Do("wait 0.1");
        Assert.False(Saw("jumpscare on"));
    }

    [Fact]
    public void FinalChaseEndsInTheWinAndTheCredits()
    {
        Start();
        // The first 14 steps of the shared Walk route must leave the end scares on, both vaults
        // open and the chaser at speed 5.3.
        Do(Walk[..14]);
        Do("wait 0.1");
        Assert.True(Saw("End scares on") && Saw("Main vault plays vault open") && Saw("Vault B plays vault open"));
        Assert.Equal(5.3f, Find("Chaser").GetComponent<NavMeshAgent>().speed);
        // Steps 14 and 15 finish the chase: each listed line must appear, and the main vault must
        // end up locked.
        Do(Walk[14..16]);
        foreach (var line in new[] { "Big raisin plays big raisin talk", "Poof on", "Big raisin destroyed", "Gong plays gong", "End scares off",
            "Main vault plays vault close", "Chase music animator fadeout" })
            Assert.True(Saw(line), line);
        Assert.True(Find("Main vault").GetComponent<vaultDoor>().locked);
        Do(Walk[16..19]);
        Assert.True(Saw("Win screen on") && Saw("plays win"));
        // The switch to the menu and the credits must land between 6.9 and 7.1 s after the win,
        // and it must leave the cursor free.
        Do("wait 6.9");
        Assert.False(Saw("scene SampleScene unloaded"));
        Do("wait 0.2");
        Assert.True(Saw("scene SampleScene unloaded") && Saw("scene MainMenu loaded") && Saw("scene Credits loaded"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void ChaseLockWarpsAFarChaser()
    {
        Start();
        Do(Walk[..13]);
        // The chaser is moved to x 40 just before step 13 runs, and it must then end within 2
        // units of (-14, 0, 30), so the chase lock has warped it.
        Find("Chaser").position = new Vector3(40, 0, 0);
        Do(Walk[13]);
        Assert.True(Vector3.Distance(new Vector3(-14, 0, 30), Find("Chaser").position) < 2);
    }

    [Fact]
    public void EditorShortcutsWorkOnlyInTheEditor()
    {
        Start();
        // In this first run, F1, F3 and F4 must do nothing: the chocolate stays at z 25, and there
        // is no jumpscare or win. In the StartGame run below, the same keys act.
        Do("wait 2.1", "key Space", "wait 0.1", "click Start", "wait 1.5", "key F1", "key F3", "key F4");
        Assert.Equal(25f, Find("Chocolate").position.z);
        Assert.False(Saw("jumpscare on") || Saw("Win screen on"));
        StartGame();
        Do("key F1");
        Assert.Equal(3f, Find("Chocolate").position.z);
        Do("key F2");
        // F2 pressed right after the start is expected to log a NullReferenceException from
        // PLAYER.Update. After 0.3 s of walking, F2, F3 and F4 remove the chaser, show its
        // jumpscare and show the win screen.
        Assert.True(Saw("NullReferenceException in PLAYER.Update"));
        Do("key W 0.3", "key F2", "key F3", "key F4");
        Assert.True(Saw("Chaser destroyed") && Saw("Chaser jumpscare on") && Saw("Win screen on"));
    }

    [Fact]
    public void SignFacesAbovePlayerAndFanTurns()
    {
        StartGame();
        Do("show Sign", "show Fan");
        // The facing (-0.32, 0, -0.95) is (-1, 0, -3) divided by √10. The sign therefore looks 1
        // unit down x and 3 down z while staying at its own height of 2, which puts its target
        // above the player.
        Assert.True(Saw("Sign on at (2.00, 2.00, 6.00) facing (-0.32, 0.00, -0.95)"));
        var fan = Find("Fan").forward;
        Do("wait 1");
        // (z, 0, -x) is the old forward turned 90 degrees about y; for example, (0, 0, 1) becomes
        // (1, 0, 0). The fan must therefore turn a quarter circle in one second, or that plus
        // whole turns.
        Assert.Equal(new Vector3(fan.z, 0, -fan.x).ToString(), Find("Fan").forward.ToString());
    }

    /// <summary>
    /// The dot product of two unit vectors gives the cosine. It is capped at 1 so that rounding
    /// just above 1 cannot make Acos return NaN, and the result is converted to degrees.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) => System.MathF.Acos(System.Math.Min(1, a.x * b.x + a.y * b.y + a.z * b.z)) * 180 / System.MathF.PI;
}

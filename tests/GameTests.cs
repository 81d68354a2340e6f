// The game scene: the player, Mr. Krabs, the chocolate, the vault doors and pausing.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Session
{
    [Fact]
    public void StartLeavesTheMenuForTheGame()
    {
        Start(true);
        // Starting with Start(true) and waiting briefly, the Start button must swap MainMenu for
        // SampleScene and lock the cursor.
        Do("wait 0.1", "click Start", "wait 0.1");
        Assert.True(Saw("scene MainMenu unloaded") && Saw("scene SampleScene loaded"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void IntroGivesTheLanternThenTheFirstBrief()
    {
        StartGame();
        Assert.True(Saw("Lantern on") && Saw("Krabs door collider off"));
        Assert.False(Saw("Mission text"));
        Do("wait 1.6");
        Assert.True(Saw("Mission text text \"go down and talk with mr. krabs.\""));
        // The brief shows at 1.6 s. It must not have closed by 4.4 s but must have closed by 4.7
        // s, and it must be destroyed by 6.7 s, when the Krabs door collider is already off.
        Do("wait 2.8");
        Assert.False(Saw("Mission brief animator close"));
        Do("wait 0.3");
        Assert.True(Saw("Mission brief animator close"));
        Do("wait 2");
        Assert.True(Saw("Mission brief destroyed"));
        Assert.False(Find("Krabs door").GetComponent<door_krabsOffice>().collider_closed.activeSelf);
    }

    [Fact]
    public void PlayerWalksTurnsJumpsAndSways()
    {
        StartGame();
        Do("key W 0.5");
        Assert.InRange(Player.position.z, 5.6f, 6.1f);
        // The 45 mouse units must turn the camera to face +x to two decimals, so half a second of
        // sprinting carries the player 2.7 to 3.1 units along x.
        Do("mouse 45 0", "key W+LeftShift 0.5");
        Assert.Equal(1f, Find("Camera").forward.x, 2);
        Assert.InRange(Player.position.x, 2.7f, 3.1f);
        Assert.True(Saw("Player plays step"));
        Do("key Space", "wait 0.1");
        var height = Player.position.y;
        // A second Space pressed in the air must lift the player more than 0.5 above the height of
        // the first jump. One second later the player is back at exactly y 0, because the stub's
        // controller clamps at the ground plane.
        Do("key Space", "wait 0.1");
        Assert.True(height > 0.5f && Player.position.y > height + 0.5f);
        Assert.True(Saw("Click sound plays click"));
        Do("wait 1");
        Assert.Equal(0f, Player.position.y);
        Do("mouse 10 0");
        // A mouse move must sway the lantern below x -0.005, and within a second it must settle
        // back to 0 to three decimals.
        Assert.True(Find("Lantern").localPosition.x < -0.005f);
        Do("wait 1");
        Assert.Equal(0f, Find("Lantern").localPosition.x, 3);
    }

    [Fact]
    public void DialogueFreezesThePlayerAndSpaceAdvancesIt()
    {
        StartGame();
        // Space before reaching Mr. Krabs opens no dialogue. After 0.6 s of walking the dialogue
        // starts, and Escape during it must not pause.
        Do("key Space");
        Assert.False(Saw("Dialogue text"));
        Do("key W 0.6", "key Escape");
        Assert.True(Saw("Dialogue screen animator enter") && Saw("Mr. Krabs plays krabs voice 1"));
        Assert.Equal("Krabs line 1", Find("Dialogue text").GetComponent<Text>().text);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        Assert.False(Saw("Pause menu on"));
        Do("key Space", "key Space");
        Assert.Equal("Krabs line 3", Find("Dialogue text").GetComponent<Text>().text);
        Do("key Space");
        Assert.True(Saw("Dialogue screen animator exit"));
        Assert.True(Player.GetComponent<PlayerController>().enabled);
        Do("key Escape");
        Assert.True(Saw("Pause menu on"));
        Assert.False(Saw("Win screen on"));
    }

    [Fact]
    public void LeavingTheOfficeClosesTheDoorAndRemindsOfTheChocolate()
    {
        StartGame();
        LeaveOffice();
        Assert.True(Saw("Krabs door collider on"));
        Assert.Equal(1, Count("find the chocolate bar."));
        // The chocolate reminder shows once on leaving the office and must repeat once more within
        // 30 seconds.
        Do("wait 30");
        Assert.Equal(2, Count("find the chocolate bar."));
    }

    [Fact]
    public void NoReminderOnceTheChocolateIsHeld()
    {
        ChaserOn();
        Assert.True(Saw("Chocolate in hand on"));
        // ChaserOn is expected to leave the chocolate in hand, and then no reminder may follow in
        // 30 seconds.
        Do("wait 30");
        Assert.Equal(1, Count("find the chocolate bar."));
    }

    [Fact]
    public void VaultDoorOpensAndClosesNearThePlayer()
    {
        StartGame();
        LeaveOffice();
        var prompt = Find("Vault A prompt").GetComponent<TextMesh>();
        Assert.Equal("", prompt.text);
        Do("key W 0.3");
        Assert.Equal("press \n SPACE", prompt.text);
        // The open sound comes within 2.9 s, but the collider turns off only by 3.0 s. By then the
        // door has risen to a local y of 2.3 to 2.4, which lets the player pass beyond z 18.5.
        Do("key Space", "wait 2.9");
        Assert.True(Saw("Vault A plays vault open"));
        Assert.False(Saw("Vault A collider off"));
        Do("wait 0.1");
        Assert.True(Saw("Vault A collider off") && Saw("Vault A disuader off"));
        Assert.InRange(Find("Vault A door").localPosition.y, 2.3f, 2.4f);
        Do("key W 0.3");
        Assert.True(Player.position.z > 18.5f);
        Do("key Space");
        Assert.True(Saw("Vault A plays vault close") && Saw("Vault A collider on"));
    }

    [Fact]
    public void BusyOrLockedVaultIgnoresInput()
    {
        StartGame();
        LeaveOffice();
        // A Space one second into the opening is ignored, so nothing closes. The later Space
        // closes the door, and once it is locked a further Space neither reopens it nor shows the
        // prompt.
        Do("key W 0.3", "key Space", "wait 1", "key Space");
        Assert.False(Saw("vault close"));
        Do("wait 2.1", "key Space", "wait 0.6");
        Find("Vault A").GetComponent<vaultDoor>().locked = true;
        Do("wait 0.1", "key Space", "wait 0.1");
        Assert.Equal(1, Count("Vault A plays vault open"));
        Assert.Equal("", Find("Vault A prompt").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ChocolateStartsTheChase()
    {
        StartGame();
        // The chocolate spawns at one of two places: z 22 goes with marker 0, and any other z goes
        // with marker 1.
        var spawn = Find("Chocolate").position.z == 22 ? 0 : 1;
        Assert.True(Saw($"Marker {spawn} on"));
        Do("wait 9");
        Assert.True(Saw("Chatter plays lure"));
        LeaveOffice();
        Do("key W 0.3", "key Space", "wait 3", "key W 0.8");
        foreach (var line in new[] { "Chocolate in hand on", "Chaser on", "Chase music plays chase theme", "Chase lock trigger on",
            "Final path blockage on", "Vault A collider on", "Mission text text \"return to mr. krabs!\"",
            "Krabs model material Krabs happy", "Dialogue trigger on" })
            Assert.True(Saw(line), line);
        // The Krabs door collider turns off twice, once in the intro and again when the chase
        // starts, and Mr. Krabs moves to (0, 0, 52).
        Assert.Equal(2, Count("Krabs door collider off"));
        Assert.Equal(new Vector3(0, 0, 52).ToString(), Find("Mr. Krabs").position.ToString());
        Do("wait 20");
        Assert.True(Saw("Chatter plays chase"));
    }

    [Fact]
    public void PauseStopsTimeAndTheOptionsMenuHoldsIt()
    {
        StartGame();
        Do("key Escape");
        Assert.True(Saw("Pause menu on") && Saw("cursor free"));
        // A timeScale of 0 makes the stub's deltaTime 0, so nothing moves while the game is
        // paused.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Player.GetComponent<PlayerController>().enabled);
        Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
        // Escape pressed while the options menu is open must keep the game paused. Only Resume
        // brings timeScale back to 1.
        Do("key Escape", "click Options", "key Escape");
        Assert.Equal(0f, Time.timeScale);
        Do("slide Sensitivity 1", "click Options mute music", "click Back", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        // The sensitivity slider set to 1 must reach the player's lookSensitivityX, and muting
        // pauses the ambience.
        Assert.Equal(1f, Player.GetComponent<PlayerController>().lookSensitivityX);
        Assert.True(Saw("Music pauses ambience"));
        Do("key Escape", "click Quit to menu", "wait 0.1");
        Assert.True(Saw("scene SampleScene unloaded") && Saw("scene MainMenu loaded"));
        // Quitting to the menu from the pause menu must restore timeScale to 1.
        Assert.Equal(1f, Time.timeScale);
    }
}

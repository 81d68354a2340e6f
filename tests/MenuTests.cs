// The Manager, Disclaimer, MainMenu and Credits scenes.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void DisclaimerIgnoresInputFor2SecondsThenClosesIntoTheMenu()
    {
        Start();
        // The Manager scene, the volume of 0.6 and the loading screen must already be logged
        // before any waiting.
        Assert.True(Saw("scene Manager loaded") && Saw("volume 0.6") && Saw("Loading screen on"));
        // Keys pressed within the first second must not close the disclaimer. At about 2 s, key W
        // closes it and opens the menu with a free cursor.
        Do("wait 1", "key Space", "key Mouse0");
        Assert.True(Saw("scene Disclaimer loaded") && Saw("Loading screen off"));
        Assert.False(Saw("scene Disclaimer unloaded"));
        Do("wait 1", "key W", "wait 0.1");
        Assert.True(Saw("scene Disclaimer unloaded") && Saw("scene MainMenu loaded"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void EditorOpensTheMenuAtOnce()
    {
        Start(true);
        // Start(true) skips the disclaimer: the menu loads within 0.1 s, and nothing about
        // Disclaimer is logged.
        Do("wait 0.1");
        Assert.True(Saw("scene MainMenu loaded"));
        Assert.False(Saw("Disclaimer"));
    }

    [Fact]
    public void DisclaimerAndCreditsCloseByThemselvesAt30Seconds()
    {
        Start();
        // The disclaimer must still be open at 29.9 s and closed by 30.1 s. The credits, opened at
        // that point, follow the same 30 s limit.
        Do("wait 29.9");
        Assert.False(Saw("scene Disclaimer unloaded"));
        Do("wait 0.2", "click Credits", "wait 29.9");
        Assert.True(Saw("scene Disclaimer unloaded") && Saw("scene Credits loaded"));
        Assert.False(Saw("scene Credits unloaded"));
        Do("wait 0.2");
        Assert.True(Saw("scene Credits unloaded"));
    }

    [Fact]
    public void QuitEndsTheRunAndTheSocialButtonsOpenTheirAddresses()
    {
        Start(true);
        // Engine.Run reads its commands from text, one per line. After Quit, no later command may
        // be echoed, which the test checks by making sure the "> wait 1" line never shows.
        Engine.Run(new StringReader("wait 0.1\nclick GameJolt\nclick Itch\nclick Patreon\nclick Quit\nwait 1\n"));
        Assert.True(Saw("open https://gamejolt.com/@TordeNix") && Saw("open https://tordenix.itch.io/"));
        Assert.True(Saw("open https://www.patreon.com/TordeNix") && Saw("] quit"));
        Assert.False(Saw("> wait 1"));
    }

    [Fact]
    public void CreditsOpenOverTheMenuAndCloseOnInputAfter2Seconds()
    {
        Start(true);
        // Credits open over the menu. Key W pressed at 1 s is ignored, Mouse0 pressed at 2 s
        // closes them, and MainMenu stays loaded.
        Do("wait 0.1", "click Credits", "wait 1", "key W");
        Assert.True(Saw("scene Credits loaded"));
        Assert.False(Saw("scene Credits unloaded") || Saw("scene MainMenu unloaded"));
        Do("wait 1", "key Mouse0");
        Assert.True(Saw("scene Credits unloaded"));
    }

    [Fact]
    public void HoverScalesTheLabel()
    {
        Start(true);
        Do("wait 0.1", "hover Start");
        // Hovering scales a label to 1.2. Moving the hover to Quit brings Start's label back to 1,
        // checked to three decimals.
        Assert.Equal(1.2f, Find("Start label").localScale.x, 3);
        Do("hover Quit");
        Assert.Equal(1f, Find("Start label").localScale.x, 3);
        Assert.Equal(1.2f, Find("Quit label").localScale.x, 3);
    }

    [Fact]
    public void OptionsSetVolumeSensitivityAndFullScreen()
    {
        Start(true);
        var fullScreen = Screen.fullScreen;
        // Fullscreen is checked against its starting value, because the button toggles it rather
        // than setting it.
        Do("wait 0.1", "click Options", "slide Volume 0.3", "slide Sensitivity 5", "click Fullscreen");
        Assert.True(Saw("Options menu on"));
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(5f, OPTIONS.instance.lookSensitivity);
        Assert.NotEqual(fullScreen, Screen.fullScreen);
        Do("click Back");
        Assert.True(Saw("Options menu off"));
    }

    [Fact]
    public void MuteButtonsPauseTheMusicAndAgree()
    {
        Start(true);
        Do("wait 0.1", "click Mute music", "click Options", "wait 0.2");
        Assert.True(Saw("Menu music pauses menu theme"));
        Assert.Equal("unmute music", Find("Mute music text").GetComponent<Text>().text);
        Assert.Equal("unmute music", Find("Options mute music text").GetComponent<Text>().text);
        // The log is cleared so that the theme's first play at start cannot satisfy the check for
        // it playing again after unmuting.
        log.Clear();
        Do("click Options mute music");
        Assert.True(Saw("Menu music plays menu theme"));
        Assert.Equal("mute music", Find("Mute music text").GetComponent<Text>().text);
        Assert.Equal("mute music", Find("Options mute music text").GetComponent<Text>().text);
    }
}

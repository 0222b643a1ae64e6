/*
 * Drives the main menu with pad 1: the player count, cursor moves, the mode choice, starting a
 * game, the options page and exit. Each test opens with Menu, and every cursor move is followed by
 * a 0.6 s wait before the next input.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void StartResetsTheGameFadesOutAndLoadsTheArena()
    {
        Menu(0);
        Do("pads 2", "wait 0.1");
        Assert.Equal("Players Detected: 2", Text("Player Counter"));
        // Score and timer are set to other values first, so that starting is seen to reset them,
        // to 0 and 180.
        GameStatus.P1Score = 300;
        GameStatus.Timer = 5;
        Do("press 1 DPadDown");
        Assert.Equal(Obj("Options").transform.position, Obj("Cursor Box").transform.position);
        Do("wait 0.6", "press 1 DPadUp", "wait 0.6", "press 1 DPadRight");
        // Right and left step the mode between Tutorial and Deathmatch.
        Assert.Equal("< Tutorial >", Text("Mode"));
        Do("press 1 DPadLeft");
        Assert.Equal("< Deathmatch >", Text("Mode"));
        float alpha = Obj("Fader").GetComponent<Renderer>().material.color.a;
        // Half a second after the press the fader is more opaque, and by 1.1 s the arena is
        // loaded.
        Do("press 1 Action1", "wait 0.5");
        Assert.True(Obj("Fader").GetComponent<Renderer>().material.color.a > alpha);
        Assert.Equal(0, GameStatus.P1Score);
        Assert.Equal(180, GameStatus.Timer);
        Assert.Equal(2, GameStatus.NumPlayers);
        Assert.True(GameStatus.P2State.alive);
        Do("wait 0.6");
        Assert.Equal("testScene 1", Application.loadedLevelName);
    }

    [Fact]
    public void OptionsToggleTheEffectsOnTheMenuAndOnEachPlayersCamera()
    {
        Menu(1);
        Do("press 1 DPadDown", "wait 0.6", "press 1 Action1");
        Assert.False(Obj("Start").activeSelf);
        Assert.True(Obj("Back").activeSelf);
        Do("wait 0.6", "press 1 Action1");
        Assert.Equal("Bloom: OFF", Text("Bloom"));
        Assert.False(Obj("Main Camera").GetComponent<Bloom>().enabled);
        // Bloom is the first option, so three moves down land on Depth of Field and one more lands
        // on Back.
        Do("press 1 DPadDown", "wait 0.6", "press 1 DPadDown", "wait 0.6", "press 1 DPadDown", "wait 0.6", "press 1 Action1");
        Assert.Equal("Depth of Field: OFF", Text("Depth of Field"));
        Do("press 1 DPadDown", "wait 0.6", "press 1 Action1");
        Assert.True(Obj("Start").activeSelf);
        Assert.False(Obj("Bloom").activeSelf);
        Do("wait 0.6", "press 1 DPadUp", "wait 0.6", "press 1 Action1", "wait 1.2");
        GameObject camera = Player(1).mainCam;
        // The two effects switched off stay off on the arena's player camera, while antialiasing
        // and ambient occlusion stay on.
        Assert.False(camera.GetComponent<Bloom>().enabled);
        Assert.False(camera.GetComponent<DepthOfField>().enabled);
        Assert.True(camera.GetComponent<Antialiasing>().enabled);
        Assert.True(camera.GetComponent<AmbientOcclusion>().enabled);
    }

    [Fact]
    public void ExitQuits()
    {
        Menu(1);
        // Two moves down from Start reach Exit.
        Do("press 1 DPadDown", "wait 0.6", "press 1 DPadDown", "wait 0.6");
        Assert.False(Application.QuitCalled);
        Do("press 1 Action1");
        Assert.True(Application.QuitCalled);
    }
}

/*
 * Plays whole rounds through the Play helpers and checks the player script from outside: the
 * split-screen start and countdown, moving, aiming and sensitivity, the revolver's load and fire
 * cycle, hits and scoring, the end of the round and XInput pads. Each test starts with Menu or
 * Round, which reset the engine. Time moves only through wait commands, so the time of each
 * assertion is the sum of the waits before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using XInputDotNetPure;
using Xunit;
using static Play;

public class FPSControlTests
{
    [Fact]
    public void RoundStartsWithOnePlayerPerPadAfterAFourSecondCountdown()
    {
        Menu(2);
        Do("press 1 Action1", "wait 1.1");
        Assert.Equal("testScene 1", Application.loadedLevelName);
        // Two pads give two players and no third: player 1 gets the lower half of the screen and
        // player 2 the upper half.
        Assert.Null(Player(3));
        Assert.Equal(new Rect(0, 0, 1, 0.5f), Player(1).mainCam.GetComponent<Camera>().rect);
        Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), Player(2).mainCam.GetComponent<Camera>().rect);
        Assert.Equal(Obj("Spawn Point 2").transform.position, Player(2).transform.position);
        Assert.Equal(Color.green, Player(2).GetComponent<Renderer>().material.color);
        Assert.Equal("3", Text("Message Board 2"));
        // 4.9 s after the press (1.1 + 3.8) both players are still down, the clock reads 3:00 and
        // the music is silent; at 5.1 s they are alive, and 0.9 s more makes 2:59.
        Do("wait 3.8");
        Assert.False(Player(1).alive || Player(2).alive);
        Assert.Equal("3:00", Text("Timer 1"));
        Assert.False(Obj("Directional Light").GetComponent<AudioSource>().isPlaying);
        Do("wait 0.2");
        Assert.True(Player(1).alive && Player(2).alive);
        Do("wait 0.9");
        Assert.Equal("2:59", Text("Timer 2"));
        Assert.True(Obj("Directional Light").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SticksMoveAndLookBumperAimsAndMenuSetsSensitivity()
    {
        Round(1);
        Do("hold 1 LeftStickY 1", "wait 1");
        float walked = Player(1).transform.position.z;
        Assert.True(walked > -10);
        Assert.True(Player(1).CameraMount.GetComponent<Animator>().GetBool("walking"));
        Assert.True(Player(1).GetComponent<AudioSource>().isPlaying);
        Do("hold 1 LeftBumper 1", "wait 1");
        Assert.True(Player(1).gripAnim.GetBool("ADS"));
        // Aiming halves walking speed: from the start at z -10, if the first second reached -6 (4
        // units), the aimed second must add 2 ± 0.2.
        Assert.InRange(Player(1).transform.position.z - walked, (walked + 10) / 2 - 0.2f, (walked + 10) / 2 + 0.2f);
        Do("hold 1 LeftStickY 0", "hold 1 LeftBumper 0", "hold 1 RightStickX 1", "wait 0.1");
        Assert.True(Player(1).transform.rotation.eulerAngles.y > 1);
        Do("press 1 Menu", "press 1 DPadRight");
        Assert.True(Player(1).sensitivityMenu.activeSelf);
        // One step right reads 6 and puts the cursor at x 0.05, checked to three decimals.
        Assert.Equal(6, Player(1).sensitivity);
        Assert.Equal(0.05f, Player(1).sensitivityCursor.transform.localPosition.x, 3);
    }

    [Fact]
    public void PitchIsClampedAndSensitivityStaysWithinOneAndTen()
    {
        Round(1);
        Do("hold 1 RightStickY 1", "wait 2");
        // Euler angles wrap into 0 to 360, so 330 is the 30-degree limit on the other side.
        Assert.Equal(330, Player(1).mainCam.transform.localRotation.eulerAngles.x, 1);
        Do("hold 1 RightStickY -1", "wait 2");
        Assert.Equal(30, Player(1).mainCam.transform.localRotation.eulerAngles.x, 1);
        Do("press 1 Menu");
        // Twelve presses overrun the range, so the value stops at 1 going left and at 10 going
        // right.
        for (int i = 0; i < 12; i++) Do("press 1 DPadLeft");
        Assert.Equal(1, Player(1).sensitivity);
        for (int i = 0; i < 12; i++) Do("press 1 DPadRight");
        Assert.Equal(10, Player(1).sensitivity);
    }

    [Fact]
    public void RevolverOpensLoadsClosesAndFiresTheChambersColour()
    {
        Round(1);
        Do("press 1 Action3");
        Assert.True(Obj("Reload 1").activeSelf);
        Assert.False(Obj("Reticle 1").activeSelf);
        Do("wait 0.6", "press 1 Action2");
        Assert.Equal(5, Player(1).cylinderObj.GetComponent<cylinder>().chamber);
        Assert.Equal(0, Player(1).mainCam.GetComponent<DepthOfField>().focalSize);
        // The right and left turns cancel, so after closing, the reticle shows red, the colour of
        // the round that Action2 loaded.
        Do("press 1 DPadRight", "press 1 DPadLeft", "wait 1", "press 1 RightBumper", "wait 1.1");
        Assert.True(Obj("Reticle 1").activeSelf);
        Assert.Equal(Color.red, Obj("Reticle 1").GetComponent<Image>().color);
        Do("press 1 RightBumper");
        GameObject shot = Newest("Bullet(Clone)");
        Assert.Equal(bullet.bulletTypes.Red, shot.GetComponent<bullet>().bulletType);
        Assert.NotNull(Newest("Flash Red(Clone)"));
        Assert.Equal(bullet.bulletTypes.None, Player(1).chamberArray[4].GetComponent<chamber>().bulletType);
        Do("wait 0.1");
        Assert.True(shot.transform.Find("Red Trail").gameObject.activeSelf);
        Assert.Equal(Color.black, Obj("Reticle 1").GetComponent<Image>().color);
        Do("wait 1", "press 1 Action3");
        Assert.NotNull(Newest("Ejected Casing(Clone)"));
        Do("press 1 RightStickButton");
        Assert.True(Player(1).gripAnim.GetBool("Flip"));
    }

    [Fact]
    public void AnEmptyChamberMisfiresAndTurnsTheCylinder()
    {
        Round(1);
        // An empty chamber fires nothing, plays the misfire and still turns the cylinder, to
        // chamber 2.
        Do("press 1 RightBumper");
        Assert.Null(Newest("Bullet(Clone)"));
        Assert.True(Player(1).gripAnim.GetBool("Misfire"));
        Assert.Equal(2, Player(1).cylinderObj.GetComponent<cylinder>().chamber);
    }

    [Fact]
    public void ABulletOfTheVictimsColourEliminatesAndTheVictimRespawns()
    {
        Round(2);
        Load(2, "Action1");
        Do("press 2 RightBumper", "hit 1");
        Assert.True(Player(1).alive);
        // Action1's round spared player 1. Action2 loads red, as the revolver test shows, and
        // player 1 is the red player, so this hit eliminates it.
        Load(2, "Action2");
        Do("press 2 RightBumper", "hit 1");
        Assert.Equal(100, GameStatus.P2Score);
        Assert.Equal("Red Player Eliminated!", Text("Message Board 2"));
        Assert.False(GameStatus.P1State.alive);
        // The skull shows under the HUD 0.1 s after the kill and is gone 3 s later; 2 s after
        // that, player 1 is back at its own spawn point.
        Do("wait 0.1");
        Assert.NotNull(Obj("Skull(Clone)"));
        Assert.Equal(Obj("HUD").transform, Obj("Skull(Clone)").transform.parent);
        Do("wait 3");
        Assert.Null(Obj("Skull(Clone)"));
        Do("wait 2");
        Assert.True(GameStatus.P1State.alive);
        Assert.True(Player(1).alive);
        Assert.Equal(Obj("Spawn Point 1").transform.position, Player(1).transform.position);
    }

    [Fact]
    public void ShootingTheLeaderScoresTheBonus()
    {
        Round(2);
        // Against a leader on 100 the kill pays 150, which is 50 over the usual 100.
        GameStatus.P1Score = 100;
        Load(2, "Action2");
        Do("press 2 RightBumper", "hit 1");
        Assert.Equal(150, GameStatus.P2Score);
        // A bare FPSControl on a new object serves only to call checkLeader: it gives 2 while P2
        // leads 150 to 100, and 0 once they tie.
        FPSControl judge = new GameObject("judge").AddComponent<FPSControl>();
        Assert.Equal(2, judge.checkLeader());
        GameStatus.P1Score = 150;
        Assert.Equal(0, judge.checkLeader());
    }

    [Fact]
    public void InLastManModeTheVictimStaysDownWithItsSkull()
    {
        Round(2);
        // In last-man mode the kill scores nothing, and after 6 s, past the 5 s respawn above,
        // player 1 stays down.
        GameStatus.LastMan = true;
        Load(2, "Action2");
        Do("press 2 RightBumper", "hit 1", "wait 6");
        Assert.Equal(0, GameStatus.P2Score);
        Assert.NotNull(Obj("Skull(Clone)"));
        Assert.False(Player(1).alive);
    }

    [Fact]
    public void AtZeroEveryBoardSaysGameOverAndTheWinnerIsStored()
    {
        Round(2);
        GameStatus.P2Score = 100;
        // 180 s run the clock from 3:00 to 0:00. P2, the only scorer, is stored as winner, and 5 s
        // later the win scene leaves nothing of the arena.
        Do("wait 180");
        Assert.Equal("0:00", Text("Timer 1"));
        Assert.Equal("GAME OVER!", Text("Message Board 1"));
        Assert.Equal("GAME OVER!", Text("Message Board 2"));
        Assert.Equal(2, GameStatus.Winner);
        Do("wait 5");
        Assert.Equal("WinScene", Application.loadedLevelName);
        Assert.Empty(Engine.Scene());
    }

    [Fact]
    public void XInputSticksMoveAndAimAndItsButtonsOpenLoadAndFire()
    {
        Round(1);
        FPSControl player = Player(1);
        player.inputType = FPSControl.inputTypes.XInput;
        var pad = new GamePadState { IsConnected = true };
        pad.ThumbSticks.Left.Y = 1;
        pad.ThumbSticks.Right.X = 1;
        pad.DPad.Down = ButtonState.Pressed;
        // The pad keeps each state until the next SetState. Here the D-pad's down opens the gun
        // while both sticks move and turn.
        GamePad.SetState(PlayerIndex.One, pad);
        Do("wait 0.1");
        Assert.True(player.gunOpen);
        Assert.True(player.transform.position.z > -10);
        Assert.True(player.transform.rotation.eulerAngles.y > 1);
        // A fresh state drops the sticks and the D-pad; X held for 0.6 s loads the round that is
        // later fired as red.
        pad = new GamePadState { IsConnected = true };
        pad.Buttons.X = ButtonState.Pressed;
        GamePad.SetState(PlayerIndex.One, pad);
        Do("wait 0.6");
        pad.Buttons.X = ButtonState.Released;
        GamePad.SetState(PlayerIndex.One, pad);
        Do("wait 0.5");
        // Mouse button 1 closes the gun, and the right trigger held at 1 fires within 1.1 s.
        Input.PressMouseButton(1);
        Do("wait 0.1");
        Assert.False(player.gunOpen);
        pad.Triggers.Right = 1;
        GamePad.SetState(PlayerIndex.One, pad);
        Do("wait 1.1");
        Assert.Equal(bullet.bulletTypes.Red, Newest("Bullet(Clone)").GetComponent<bullet>().bulletType);
    }
}

/*
 * Checks level-wide scripts: the keys that restart or leave a level, how levelInitializer turns
 * its ticked players into GameStatus, and how HeadsUpDisplay.checkWin picks a winner.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void ReturnRestartsTheLevelAndEscapeGoesToTheMenu()
    {
        Round(1);
        GameObject hud = Obj("HUD");
        Do("key Return");
        Assert.Equal("testScene 1", Application.loadedLevelName);
        // The old HUD compares equal to null once the reload has destroyed it, while the fresh
        // scene brings a new HUD.
        Assert.True(hud == null);
        Assert.NotNull(Obj("HUD"));
        Do("key Escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TickedPlayersSetThePlayerCountAndStates()
    {
        Engine.Reset();
        // P2State is cleared first, so its inactivity below comes from the two ticks and not from
        // an earlier test.
        GameStatus.P2State = default;
        levelInitializer level = new GameObject("Level").AddComponent<levelInitializer>();
        level.P1 = true;
        level.P3 = true;
        Engine.Step();
        Assert.Equal(2, GameStatus.NumPlayers);
        Assert.True(GameStatus.P1State.alive && GameStatus.P3State.active);
        Assert.False(GameStatus.P2State.active);
    }

    [Fact]
    public void CheckWinNeedsALoneSurvivorOrAStrictLeader()
    {
        Engine.Reset();
        HeadsUpDisplay hud = new GameObject("HUD").AddComponent<HeadsUpDisplay>();
        var alive = new GameStatus.playerState { active = true, alive = true };
        GameStatus.LastMan = true;
        GameStatus.P1State = GameStatus.P2State = GameStatus.P4State = default;
        GameStatus.P3State = alive;
        // 5 means no single winner: two survivors in last-man mode, or two players tied on the top
        // score of 300.
        Assert.Equal(3, hud.checkWin());
        GameStatus.P4State = alive;
        Assert.Equal(5, hud.checkWin());
        GameStatus.LastMan = false;
        GameStatus.P1Score = 0;
        GameStatus.P2Score = 300;
        GameStatus.P3Score = GameStatus.P4Score = 100;
        Assert.Equal(2, hud.checkWin());
        GameStatus.P4Score = 300;
        Assert.Equal(5, hud.checkWin());
    }
}

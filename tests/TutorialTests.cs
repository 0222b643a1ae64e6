/*
 * Checks the tutorial: its step-by-step labels, targets that fall only to the right colours, and
 * the move to the arena once TutorialEnd sees completion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class TutorialTests
{
    [Fact]
    public void TargetsDropForTheirColourAndTheTutorialEndsInTheArena()
    {
        Menu(1);
        Do("press 1 DPadLeft", "press 1 Action1", "wait 1.1");
        Assert.Equal("tutorial", Application.loadedLevelName);
        Assert.Equal("Use Left Stick to move.", Text("Tutorial Label 1"));
        Assert.Null(Obj("red2"));
        Do("wait 3");
        Assert.Equal("Use Right Stick to aim.", Text("Tutorial Label 1"));
        // The gun is opened, loaded with three buttons, closed and fired. The first round that
        // hits blue1 leaves it kinematic, and it falls only on the last hit, after rounds at
        // yellow1 and green1.
        Do("press 1 Action3", "wait 0.6", "press 1 Action3", "wait 0.6", "press 1 Action1", "wait 0.6", "press 1 Action4",
           "wait 1", "press 1 RightBumper", "wait 1.1", "press 1 RightBumper", "hit blue1");
        Assert.True(Obj("blue1").GetComponent<Rigidbody>().isKinematic);
        Do("hit yellow1", "wait 1.1", "press 1 RightBumper", "hit green1", "wait 1.1", "press 1 RightBumper", "hit blue1");
        Assert.False(Obj("blue1").GetComponent<Rigidbody>().isKinematic);
        // 3.02 s after it falls the target is gone and the label reads Complete!; 0.02 s later the
        // arena loads.
        Do("wait 3.02");
        Assert.Null(Obj("blue1"));
        Assert.Equal("Complete!", Text("Tutorial Label 1"));
        Do("wait 0.02");
        Assert.Equal("testScene 1", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialEndWaitsForEveryPlayerInTheGame()
    {
        Engine.Reset();
        TutorialEnd end = new GameObject("Tutorial End").AddComponent<TutorialEnd>();
        Text[] labels = new Text[4];
        for (int i = 0; i < 4; i++) labels[i] = new GameObject("Label " + i).AddComponent<Text>();
        end.p1text = labels[0].gameObject;
        end.p2text = labels[1].gameObject;
        end.p3text = labels[2].gameObject;
        end.p4text = labels[3].gameObject;
        GameStatus.NumPlayers = 2;
        labels[0].text = "Complete!";
        Engine.Step();
        // An empty level name means nothing was loaded: with two players, player 1's label
        // completing alone loads nothing, while player 2's label completing loads the arena.
        Assert.Equal("", Application.loadedLevelName);
        labels[0].text = "";
        labels[1].text = "Complete!";
        Engine.Step();
        Assert.Equal("testScene 1", Application.loadedLevelName);
    }
}

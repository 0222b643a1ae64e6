/*
 * Tests single game scripts outside any scene. Each test resets the engine, builds its objects by
 * hand, sets the fields those scripts read and drives them with Engine.Step, Engine.Run or host
 * commands. Prefab gives throwers and muzzles templates kept out of the scene, so Newest finds
 * only their copies.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ScriptTests
{
    static GameObject Prefab(string name)
    {
        // The Rigidbody lets a thrown copy's velocity be read.
        GameObject prefab = new GameObject(name).MakePrefab();
        prefab.AddComponent<Rigidbody>();
        return prefab;
    }

    [Fact]
    public void YCyclesTheThrownColourAndTheTriggerThrowsOne()
    {
        Engine.Reset();
        Do("pads 1");
        createBullet thrower = new GameObject("Thrower").AddComponent<createBullet>();
        thrower.playerNum = 1;
        thrower.blueBullet = Prefab("Blue");
        thrower.greenBullet = Prefab("Green");
        thrower.redBullet = Prefab("Red");
        thrower.yellowBullet = Prefab("Yellow");
        thrower.blue = true;
        // The thrower faces +x while the green template faces -z; the copy's forward of x 1 shows
        // that it takes the thrower's aim, and it appears one unit out along that aim.
        thrower.transform.rotation = Quaternion.Euler(0, 90, 0);
        thrower.greenBullet.transform.rotation = Quaternion.Euler(0, 180, 0);
        // Y moves the choice from blue to green before the trigger throws.
        Do("press 1 Action4", "press 1 RightTrigger");
        Assert.True(thrower.green && !thrower.blue);
        GameObject thrown = Newest("Green(Clone)");
        Assert.Equal(1, thrown.transform.position.x, 3);
        Assert.Equal(1, thrown.transform.forward.x, 3);
        Assert.True(thrown.GetComponent<Rigidbody>().velocity.x > 0);
    }

    [Fact]
    public void EachBulletTakesSixteenAndTheBarShowsTheFrameThenFades()
    {
        Engine.Reset();
        var sprites = new Sprite[16];
        // Sixteen frames are registered under the sheet's name; at full health the bar shows the
        // last one, frame 15.
        for (int i = 0; i < 16; i++) Resources.Add("healthbar", sprites[i] = new Sprite { name = "frame " + i });
        GameObject owner = new GameObject("Health");
        Health health = owner.AddComponent<Health>();
        health.healthBar = owner.AddComponent<SpriteRenderer>();
        health.spritesheet = new Texture2D { name = "healthbar" };
        Engine.Step();
        Assert.Same(sprites[15], health.healthBar.sprite);
        GameObject shot = new GameObject("Bullet") { tag = "bullet" };
        owner.SendMessage("OnCollisionEnter", new Collision(shot, Vector3.zero));
        Engine.Run(0.2f);
        // One bullet takes 16, leaving 84, which shows frame 12, and the bullet is destroyed.
        Assert.Equal(84, health.health);
        Assert.True(shot == null);
        Assert.Same(sprites[12], health.healthBar.sprite);
        // The bar then fades: between 0.5 and 1 at 0.2 s, between 0.1 and 0.3 at 1.7 s, and gone
        // by 2.2 s.
        Assert.InRange(health.healthBar.color.a, 0.5f, 1);
        Engine.Run(1.5f);
        Assert.InRange(health.healthBar.color.a, 0.1f, 0.3f);
        Engine.Run(0.5f);
        Assert.Equal(0, health.healthBar.color.a);
    }

    [Fact]
    public void GAndFTurnTheCylinderWhichWrapsRound()
    {
        Engine.Reset();
        cylinder turn = new GameObject("Cylinder").AddComponent<cylinder>();
        Do("key G", "wait 0.3");
        // G, given 0.3 s to turn, advances to chamber 2 at position 1.25 and rotates the cylinder
        // about x by that angle.
        Assert.Equal(2, turn.chamber);
        Assert.Equal(1.25f, turn.position);
        Assert.Equal(Quaternion.EulerAngles(1.25f, 0, 0).eulerAngles, turn.transform.localRotation.eulerAngles);
        Do("key F");
        Assert.Equal(1, turn.chamber);
        // The count wraps: back from 1 gives 5, and forward from 5 gives 1.
        turn.rotateBack(5);
        Assert.Equal(5, turn.chamber);
        turn.rotate(5);
        Assert.Equal(1, turn.chamber);
    }

    [Fact]
    public void AChamberLoadsEachColourAndEmptiesToNone()
    {
        Engine.Reset();
        chamber slot = new GameObject("Chamber").AddComponent<chamber>();
        slot.red = new GameObject("red");
        slot.green = new GameObject("green");
        slot.yellow = new GameObject("yellow");
        slot.blue = new GameObject("blue");
        slot.casing = new GameObject("casing");
        slot.LoadRed();
        Assert.Equal(bullet.bulletTypes.Red, slot.bulletType);
        slot.LoadGreen();
        Assert.Equal(bullet.bulletTypes.Green, slot.bulletType);
        slot.LoadBlue();
        Assert.Equal(bullet.bulletTypes.Blue, slot.bulletType);
        slot.LoadYellow();
        Assert.Equal(bullet.bulletTypes.Yellow, slot.bulletType);
        // Each load leaves only its own colour's model showing; emptying shows the casing instead.
        Assert.True(slot.yellow.activeSelf && !slot.red.activeSelf && !slot.green.activeSelf && !slot.blue.activeSelf);
        slot.Empty();
        Assert.Equal(bullet.bulletTypes.None, slot.bulletType);
        Assert.True(slot.casing.activeSelf && !slot.yellow.activeSelf);
    }

    [Fact]
    public void AMessageClearsAfterItsTimeAndANewerOneBringsItsOwn()
    {
        Engine.Reset();
        GameObject board = new GameObject("Board");
        board.AddComponent<TextMesh>();
        messageBoard messages = board.AddComponent<messageBoard>();
        messages.displayMessage("first", 1);
        Engine.Run(0.5f);
        Assert.Equal("first", board.GetComponent<TextMesh>().text);
        messages.displayMessage("second", 1);
        // At 1.4 s the first message's time has passed but the newer message still shows; it
        // clears at 1.6 s, 1.1 s after it was sent.
        Engine.Run(0.9f);
        Assert.Equal("second", board.GetComponent<TextMesh>().text);
        Engine.Run(0.2f);
        Assert.Equal("", board.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void TheMuzzleFlashesTheRoundsColourAtItsEnd()
    {
        Engine.Reset();
        muzzle end = new GameObject("Muzzle").AddComponent<muzzle>();
        end.transform.position = new Vector3(1, 2, 3);
        end.red = Prefab("red");
        end.green = Prefab("green");
        end.yellow = Prefab("yellow");
        end.blue = Prefab("blue");
        end.Fire(bullet.bulletTypes.Yellow);
        Assert.Null(Newest("red(Clone)"));
        // Only the yellow template is copied, at the muzzle's position.
        Assert.Equal(new Vector3(1, 2, 3), Newest("yellow(Clone)").transform.position);
    }
}

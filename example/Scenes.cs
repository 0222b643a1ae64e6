// The host's part: builds each scene that the scripts load, in code, with the objects and
// references the scripts expect, as plain placeholders (no art).
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using UnityStandardAssets.ImageEffects;
using XInputDotNetPure;

public static class Scenes
{
    /// <summary>
    /// A name other than these three builds nothing, which leaves the scene empty after Engine.Load
    /// has cleared it.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "MainMenu") MainMenu();
        else if (level == "testScene 1") Arena();
        else if (level == "tutorial") Tutorial();
    }

    /// <summary>
    /// The object is parented before SetActive. This way, an inactive object made under a parent is
    /// still attached.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each label sits at x and z zero, so menu entries differ only in height y.
    /// </summary>
    static GameObject Label(string name, string text, float y, bool active = true)
    {
        GameObject go = Make(name, null, active);
        go.transform.position = new Vector3(0, y, 0);
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    /// <summary>
    /// The RectTransform gets its rect before T is added.
    /// </summary>
    static GameObject Panel<T>(string name, GameObject parent, Rect rect) where T : Component, new()
    {
        GameObject go = Make(name, parent);
        go.AddComponent<RectTransform>().rect = rect;
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// make is called with 1, 2, 3 and 4 in that order. Each result's index is therefore its number
    /// minus one.
    /// </summary>
    static GameObject[] Four(Func<int, GameObject> make) => new[] { make(1), make(2), make(3), make(4) };

    /// <summary>
    /// The options entries (Bloom to Back) start inactive. Start, Options, Exit, Mode and the
    /// player counter start active.
    /// </summary>
    static void MainMenu()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Bloom>();
        camera.AddComponent<Antialiasing>();
        camera.AddComponent<AmbientOcclusion>();
        mainMenu menu = camera.AddComponent<mainMenu>();
        menu.StartButton = Label("Start", "Start", 1);
        menu.OptionsButton = Label("Options", "Options", 0);
        menu.ExitButton = Label("Exit", "Exit", -1);
        menu.BloomButton = Label("Bloom", "Bloom: ON", 2, false);
        menu.AntialiasingButton = Label("Antialiasing", "Antialiasing: ON", 1, false);
        menu.SSAOButton = Label("SSAO", "SSAO: ON", 0, false);
        menu.DepthOfFieldButton = Label("Depth of Field", "Depth of Field: ON", -1, false);
        menu.BackButton = Label("Back", "Back", -2, false);
        menu.Mode = Label("Mode", "< Deathmatch >", -3);
        menu.playerCounter = Label("Player Counter", "", -4);
        menu.cursorBox = Make("Cursor Box");
        menu.fader = Make("Fader");
        // The fader gets a black material, and its fadeIn delay is zero.
        menu.fader.AddComponent<Renderer>().material = new Material { color = Color.black };
        menu.fader.AddComponent<fadeIn>().fadeDelay = 0;
        // These two names match levels that Build handles.
        menu.levelToLoad = "testScene 1";
        menu.tutorial = "tutorial";
    }

    static void Arena()
    {
        GameObject light = Make("Directional Light");
        light.AddComponent<levelController>().mainMenuName = "MainMenu";
        light.AddComponent<AudioSource>();

        // This rect is 1280 by 720, centred on the origin: x runs from -640 to 640 and y from -360
        // to 360.
        var screen = new Rect(-640, -360, 1280, 720);
        GameObject hud = Panel<HeadsUpDisplay>("HUD", null, screen);
        HeadsUpDisplay display = hud.GetComponent<HeadsUpDisplay>();
        // Every HUD array holds four entries made by Four, so player n's element sits at index n -
        // 1.
        display.reticles = Four(n => Panel<Image>("Reticle " + n, hud, screen));
        display.texts = Four(n => Panel<Text>("Score " + n, hud, screen));
        display.reloadIndicators = Four(n => Panel<Image>("Reload " + n, hud, screen));
        display.timers = Four(n => Panel<Text>("Timer " + n, hud, screen));
        // SkullZoom is added after MakePrefab, so it goes onto the prefab object itself.
        display.skullPrefab = Panel<Skull>("Skull", null, screen).MakePrefab();
        display.skullPrefab.AddComponent<SkullZoom>();

        // The tag "bullet" is the one Host.Hit searches for among scene objects.
        GameObject bulletPrefab = new GameObject("Bullet").MakePrefab();
        bulletPrefab.tag = "bullet";
        bulletPrefab.AddComponent<Rigidbody>();
        bullet shot = bulletPrefab.AddComponent<bullet>();
        // The four trails are inactive children of the bullet prefab.
        shot.redTrail = Make("Red Trail", bulletPrefab, false);
        shot.greenTrail = Make("Green Trail", bulletPrefab, false);
        shot.yellowTrail = Make("Yellow Trail", bulletPrefab, false);
        shot.blueTrail = Make("Blue Trail", bulletPrefab, false);
        shot.sparks = new GameObject("Sparks").MakePrefab();

        GameObject casing = new GameObject("Ejected Casing").MakePrefab();
        casing.AddComponent<Rigidbody>();
        // Each flash is named after the bulletTypes value n - 1. The colours array below lists
        // Red, Green, Yellow, Blue, and muzzle fields are filled from flashes in that same index
        // order.
        GameObject[] flashes = Four(n => new GameObject("Flash " + (bullet.bulletTypes)(n - 1)).MakePrefab());
        var colours = new[] { bullet.bulletTypes.Red, bullet.bulletTypes.Green, bullet.bulletTypes.Yellow, bullet.bulletTypes.Blue };

        playerSpawner spawner = Make("Player Spawner").AddComponent<playerSpawner>();
        // Player n receives colours[n - 1]. All four share the one bullet prefab, casing prefab
        // and flash set.
        spawner.players = Four(n => Player(n, colours[n - 1], bulletPrefab, casing, flashes));
        spawner.spawnPoints = Array.ConvertAll(Four(n => Make("Spawn Point " + n)), g => g.transform);
        for (int i = 0; i < 4; i++)
        {
            // Here i % 2 picks x and i / 2 picks z. For i = 0, 1, 2, 3 this gives (-10, 0, -10),
            // (10, 0, -10), (-10, 0, 10), (10, 0, 10), with Y rotations of 0, 90, 180 and 270
            // degrees.
            spawner.spawnPoints[i].position = new Vector3(i % 2 * 20 - 10, 0, i / 2 * 20 - 10);
            spawner.spawnPoints[i].rotation = Quaternion.Euler(0, 90 * i, 0);
        }
    }

    static GameObject Player(int n, bullet.bulletTypes colour, GameObject bulletPrefab, GameObject casing, GameObject[] flashes)
    {
        GameObject player = new GameObject("Player " + n).MakePrefab();
        FPSControl control = player.AddComponent<FPSControl>();
        player.AddComponent<Renderer>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        // Player n gets the PlayerIndex value n - 1, so player 1 gets the enum value 0.
        control.playerIndexNum = (PlayerIndex)(n - 1);
        control.playerColor = colour;
        control.Red = new Material { color = Color.red };
        control.Green = new Material { color = Color.green };
        control.Yellow = new Material { color = Color.yellow };
        control.Blue = new Material { color = Color.blue };
        control.bulletObj = bulletPrefab;

        // Host.Show reads each player's view rect from this child's Camera.
        control.mainCam = Make("Camera", player);
        control.mainCam.AddComponent<Camera>();
        control.mainCam.AddComponent<DepthOfField>();
        control.mainCam.AddComponent<VignetteAndChromaticAberration>();
        control.mainCam.AddComponent<Bloom>();
        control.mainCam.AddComponent<Antialiasing>();
        control.mainCam.AddComponent<AmbientOcclusion>();
        control.CameraMount = Make("CameraMount", player);
        control.CameraMount.AddComponent<Animator>();

        GameObject grip = Make("Grip", control.mainCam);
        control.gripAnim = grip.AddComponent<Animator>();
        grip.AddComponent<AudioSource>();
        control.cylinderObj = Make("Cylinder", grip);
        control.cylinderObj.AddComponent<cylinder>();
        // Each of the five chambers gets four inactive coloured rounds, an inactive casing and an
        // eject point. All five share the same casing prefab.
        control.chamberArray = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Make("Chamber " + (i + 1), control.cylinderObj);
            chamber c = slot.AddComponent<chamber>();
            c.red = Make("Red Round", slot, false);
            c.green = Make("Green Round", slot, false);
            c.yellow = Make("Yellow Round", slot, false);
            c.blue = Make("Blue Round", slot, false);
            c.casing = Make("Casing", slot, false);
            c.eject = Make("Eject Point", slot).transform;
            c.ejectCasing = casing;
            control.chamberArray[i] = slot;
        }
        control.firePoint = Make("Fire Point", grip).transform;
        // The fire point sits one unit along the grip's local z.
        control.firePoint.localPosition = new Vector3(0, 0, 1);
        control.muzzle = Make("Muzzle", grip);
        muzzle flash = control.muzzle.AddComponent<muzzle>();
        // Index 0 to 3 follows the Red, Green, Yellow, Blue order of the flashes array.
        flash.red = flashes[0];
        flash.green = flashes[1];
        flash.yellow = flashes[2];
        flash.blue = flashes[3];

        control.elimMessage = Make("Message Board " + n, control.mainCam);
        control.elimMessage.AddComponent<TextMesh>();
        control.elimMessage.AddComponent<messageBoard>();
        control.cosmeticHat = Make("Cosmetic Hat", player);
        // The rigid hat and the sensitivity menu start inactive. The cursor below is a child of
        // the menu, so it is hidden along with it.
        control.rigidHat = Make("Rigid Hat", player, false);
        control.sensitivityMenu = Make("Sensitivity Menu", control.mainCam, false);
        control.sensitivityCursor = Make("Sensitivity Cursor", control.sensitivityMenu);
        return player;
    }

    static void Tutorial()
    {
        // The tutorial is the arena plus targets and labels. GameObject.Find("HUD") relies on the
        // HUD that Arena just made.
        Arena();
        GameObject hud = GameObject.Find("HUD");
        TutorialEnd end = Make("Tutorial End").AddComponent<TutorialEnd>();
        // The prefix before the digit sets which colour a target accepts. For example, "yellow2"
        // sets only Yellow.
        string[] names = { "blue1", "green1", "yellow1", "red2", "blue2", "yellow2", "red3", "blue3", "green3", "red4", "green4", "yellow4" };
        GameObject[] targets = Array.ConvertAll(names, name =>
        {
            GameObject target = Make(name);
            // Kinematic bodies are skipped when a frame moves bodies by their velocity, so the
            // targets stay put.
            target.AddComponent<Rigidbody>().isKinematic = true;
            TutorialTargets accepts = target.AddComponent<TutorialTargets>();
            accepts.Red = name.StartsWith("red");
            accepts.Green = name.StartsWith("green");
            accepts.Yellow = name.StartsWith("yellow");
            accepts.Blue = name.StartsWith("blue");
            return target;
        });
        GameObject[] labels = Four(n =>
        {
            // This rect is 400 by 40, centred on the HUD origin.
            GameObject label = Panel<Text>("Tutorial Label " + n, hud, new Rect(-200, -20, 400, 40));
            TutorialText steps = label.AddComponent<TutorialText>();
            steps.text = label;
            // Every public TutorialText field named like a target gets that target. Fields with
            // other names are left alone, so all four labels refer to the same twelve targets.
            foreach (System.Reflection.FieldInfo f in typeof(TutorialText).GetFields())
                if (Array.IndexOf(names, f.Name) >= 0) f.SetValue(steps, targets[Array.IndexOf(names, f.Name)]);
            return label;
        });
        // Label index n - 1 goes to player n's text field.
        end.p1text = labels[0];
        end.p2text = labels[1];
        end.p3text = labels[2];
        end.p4text = labels[3];
    }
}

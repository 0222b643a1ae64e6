// The host's part: runs the frames, connects the pads, presses keys and reports contacts, one
// command a line (see README), and prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The line is split on spaces, with runs of spaces collapsed. Empty lines and lines whose
    /// first word starts with # do nothing. The variable rest joins every word after the first with
    /// single spaces, so "hit Spawn  Point 1" looks for "Spawn Point 1". A command given fewer
    /// words than it reads throws out of Do.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            // Pads are added or dropped at the end until the count matches. For example, "pads 2"
            // with four connected removes pad 4, then pad 3.
            case "pads":
                while (InputManager.Devices.Count < int.Parse(words[1])) InputManager.Devices.Add(new InputDevice());
                while (InputManager.Devices.Count > int.Parse(words[1])) InputManager.Devices.RemoveAt(InputManager.Devices.Count - 1);
                break;
            // The control is set to 1, one frame runs, then it goes back to 0. The button
            // therefore reads pressed, and newly down, only in that one frame.
            case "press":
                Control(words[1], words[2]).Set(1);
                Engine.Step();
                Control(words[1], words[2]).Set(0);
                break;
            // The value stays until another hold or press on the same control. No frame runs here.
            case "hold":
                Control(words[1], words[2]).Set(float.Parse(words[3], CultureInfo.InvariantCulture));
                break;
            // Input.Press marks the key for the next frame, and the Step runs that frame.
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                Engine.Step();
                break;
            // This runs round(seconds / 0.02) frames. For example, "wait 1" runs 50 frames.
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "hit":
                Hit(rest);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The pad number is 1-based. The name must match an InputDevice property exactly, such as
    /// "Action1" or "RightStickX". An unknown name makes GetProperty return null, so the call
    /// throws.
    /// </summary>
    static InputControl Control(string pad, string name) =>
        (InputControl)typeof(InputDevice).GetProperty(name).GetValue(InputManager.Devices[int.Parse(pad) - 1]);

    /// <summary>The player of that number in the scene, or null.</summary>
    public static FPSControl Player(int number) =>
        Engine.Scene().Select(g => g.GetComponent<FPSControl>()).FirstOrDefault(p => p != null && p.playerNumber == number);

    // The newest bullet strikes the target: both get OnCollisionEnter.
    static void Hit(string target)
    {
        // Scene keeps creation order, so the last bullet-tagged object is the most recently made
        // one.
        GameObject shot = Engine.Scene().LastOrDefault(g => g.tag == "bullet");
        // A numeric target names a player number. Any other text names an object.
        GameObject struck = int.TryParse(target, out int number) ? Player(number)?.gameObject : GameObject.Find(target);
        if (shot == null || struck == null)
        {
            Console.WriteLine("nothing to hit: " + target);
            return;
        }
        // Both sides get the struck object's position as the contact point.
        Vector3 point = struck.transform.position;
        // The struck object receives its message first, then the bullet receives its own.
        struck.SendMessage("OnCollisionEnter", new Collision(shot, point));
        shot.SendMessage("OnCollisionEnter", new Collision(struck, point));
    }

    static void Show()
    {
        Console.WriteLine("level: " + Application.loadedLevelName);
        // Only active objects are listed. An object with both a Text and a TextMesh prints two
        // lines.
        foreach (GameObject g in Engine.Scene().Where(g => g.activeInHierarchy))
        {
            if (g.GetComponent<Text>() != null) Console.WriteLine($"  {g.name}: {g.GetComponent<Text>().text}");
            if (g.GetComponent<TextMesh>() != null) Console.WriteLine($"  {g.name}: {g.GetComponent<TextMesh>().text}");
        }
        // Only player numbers 1 to 4 are looked up. Absent players print nothing.
        for (int n = 1; n <= 4; n++)
        {
            FPSControl p = Player(n);
            if (p != null)
                Console.WriteLine($"  player {n}: rect {p.mainCam.GetComponent<Camera>().rect} position {p.transform.position} rotation {p.transform.rotation.eulerAngles}");
        }
        Console.WriteLine($"  scores: {GameStatus.P1Score} {GameStatus.P2Score} {GameStatus.P3Score} {GameStatus.P4Score}");
        Console.WriteLine($"  alive: {GameStatus.P1State.alive} {GameStatus.P2State.alive} {GameStatus.P3State.alive} {GameStatus.P4State.alive}");
        Console.WriteLine("  winner: " + GameStatus.Winner);
    }
}

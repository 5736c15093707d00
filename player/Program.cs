// The start: stands in for the Unity player. It builds the boot scene, lets GameManager start,
// steps the frame clock and takes the player's input as typed lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    const string Help = "commands: tap NAME | back | wait SECONDS | tilt PORTRAIT|LANDSCAPELEFT|... | list | quit";

    /// <summary>
    /// Main builds the scene, runs one frame before the first prompt so GameManager can open the
    /// saved level, then reads commands until the input ends or "quit" is typed.
    /// </summary>
    public static void Main()
    {
        Engine.Reset();
        BootScene.Build();
        Engine.Step();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The split happens only at the first space, so "tap Some Button" keeps "Some Button"
            // whole as the object's name, and an empty line gives the single word "" and falls to
            // the help text.
            var words = line.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "tap":
                    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
                    // GameObject.Find sees only active objects, so a hidden button is reported as
                    // missing rather than clicked.
                    if (target == null) Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : ""));
                    else Pointer.Click(target);
                    // The frame is stepped whether or not a target was found.
                    Engine.Step();
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    Engine.Step();
                    break;
                case "wait":
                    float seconds;
                    // A bare "wait" waits one second, and the invariant culture makes "0.5" parse
                    // the same on any system locale; a negative or unparsable value prints the
                    // help and advances no time.
                    if (!float.TryParse(words.Length > 1 ? words[1] : "1", NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                        Console.WriteLine(Help);
                    else
                        Engine.Wait(seconds);
                    break;
                case "tilt":
                    DeviceOrientation orientation;
                    // The parse ignores case, so "landscapeleft" works; IsDefined is needed
                    // because TryParse also accepts numbers such as "42" that match no
                    // orientation, and a bare "tilt" sets Portrait.
                    if (!Enum.TryParse(words.Length > 1 ? words[1] : "Portrait", true, out orientation) || !Enum.IsDefined(orientation))
                        Console.WriteLine(Help);
                    else
                        Input.deviceOrientation = orientation;
                    Engine.Step();
                    break;
                case "list":
                    Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ": "
                        + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name)));
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine(Help);
                    break;
            }
            // The status line prints after every command but "quit", including "list" and unknown
            // words, and reads the unlocked level and coins back from PlayerPrefs.
            Console.WriteLine("level " + GameManager.instance.currentLevel + ", unlocked " + GameManager.instance.lastUnlockedLevel + ", coins " + GameManager.instance.coins);
        }
    }
}

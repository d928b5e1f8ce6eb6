/*
 * Drives the game from standard input with no screen. Main starts the room through Scenes.Start,
 * then passes each input line to Run until EngineLoop reports quitting or input ends. Run treats
 * the first word as a command or as an object path, acts on objects found through EngineLoop, and
 * then advances the engine one frame, or two when that frame built a scene. Show prints an active
 * object's tree with the visible state of its components, which gives a text view of the screen. A
 * failed command is printed to EngineLoop.Out and runs no frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the room, then reads one command a line and runs the frames, as the engine
/// and the player's taps would. `dotnet run --project host [PlayerPrefs file]`.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument, the prefs file is PlayerPrefs.txt, relative to the working directory.
        Scenes.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string line;
        // Quitting is checked before each read, so a quit raised during a command stops the loop
        // without reading another line.
        while (!EngineLoop.Quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        // Application.Quit is called however the loop ended, including at end of input.
        Application.Quit();
    }

    /// <summary>Runs one command; each but wait, mouse, show and quit is followed by one frame, and by one more when that frame loaded a scene.</summary>
    public static void Run(string line)
    {
        // Runs of spaces count as one separator, and a blank line runs no frame at all.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The argument is null when the line has one word; commands that need it then throw, and
        // the catch below reports the error.
        string argument = words.Length > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds are turned into 0.02 s frames and rounded, so "wait 0.5" runs 25
                    // frames; zero or a negative time runs none. The loop also stops early if a
                    // frame starts quitting.
                    for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / 0.02f); i > 0 && !EngineLoop.Quitting; i--)
                    {
                        EngineLoop.Frame();
                    }
                    return;
                case "mouse":
                    // Only the position is set and no frame runs; a missing third word throws and
                    // is reported.
                    Input.mousePosition = new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
                    return;
                case "show":
                    // With no path or "/", every root object is printed; with a path, only the
                    // first match is printed. Inactive matches are found, but Show prints nothing
                    // for them.
                    foreach (GameObject go in Find(argument ?? "/", true).Take(argument == null || argument == "/" ? int.MaxValue : 1))
                    {
                        Show(go, string.Empty);
                    }
                    return;
                case "quit":
                    Application.Quit();
                    return;
                case "open":
                case "close":
                    // Inactive objects are included in the search, so hidden panels can be opened;
                    // only the first match changes.
                    foreach (GameObject go in Find(argument, true).Take(1))
                    {
                        go.SetActive(words[0] == "open");
                    }
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly, or Enum.Parse throws and
                    // the error is reported.
                    Input.Press(Enum.Parse<KeyCode>(argument));
                    break;
                case "pause":
                case "resume":
                    EngineLoop.Broadcast("OnApplicationPause", words[0] == "pause");
                    break;
                default:
                    // Any other first word is a path to active objects, and every match gets the
                    // message in the second word.
                    foreach (GameObject go in Find(words[0], false))
                    {
                        // A disabled Button blocks every message to its object, not only onClick.
                        if (go.GetComponent<Button>() != null && !go.GetComponent<Button>().enabled)
                        {
                            EngineLoop.Out.WriteLine(words[0] + " is disabled");
                        }
                        else if (argument == "onClick" && go.GetComponent<Button>() != null)
                        {
                            go.GetComponent<Button>().onClick.Invoke();
                        }
                        else if (!(argument.StartsWith("On") || go.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods().Any(m => m.Name == argument)))
                            || !EngineLoop.Send(go, argument, words.Skip(2).ToArray<object>()))
                        {
                            EngineLoop.Out.WriteLine("no script on " + words[0] + " takes " + argument);
                        }
                    }
                    break;
            }
        }
        catch (Exception e) when (!(e is System.Reflection.TargetInvocationException))
        {
            // The filter lets TargetInvocationException pass, so an exception thrown inside a
            // script called by reflection leaves Run uncaught. Every other failure is printed, and
            // the frame is skipped.
            EngineLoop.Out.WriteLine("cannot run '" + line + "': " + e.Message);
            return;
        }
        // Cleared first, so only a scene built during this frame causes the second frame.
        Scenes.Loaded = false;
        EngineLoop.Frame();
        if (Scenes.Loaded)
        {
            // The player meets a new scene as the screen shows it, its scripts started.
            EngineLoop.Frame();
        }
    }

    private static List<GameObject> Find(string path, bool includeInactive)
    {
        // "/" means the root objects among active ones; any other path goes to EngineLoop.Find. A
        // miss is printed and returns an empty list, so the caller's loop does nothing.
        List<GameObject> found = path == "/" ? EngineLoop.AllObjects(false).Where(g => g.transform.parent == null).ToList() : EngineLoop.Find(path, includeInactive).ToList();
        if (found.Count == 0)
        {
            EngineLoop.Out.WriteLine("no " + (includeInactive ? "" : "active ") + "object at " + path);
        }
        return found;
    }

    /// <summary>Prints the object and its active children as the screen shows them.</summary>
    public static void Show(GameObject go, string indent)
    {
        // Returning here also skips all children, so a hidden panel prints nothing at any depth.
        if (!go.activeInHierarchy)
        {
            return;
        }
        var parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            // Each component adds at most one part. A Button adds one only when it is disabled.
            switch (c)
            {
                case Text text:
                    parts.Add("\"" + text.text + "\"");
                    break;
                case Image image:
                    // Only values that differ from the default are shown: the sprite name if there
                    // is one, the fill when it is below 1 (0.25 prints "fill 0.25"), and the
                    // colour when red or alpha is below 1.
                    parts.Add("image" + (image.sprite != null ? " " + image.sprite.name : "") + (image.fillAmount < 1f ? $" fill {image.fillAmount:0.###}" : "") + (image.color.r < 1f || image.color.a < 1f ? " " + image.color : ""));
                    break;
                case SpriteRenderer sprite:
                    parts.Add("sprite " + sprite.sprite?.name + " " + sprite.color);
                    break;
                case Animator animator:
                    parts.Add("animator {" + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)) + "}");
                    break;
                case SkeletonAnimation skeleton:
                    parts.Add("skeleton [" + skeleton.state + "] {" + string.Join(", ", skeleton.skeleton.slots.Select(s => s.Key + "=" + (s.Value.Attachment?.Name ?? "none"))) + "}");
                    break;
                case HorizontalLayoutGroup layout:
                    parts.Add("spacing " + layout.spacing);
                    break;
                case Button button when !button.enabled:
                    parts.Add("disabled");
                    break;
                case ParticleSystem particles:
                    parts.Add("particles " + particles.particleCount);
                    break;
                case AudioSource source:
                    parts.Add("audio " + source.clip?.name + (source.isPlaying ? " playing" : "") + " volume " + source.volume);
                    break;
            }
        }
        float angle = go.transform.localRotation.eulerZ;
        // Rotations within 0.01 degrees of zero are not printed; other angles are printed with one
        // decimal.
        if (Math.Abs(angle) > 0.01f)
        {
            parts.Add($"rotated {angle:0.#}°");
        }
        // Positions are printed only for objects with CloudAnimation or BubblesScript.
        if (go.GetComponent<CloudAnimation>() != null || go.GetComponent<BubblesScript>() != null)
        {
            parts.Add("at " + go.transform.localPosition);
        }
        // A line reads as the indent and name, then ": " and the parts joined by "; ", for example
        // Label: "Play".
        EngineLoop.Out.WriteLine(indent + go.name + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // Each level of depth adds two spaces of indent.
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}

// The start: plays the engine's part. It registers the scenes, loads the home screen and runs the
// typed commands, from its arguments or else from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Runs Start once, then the arguments as one command line; standard input is read only when
    /// there are no arguments, one command line per input line, until the input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        Start();
        if (args.Length > 0) {
            Run(args);
        }
        // args.Length is tested before ReadLine, so the console is never read when arguments were
        // given.
        for (string line; args.Length == 0 && (line = Console.ReadLine()) != null;) {
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    public static void Start()
    {
        // Register has to run before LoadScene(0): it fills EngineHost.scenes, and its first
        // entry, Home, is build index 0.
        EngineHost.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Words are taken left to right. load, click and wait also consume the word after them, so
    /// "load 3 wait 2 show" is three commands. hold, release, show and prefs take no argument.
    /// </summary>
    public static void Run(params string[] words)
    {
        for (int i = 0; i < words.Length; i++) {
            // After the last word the argument is "", which fails every parse and matches no
            // button name.
            string arg = i + 1 < words.Length ? words[i + 1] : "";
            switch (words[i]) {
                case "load":
                    i++;
                    if (int.TryParse(arg, out int index) && index >= 0 && index < SceneManager.sceneCountInBuildSettings) {
                        SceneManager.LoadScene(index);
                    } else {
                        Console.WriteLine("no scene " + arg);
                    }
                    break;
                case "click":
                    i++;
                    // Only an enabled button with exactly this name counts; when several match,
                    // the first one found is clicked.
                    Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg && b.enabled);
                    if (button == null) {
                        Console.WriteLine("no button " + arg);
                    } else {
                        button.onClick.Invoke();
                    }
                    break;
                case "hold":
                case "release":
                    EngineHost.touch = words[i] == "hold";
                    break;
                case "wait":
                    i++;
                    // When the parse fails, TryParse leaves seconds at 0, so no frames are stepped
                    // after the message.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
                        Console.WriteLine("not a number of seconds: " + arg);
                    }
                    // Steps 60 frames per second, rounded: "wait 0.25" gives 15 steps and "wait 2"
                    // gives 120.
                    for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--) {
                        EngineHost.Step();
                    }
                    break;
                case "show":
                    Show();
                    break;
                case "prefs":
                    foreach (KeyValuePair<string, object> pref in EngineHost.Prefs) {
                        Console.WriteLine($"{pref.Key} = {pref.Value}");
                    }
                    break;
                default:
                    Console.WriteLine("unknown word " + words[i]);
                    break;
            }
        }
    }

    /// <summary>
    /// Prints each object that has text, an image, a RectTransform or a button. It then prints the
    /// virtual camera with the highest Priority as the live one; on a tie, OrderByDescending keeps
    /// the first one found.
    /// </summary>
    static void Show()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>()) {
            List<string> parts = new List<string>();
            if (t.GetComponent<Text>() is Text text) {
                parts.Add($"text \"{text.text}\" {text.color}");
            }
            if (t.GetComponent<Image>() is Image image) {
                parts.Add($"image {image.sprite?.name ?? "-"} {image.color} fill {image.fillAmount:0.##}");
            }
            if (t is RectTransform rect) {
                parts.Add($"anchors {rect.anchorMin}");
            }
            if (t.GetComponent<Button>() != null) {
                parts.Add("button");
            }
            if (parts.Count > 0) {
                Console.WriteLine(t.name + ": " + string.Join(", ", parts));
            }
        }
        CinemachineVirtualCamera live = Object.FindObjectsOfType<CinemachineVirtualCamera>().OrderByDescending(c => c.Priority).FirstOrDefault();
        if (live != null) {
            // m_Follow is tested through UnityEngine.Object's bool conversion, so a missing target
            // prints "nothing".
            Console.WriteLine($"camera: {live.name}, follows {(live.m_Follow ? live.m_Follow.name : "nothing")}");
        }
    }
}

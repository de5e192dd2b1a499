/*
 * Takes an optional data folder from the arguments, registers both scene builders and points the
 * preferences at that folder. It then loads scene 0 and runs one frame, so the first show already
 * lists controls. After that it reads one command a line and hands each to a Host call that runs
 * frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the engine's part: loads scene 0 on the engine stand-in and plays the scenes from typed
// commands, one a line, until the input ends or "quit".
public static class Program
{
    public static void Main(string[] args)
    {
        // Only the exact pair "--data FOLDER" is read; any other argument list uses the folder
        // save.
        var folder = args.Length == 2 && args[0] == "--data" ? args[1] : "save";

        Host.RegisterScene(0, Scenes.BuildMenu);
        Host.RegisterScene(1, Scenes.BuildGame);
        // This must come before LoadScene, because Awake methods read preferences during the load,
        // as AudioController.Awake does through LoadVolumes.
        Host.SetDataFolder(folder);
        Host.LoadScene(0);
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;

            switch (words[0])
            {
                case "show":
                    Host.Listing().ForEach(Console.WriteLine);
                    break;
                case "press":
                    var nth = 1;
                    // A trailing number counts only after at least one caption word: "press Play
                    // 2" presses the second Play button, while "press 2" presses a button
                    // captioned 2. A failed TryParse sets nth to 0, but counted is then false, so
                    // 1 is used.
                    var counted = words.Length > 2 && int.TryParse(words.Last(), out nth);
                    var caption = string.Join(" ", words.Skip(1).Take(words.Length - (counted ? 2 : 1)));
                    Console.WriteLine(Host.Press(caption, counted ? nth : 1)
                        ? "pressed " + caption
                        : "no control '" + caption + "' was drawn");
                    break;
                case "slide":
                    Host.Slide(int.Parse(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "swipe":
                    // Any word other than left swipes right.
                    Host.Swipe(words[1] == "left");
                    break;
                case "key":
                    Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    break;
                case "wait":
                    Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "objects":
                    Host.Objects(words.Length > 1 ? words[1] : string.Empty).ForEach(Console.WriteLine);
                    break;
                default:
                    Console.WriteLine("commands: show, press CAPTION [N], slide N VALUE, swipe left|right, key Q|H|S, wait SECONDS, objects PREFIX, quit");
                    break;
            }
        }
    }
}

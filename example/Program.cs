/*
 * Builds the scene, runs 0.3 seconds of frames, then reads stdin one command per line until input
 * ends. Each command is followed by 0.1 seconds of frames, so its effects settle before the next
 * line. A failing command, such as one with a missing word or an unparsable number, prints its
 * message and the loop goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game and reads commands from stdin: click PATH, drag PATH PATH, wait SECONDS, tree, quit.
/// The first argument, if given, is the data folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Build(args.Length > 0 ? args[0] : Application.persistentDataPath);
        Host.Wait(0.3f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                switch (words[0])
                {
                    case "click":
                        Host.Click(words[1]);
                        break;
                    case "drag":
                        Host.Drag(words[1], words[2]);
                        break;
                    case "wait":
                        // The invariant culture makes "wait 0.5" parse the same under every system
                        // locale.
                        Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "tree":
                        Host.Tree();
                        break;
                    case "quit":
                        Host.Quit();
                        // Returning skips the Host.Quit after the loop, so quit and end of input
                        // each call it once.
                        return;
                    default:
                        Console.WriteLine("commands: click PATH, drag PATH PATH, wait SECONDS, tree, quit");
                        break;
                }
                Host.Wait(0.1f);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        Host.Quit();
    }
}

/*
 * Runs the game from text commands. Scene.Load builds the scene, then each non-blank line of
 * standard input is split on spaces, and its first word picks a Scene call, until input ends or
 * Application.Quit sets quitRequested. Unknown commands, missing arguments and unparsable numbers
 * print the usage line instead of ending the loop.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the scene and plays it with a player's commands, one a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so "mouse  3   4" still gives three words and blank lines
            // are skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // When commands come from a file or pipe, each one is echoed so the transcript shows
            // it next to its output.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            try
            {
                switch (words[0])
                {
                    case "click":
                        if (!Scene.Click(words[1]))
                        {
                            Console.WriteLine("(aucun bouton actif nommé " + words[1] + ")");
                        }
                        break;
                    case "mouse":
                        Scene.Mouse(Number(words[1]), Number(words[2]));
                        break;
                    case "release":
                        Scene.Release();
                        break;
                    case "wait":
                        Scene.Wait(Number(words[1]));
                        break;
                    case "show":
                        Scene.Show();
                        break;
                    default:
                        throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Commandes : click NOM, mouse X Z, release, wait S, show");
            }
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same on every machine, whatever its local
        // decimal separator.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}

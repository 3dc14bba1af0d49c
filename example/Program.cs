/*
 * Reads an optional --seed value and keeps preferences in a file under local application data. It
 * then prints the command help and the title screen, and runs one command per input line until the
 * game quits or input ends.
 */
using System;
using System.IO;

/// <summary>
/// Plays the game from typed commands, one a line, and prints what a player would see and hear.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int? seed = null;
        int i = Array.IndexOf(args, "--seed");
        if (i >= 0 && i + 1 < args.Length)
        {
            // int.Parse throws if the value after --seed is not a number.
            seed = int.Parse(args[i + 1]);
        }
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Assembly-CSharp.prefs");
        Console.WriteLine("Commands: key names pressed together for one frame (Return, A S D, DownArrow, Alpha7),");
        Console.WriteLine("hold KEY, release KEY, type TEXT, wait SECONDS. The game runs at 60 frames a second.");
        Print(Game.Start(prefs, seed));
        string line;
        while (!Game.Quit && (line = Console.ReadLine()) != null)
        {
            Print(Game.Run(line));
        }
    }

    static void Print(System.Collections.Generic.List<string> lines)
    {
        foreach (string line in lines)
        {
            Console.WriteLine(line);
        }
        // A blank line ends each command's output.
        Console.WriteLine();
    }
}

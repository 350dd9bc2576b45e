// The host's part of Unity for this game: registers the scenes, loads Menu, runs the frames, and
// reads the player's touches as typed commands (Commands.cs) until quit or the end of input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingGame");
        Directory.CreateDirectory(Application.persistentDataPath);
        Console.WriteLine("Saves: " + Application.persistentDataPath);
        Scenes.Register();
        EngineHost.LoadScene("Menu");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            try
            {
                Commands.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
        EngineHost.Quit();
    }
}

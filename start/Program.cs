// The start: does the engine's part for the game. It registers the first scene, loads it, runs the
// frame loop until Application.Quit or the frame limit given as the first argument, and feeds the
// console's keys to Input. The game's log is printed by the engine stand-in's Debug.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : -1;
        var keys = new ConcurrentQueue<char>();
        var reader = new Thread(() => ReadKeys(keys)) { IsBackground = true };
        reader.Start();

        FirstScene.Register();
        SceneManager.LoadScene(0);
        Console.WriteLine("Keys: Enter clicks the middle of the screen, Escape goes back, any other key is passed on as it is.");
        string scene = null;
        for (int frame = 0; (frames < 0 || frame < frames) && !Host.QuitRequested; frame++)
        {
            char key;
            // Keys piped in are taken one every four seconds of game time, as a person would press them.
            if ((!Console.IsInputRedirected || frame % 120 == 119) && keys.TryDequeue(out key))
            {
                Press(key);
            }
            Host.Step(1f / 30f);
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                Console.WriteLine("[scene " + scene + " loaded]");
            }
            if (frames < 0)
            {
                Thread.Sleep(33);
            }
        }
        Console.WriteLine(Host.QuitRequested ? "The game quit." : "Frame limit reached.");
        return 0;
    }

    static void ReadKeys(ConcurrentQueue<char> keys)
    {
        while (true)
        {
            int c;
            if (Console.IsInputRedirected)
            {
                c = Console.In.Read();
                if (c < 0)
                {
                    return;
                }
            }
            else
            {
                ConsoleKeyInfo info = Console.ReadKey(true);
                c = info.Key == ConsoleKey.Escape ? 27 : info.Key == ConsoleKey.Enter ? '\n' : info.KeyChar;
            }
            keys.Enqueue((char)c);
        }
    }

    /// <summary>
    /// Enter is a click at the middle of the screen, Escape the back button; letters, digits and the
    /// space bar are the keys of the same name.
    /// </summary>
    static void Press(char key)
    {
        if (key == '\n' || key == '\r')
        {
            Host.MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Host.PressMouseButton(0);
            return;
        }
        if (key == 27)
        {
            Host.PressKey(KeyCode.Escape);
            return;
        }
        KeyCode code;
        string name = char.IsDigit(key) ? "Alpha" + key : key == ' ' ? "Space" : char.ToUpperInvariant(key).ToString();
        if (Enum.TryParse(name, out code))
        {
            Host.PressKey(code);
        }
    }
}

// The Player: starts the game and reads the player's input as typed commands (see README).
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Game.DefaultDataPath;
            for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
            Engine.SceneLoaded = name => Console.WriteLine("[scene] " + name);
            Game.Start(data);
            Engine.RunFrames(1);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Command(line.Trim());
            Engine.Quit();
            return 0;
        }

        /// <summary>One typed command: wait SECONDS, send OBJECT METHOD [ARG], tree.</summary>
        public static void Command(string line)
        {
            var parts = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return;
            switch (parts[0])
            {
                case "wait":
                    float seconds = parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 1f;
                    Engine.RunSeconds(seconds);
                    break;
                case "send":
                    if (parts.Length < 3) { Console.WriteLine("usage: send OBJECT METHOD [ARG]"); break; }
                    var go = GameObject.Find(parts[1]);
                    if (go == null) { Console.WriteLine("no active object named " + parts[1]); break; }
                    if (parts.Length > 3) go.SendMessage(parts[2], parts[3]); else go.SendMessage(parts[2]);
                    Engine.RunFrames(1);
                    break;
                case "tree":
                    Console.Write(Engine.Tree());
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS | send OBJECT METHOD [ARG] | tree");
                    break;
            }
        }
    }
}

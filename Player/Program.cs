// The Player: starts the game and reads the player's input as typed commands (see README).
using System;
using System.Globalization;
using System.Reflection;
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

        /// <summary>The active object of that name; NAME#N: the N-th of the active objects of that name (e.g. a list's panes).</summary>
        static GameObject Nth(string name)
        {
            int hash = name.LastIndexOf('#');
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out int n)) return GameObject.Find(name);
            name = name.Substring(0, hash);
            var all = Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name);
            return n >= 1 && n <= all.Length ? all[n - 1].gameObject : null;
        }

        /// <summary>One typed command: wait SECONDS, send OBJECT[#N] METHOD (a tap on a button), click LABEL (an IMGUI button of a debug screen), type OBJECT TEXT (into an input field), key NAME [SECONDS] (hold a key), tree.</summary>
        public static void Command(string line)
        {
            var parts = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return;
            try { Run(parts, line); } catch (Exception ex) { Engine.LogException(ex); }    // printed as a script's; the Player reads on
        }

        static void Run(string[] parts, string line)
        {
            switch (parts[0])
            {
                case "wait":
                    float seconds = parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 1f;
                    Engine.RunSeconds(seconds);
                    break;
                case "send":
                    // a tap, as a finger gives it: NGUI's click message OnClick (whatever its access) or a button's handler
                    // that the game's script declares (public, no parameters, named as its buttons' handlers are:
                    // …_FromNGUI, …Click, a dialog's Close), on an object whose colliders, its own and its children's, are
                    // not all off (a locked course's flag)
                    if (parts.Length < 3) { Console.WriteLine("usage: send OBJECT METHOD"); break; }
                    if (parts.Length > 3) { Console.WriteLine("refused: send is a tap, it passes no argument"); break; }
                    var go = Nth(parts[1]);
                    if (go == null) { Console.WriteLine("no active object named " + parts[1]); break; }
                    string method = parts[2];
                    if (!method.EndsWith("_FromNGUI") && !method.EndsWith("Click") && method != "Close") { Console.WriteLine("refused: " + method + " is not a button's handler"); break; }
                    var colliders = go.GetComponentsInChildren<Collider>(true);
                    if (colliders.Length > 0 && !Array.Exists(colliders, c => c.enabled && c.gameObject.activeInHierarchy)) { Console.WriteLine("refused: " + parts[1] + " can't be tapped, its colliders are off"); break; }
                    bool tapped = false;
                    var flags = BindingFlags.Instance | BindingFlags.Public | (method == "OnClick" ? BindingFlags.NonPublic : 0);
                    foreach (var b in go.GetComponents<MonoBehaviour>())
                    {
                        var m = b.GetType().GetMethod(method, flags, null, Type.EmptyTypes, null);
                        if (m == null || (method != "OnClick" && m.DeclaringType.Assembly != typeof(AppManager).Assembly)) continue;
                        tapped = true;
                        try { m.Invoke(b, null); } catch (TargetInvocationException ex) { Engine.LogException(ex.InnerException ?? ex); }
                    }
                    if (!tapped) { Console.WriteLine("refused: " + parts[1] + " has no button handler " + method + "() that a tap could call"); break; }
                    Engine.RunFrames(1);
                    break;
                case "click":
                    if (parts.Length < 2) { Console.WriteLine("usage: click LABEL"); break; }
                    GUI.Click(line.Substring(line.IndexOf(' ') + 1).Trim().Replace("\\n", "\n"));   // \n in the label: a new line
                    Engine.RunFrames(1);
                    break;
                case "type":
                    // type OBJECT TEXT: the keyboard's text into the input field on that object (an NGUI UIInput)
                    if (parts.Length < 3) { Console.WriteLine("usage: type OBJECT TEXT"); break; }
                    var field = GameObject.Find(parts[1]);
                    var input = field == null ? null : field.GetComponent<UIInput>();
                    if (input == null) { Console.WriteLine("no active input named " + parts[1]); break; }
                    input.value = line.Substring(4).TrimStart().Substring(parts[1].Length).Trim();
                    Engine.RunFrames(1);
                    break;
                case "key":
                    // key NAME [SECONDS]: the player holds a key (a KeyCode name, e.g. Space: the ride's jump) that long, one frame by default
                    if (parts.Length < 2 || !Enum.TryParse<KeyCode>(parts[1], true, out var key)) { Console.WriteLine("usage: key NAME [SECONDS]"); break; }
                    Input.Press(key);
                    if (parts.Length > 2 && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var held)) Engine.RunSeconds(held); else Engine.RunFrames(1);
                    Input.Release(key);
                    Engine.RunFrames(1);
                    break;
                case "tree":
                    Console.Write(Engine.Tree());
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS | send OBJECT[#N] METHOD | click LABEL | type OBJECT TEXT | key NAME [SECONDS] | tree");
                    break;
            }
        }
    }
}

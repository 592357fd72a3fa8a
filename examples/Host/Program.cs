// Does Unity's part for the game's scripts: starts the stand-in servers unless they already
// answer, builds scene first_page and runs frames on a virtual clock, reading typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Drives the game from text: each command runs through act, which settles pending work and
    /// prints what changed on screen.
    /// </summary>
    public static class Program
    {
        /// <summary>One frame of the virtual clock in `wait`.</summary>
        public const float step = 0.02f;

        /// <summary>
        /// Returns 0 when input ends or on quit. Any exception from run is printed as an error
        /// line, and the loop keeps reading.
        /// </summary>
        public static int Main(string[] args)
        {
            start();
            while (true)
            {
                var line = Console.ReadLine();
                if (line == null) return 0;
                // Echoes piped input so that a transcript shows each command before its output.
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                if (line.Trim() == "quit") return 0;
                try { Console.WriteLine(run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
        }

        static bool answers(int port)
        {
            // A successful TCP connect to localhost means a server already listens on the port; a
            // refused connect throws SocketException and gives false.
            try { using (var c = new TcpClient()) { c.Connect("127.0.0.1", port); return true; } }
            catch (SocketException) { return false; }
        }

        /// <summary>Starts the servers unless they answer, points the web at them, opens first_page.</summary>
        public static void start()
        {
            if (!answers(Server.Backend.Port)) Server.Backend.Start(Server.Backend.Port);
            if (!answers(Server.Relay.Port)) Server.Relay.Start(Server.Relay.Port);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Backend.Port);
            // This must be set before Runtime.load so that first_page is built by Scenes.build;
            // what load shows is printed as the first screen.
            Runtime.scene_builder = Scenes.build;
            Console.WriteLine(act(() => Runtime.load("first_page")));
        }

        /// <summary>Runs one typed command and returns what it printed.</summary>
        public static string run(string line)
        {
            // Extra spaces are dropped, so "  click  dice  roll " gives [click, dice, roll].
            var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            switch (w[0])
            {
                // Runs an empty action first, so pending work settles and any change is reported
                // before the full listing.
                case "show": var changed = act(() => { }); return (changed == "" ? "" : changed + Environment.NewLine) + show();
                case "set":
                    // set NAME FIELD TEXT takes the first component whose field named FIELD holds
                    // an InputField, and First throws when no component has one. The words after
                    // FIELD are rejoined with single spaces.
                    var input = find(w[1]).GetComponents<MonoBehaviour>().Select(c => c.GetType().GetField(w[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(c)).OfType<InputField>().First();
                    if (input.readOnly) return "refused: " + w[2] + " is read-only";
                    return act(() => input.text = string.Join(" ", w.Skip(3)));
                case "click": return click(w[1], w[2], w.Length > 3 ? w[3] : null);
                // Parses with the invariant culture so that "0.5" reads the same on every locale.
                case "wait": return act(() => wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)));
                // Every key command presses Escape, and any further words are ignored.
                case "key": return act(() => Runtime.key_down(KeyCode.Escape));
                // Only the word true gives true; any other word sends false.
                case "focus": return act(() => Runtime.broadcast("OnApplicationFocus", w[1] == "true"));
                case "pointer":
                    // The target is found before act runs, so a missing object becomes an error
                    // line and nothing settles.
                    var target = find(w[2]);
                    return act(() =>
                    {
                        foreach (var c in target.GetComponents<MonoBehaviour>())
                        {
                            if (w[1] == "down" && c is IPointerDownHandler d) d.OnPointerDown(new PointerEventData());
                            if (w[1] == "up" && c is IPointerUpHandler u) u.OnPointerUp(new PointerEventData());
                        }
                    });
                // Only on turns the network on; any other word turns it off.
                case "net": return act(() => Runtime.net_on = w[1] == "on");
                default: return "unknown command: " + w[0];
            }
        }

        /// <summary>An active object by name; NAME#k is the k-th of several with that name.</summary>
        static GameObject find(string name)
        {
            // "label#2" is the second active object named label in all_objects order. This is the
            // same numbering visible uses for its keys, so names printed by show can be typed
            // back.
            var parts = name.Split('#');
            int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            var found = Runtime.all_objects.Where(o => o.name == parts[0] && o.activeInHierarchy).Skip(k - 1).FirstOrDefault();
            if (found == null) throw new ArgumentException("no active object " + name);
            return found;
        }

        static string click(string name, string method, string arg)
        {
            var go = find(name);
            var button = go.GetComponent<Button>();
            // Objects without a Button can always be clicked; a Button that is disabled or not
            // interactable refuses the click.
            if (button != null && (!button.interactable || !button.enabled)) return "refused: " + name + " is not interactable";
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                // Components are tried in order. The first public instance method with the right
                // name and 0 or 1 parameters wins, and the argument is parsed as an int.
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                // A throw inside the invoked method arrives as TargetInvocationException, which
                // act prints as an exception line.
                if (m != null) return act(() => m.Invoke(c, arg == null ? null : new object[] { int.Parse(arg) }));
            }
            return "no method " + method + " on " + name;
        }

        /// <summary>Runs frames on the virtual clock; web and Photon replies are awaited in between.</summary>
        public static void wait(float seconds)
        {
            // The frame count is seconds/step rounded to even, so wait 1 runs 50 frames and wait
            // 0.01 gives 0.5, which rounds to 0 and runs none.
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                // Settling before each frame lets replies land while the clock stands still; after
                // that the clock moves one step.
                settle();
                Runtime.frame(step);
            }
        }

        /// <summary>Runs frames with the clock standing still until nothing is pending.</summary>
        public static void settle()
        {
            // Stops after three frames in a row with nothing pending and the same scene, or after
            // 30 real seconds. If work is pending for five frames and then idle, settling ends
            // after eight frames; a scene change restarts the count so the new scene's first
            // frames run.
            var until = DateTime.Now.AddSeconds(30);
            for (int idle = 0; idle < 3 && DateTime.Now < until;)
            {
                var scene = Runtime.scene_name;
                bool busy = Runtime.pending;
                Runtime.frame(0f);
                // Pending is read before the frame runs, and sleeping 2 ms gives replies time to
                // arrive.
                if (busy) Thread.Sleep(2);
                idle = busy || scene != Runtime.scene_name ? 0 : idle + 1;
            }
        }

        static Dictionary<string, (string value, int writes)> visible()
        {
            // Maps each active object to its shown value and its Text's writes count. An
            // InputField shows as [text] with count 0, and other objects show as empty.
            var seen = new Dictionary<string, (string, int)>();
            foreach (var go in Runtime.all_objects.Where(o => o.activeInHierarchy))
            {
                var text = go.GetComponent<Text>();
                var input = go.GetComponent<InputField>();
                string key = go.name;
                // Duplicate names get suffixes: the second active dice is dice#2 and the third is
                // dice#3.
                for (int k = 2; seen.ContainsKey(key); k++) key = go.name + "#" + k;
                seen[key] = input != null ? ("[" + input.text + "]", 0) : (text?.text ?? "", text?.writes ?? 0);
            }
            return seen;
        }

        /// <summary>Does something, settles, and tells what changed on screen.</summary>
        public static string act(Action action)
        {
            var before = visible();
            var scene = Runtime.scene_name;
            var printed = new List<string>();
            // Output goes into printed while the action runs and is restored in finally, even when
            // an exception propagates to Main.
            var output = Runtime.output;
            Runtime.output = s => printed.Add(s);
            try
            {
                // Only TargetInvocationException is caught here; any other exception skips settle.
                try { action(); }
                catch (TargetInvocationException e) { printed.Add("exception: " + e.InnerException.Message); }
                settle();
            }
            finally { Runtime.output = output; }
            var after = visible();
            bool same_scene = scene == Runtime.scene_name;
            // After a scene change every key counts as new, so each non-empty value is listed and
            // no shown lines appear.
            if (!same_scene) printed.Add("scene: " + Runtime.scene_name);
            foreach (var pair in after)
            {
                bool was = before.TryGetValue(pair.Key, out var old) && same_scene;
                // The writes count is part of the compared tuple, so rewriting a Text with the
                // same words is still reported. A new object with no text prints shown: NAME, and
                // objects that went away are not reported.
                if (pair.Value.value != "" && (!was || old != pair.Value)) printed.Add(pair.Key + ": " + pair.Value.value);
                else if (same_scene && !was) printed.Add("shown: " + pair.Key);
            }
            return string.Join(Environment.NewLine, printed);
        }

        static string show()
        {
            var lines = new List<string> { "scene: " + Runtime.scene_name };
            lines.AddRange(visible().Where(p => p.Value.value != "").Select(p => p.Key + ": " + p.Value.value));
            // Lists active buttons that are both interactable and enabled, the same test click
            // applies.
            var buttons = Runtime.all_objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() is Button b && b.interactable && b.enabled).Select(o => o.name);
            if (buttons.Any()) lines.Add("buttons: " + string.Join(" ", buttons));
            foreach (var go in Runtime.all_objects.Where(o => o.activeInHierarchy))
                foreach (var c in go.GetComponents<MonoBehaviour>().Where(c => c.GetType().Name == go.name))
                {
                    // Scripts are matched where the type name equals the object name, as
                    // add_script builds them. DeclaredOnly skips inherited methods, IsSpecialName
                    // drops property setters, names starting with On are skipped, and Distinct
                    // folds overloads.
                    var methods = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(m => m.ReturnType == typeof(void) && !m.IsSpecialName && !m.Name.StartsWith("On")).Select(m => m.Name);
                    if (methods.Any()) lines.Add("click " + go.name + ": " + string.Join(" ", methods.Distinct()));
                }
            if (Runtime.scene_name == "game_play") lines.Add(Scenes.board_text());
            return string.Join(Environment.NewLine, lines);
        }
    }
}

// Drives the game the way the host program does: its scenes, its frames, its typed commands.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Play
    {
        public const string phone = "9000000001", password = "demo123";

        static Play()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs"));
            // Servers of their own, apart from any host running on the default ports.
            Environment.SetEnvironmentVariable("BACKEND_PORT", free_port().ToString());
            Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:" + free_port());
            Host.Program.start();
        }

        static int free_port()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A typed command, as at the host's prompt; returns what it printed.</summary>
        public static string run(string command) => Host.Program.run(command);

        /// <summary>Opens a scene as the game would with SceneManager.LoadScene.</summary>
        public static string load(string scene) => Host.Program.act(() => Runtime.load(scene));

        /// <summary>Logs the demo player (or another) in through the login scene.</summary>
        public static string login(string user = phone, string pass = password)
        {
            load("login");
            run("set login mobile " + user);
            run("set login password " + pass);
            return run("click login loginadd");
        }

        /// <summary>The text of the first active object of that name.</summary>
        public static string text(string name) =>
            Runtime.all_objects.First(o => o.name == name && o.activeInHierarchy).GetComponent<Text>().text;

        public static bool active(string name) => GameObject.Find(name) != null;

        public static T script<T>() where T : class => UnityEngine.Object.FindObjectOfType<T>();
    }
}

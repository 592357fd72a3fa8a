// Stand-in for the Photon client's realtime layer (namespace Photon.Realtime): room options, event
// options, players, the server settings, and the networking client that keeps the TCP link to the
// relay in stubs/Server. A background thread reads the relay's lines and only queues them;
// PhotonNetwork handles the queue on the main thread at the start of each frame.
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Photon.Realtime
{
    public enum ReceiverGroup { Others, All }

    public class RaiseEventOptions
    {
        public ReceiverGroup Receivers;
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
        public byte MaxPlayers;
        public string[] CustomRoomPropertiesForLobby;
        public Hashtable CustomRoomProperties;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();
    }

    public class Player
    {
        internal Player() { }
    }

    /// <summary>FixedRegion is kept and ignored. The relay's address: env PHOTON_SERVER ("host:port"),
    /// else 127.0.0.1:5055.</summary>
    public class AppSettings
    {
        public string FixedRegion;

        static string env(int part)
        {
            var s = Environment.GetEnvironmentVariable("PHOTON_SERVER");
            int colon = s?.LastIndexOf(':') ?? -1;
            return colon < 0 ? null : part == 0 ? s.Substring(0, colon) : s.Substring(colon + 1);
        }

        internal string Server => env(0) ?? "127.0.0.1";
        internal int Port => int.TryParse(env(1), out var p) ? p : 5055;
    }

    public class LoadBalancingClient
    {
        public event Action<EventData> EventReceived;

        sealed class Link
        {
            internal readonly TcpClient tcp = new TcpClient();
            internal readonly ConcurrentQueue<JsonObject> inbox = new ConcurrentQueue<JsonObject>();

            internal void run(string host, int port)
            {
                string error = "connection closed";
                try
                {
                    tcp.Connect(host, port);
                    var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                    for (string line; (line = reader.ReadLine()) != null;) inbox.Enqueue(JsonNode.Parse(line).AsObject());
                }
                catch (Exception e) { error = $"no connection to {host}:{port}: {e.Message}"; }
                inbox.Enqueue(new JsonObject { ["op"] = "closed", ["error"] = error });
            }
        }

        Link link;
        internal bool connected, in_room;
        internal int actor, in_rooms;
        /// <summary>Replies still awaited: connect, create/join/join-random, own events sent to All.</summary>
        internal int awaiting;

        internal bool pending => link != null && (awaiting > 0 || !link.inbox.IsEmpty);

        internal bool connect(string host, int port)
        {
            if (link != null) return false;
            var l = link = new Link();
            awaiting = 1;
            new Thread(() => l.run(host, port)) { IsBackground = true }.Start();
            return true;
        }

        internal bool send(JsonObject message)
        {
            var l = link;
            if (l == null || !connected) return false;
            try
            {
                var bytes = Encoding.UTF8.GetBytes(message.ToJsonString() + "\n");
                lock (l) l.tcp.GetStream().Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception) { return false; } // the reader reports the broken link
        }

        internal bool take(out JsonObject message)
        {
            message = null;
            return link != null && link.inbox.TryDequeue(out message);
        }

        /// <summary>Closes the link (the relay tells the room); what it still had queued is dropped.</summary>
        internal void close(string error = null)
        {
            if (link == null) return;
            if (error != null) Console.Error.WriteLine("photon: " + error);
            link.tcp.Close();
            link = null;
            connected = in_room = false;
            awaiting = actor = 0;
        }

        internal void raise(EventData data)
        {
            var handlers = EventReceived;
            if (handlers == null) return;
            foreach (Action<EventData> h in handlers.GetInvocationList())
                try { h(data); }
                catch (Exception e) { Debug.LogException(e); }
        }
    }
}

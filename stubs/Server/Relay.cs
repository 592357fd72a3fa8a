// Stand-in for Photon's cloud: a TCP relay on loopback for the Photon client stand-in in stubs/Engine.
// One JSON object a line each way. Rooms have a name, max players (0 = no limit), visibility and
// custom properties; a room ends when its last member leaves. Nothing more.
//   client -> relay: {"op":"create","room":R,"max":N,"visible":B,"props":{K:V}}
//                    {"op":"join","room":R}   {"op":"join_random","props":{K:V},"max":N}
//                    {"op":"event","code":C,"to":"others"|"all","data":V}
//   relay -> client: {"op":"connected"} on accept; {"op":"joined","room":R,"actor":A};
//                    {"op":"create_failed"|"join_failed"|"join_random_failed","code":E,"message":M};
//                    {"op":"entered"|"left","actor":A} to the other members; {"op":"event","code":C,"sender":A,"data":V}
//   connected/joined/entered/left also carry "in_rooms", the number of players in rooms.
// Values (V) are the client's typed encoding; the relay compares and forwards them as they came.
// A connection that closes leaves its room.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public static class Relay
    {
        sealed class Room
        {
            public string name;
            public int max, next_actor = 1;
            public bool visible;
            public Dictionary<string, string> props;
            public List<Peer> members = new List<Peer>();
            public bool full => max > 0 && members.Count >= max;
        }

        sealed class Peer
        {
            public StreamWriter writer;
            public Room room;
            public int actor;

            public void send(JsonObject message)
            {
                try { writer.WriteLine(message.ToJsonString()); }
                catch (Exception) { } // its reader ends the connection
            }
        }

        static readonly object gate = new object();
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static TcpListener listener;

        /// <summary>The port part of env PHOTON_SERVER ("host:port"), else 5055.</summary>
        public static int Port
        {
            get
            {
                var s = Environment.GetEnvironmentVariable("PHOTON_SERVER");
                int colon = s?.LastIndexOf(':') ?? -1;
                return colon >= 0 && int.TryParse(s.Substring(colon + 1), out var port) ? port : 5055;
            }
        }

        /// <summary>Listens on 127.0.0.1 in the background; a second call does nothing.</summary>
        public static void Start(int port)
        {
            lock (gate)
            {
                if (listener != null) return;
                var l = new TcpListener(IPAddress.Loopback, port);
                l.Start();
                listener = l;
            }
            new Thread(() =>
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    new Thread(() => serve(tcp)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void serve(TcpClient tcp)
        {
            var stream = tcp.GetStream();
            var peer = new Peer { writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
            try
            {
                lock (gate) peer.send(new JsonObject { ["op"] = "connected", ["in_rooms"] = in_rooms() });
                var reader = new StreamReader(stream, Encoding.UTF8);
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    var m = JsonNode.Parse(line).AsObject();
                    lock (gate) handle(peer, m);
                }
            }
            catch (Exception) { } // a broken connection is a leave
            finally
            {
                lock (gate) leave(peer);
                tcp.Close();
            }
        }

        static void handle(Peer peer, JsonObject m)
        {
            Room room;
            string name = (string)m["room"] ?? Guid.NewGuid().ToString();
            switch ((string)m["op"])
            {
                case "create":
                    if (rooms.ContainsKey(name)) { fail(peer, "create_failed", 32766, "A game with the specified id already exist."); break; }
                    room = new Room
                    {
                        name = name, max = (int)m["max"], visible = (bool)m["visible"],
                        props = m["props"].AsObject().ToDictionary(p => p.Key, p => p.Value?.ToJsonString()),
                    };
                    leave(peer);
                    rooms[name] = room;
                    enter(peer, room);
                    break;
                case "join":
                    if (!rooms.TryGetValue(name, out room)) fail(peer, "join_failed", 32758, "Game does not exist");
                    else if (room.full) fail(peer, "join_failed", 32765, "Game full");
                    else enter(peer, room);
                    break;
                case "join_random":
                    var wanted = m["props"].AsObject();
                    int max = (int)m["max"];
                    // Rooms are picked only on visibility, free space, max players and equal
                    // property values, and only from the first match in dictionary order; the
                    // Photon cloud also passes over rooms that are closed to joining, which this
                    // relay has no notion of.
                    room = rooms.Values.FirstOrDefault(r => r.visible && !r.full && (max == 0 || r.max == max)
                        && wanted.All(p => r.props.TryGetValue(p.Key, out var v) && v == p.Value?.ToJsonString()));
                    if (room == null) fail(peer, "join_random_failed", 32760, "No match found");
                    else enter(peer, room);
                    break;
                case "event":
                    if (peer.room == null) break;
                    bool all = (string)m["to"] == "all";
                    var ev = new JsonObject { ["op"] = "event", ["code"] = (int)m["code"], ["sender"] = peer.actor, ["data"] = m["data"]?.DeepClone() };
                    foreach (var p in peer.room.members.ToList())
                        if (all || p != peer) p.send(ev);
                    break;
            }
        }

        static void fail(Peer peer, string op, int code, string message)
        {
            peer.send(new JsonObject { ["op"] = op, ["code"] = code, ["message"] = message });
        }

        static void enter(Peer peer, Room room)
        {
            leave(peer);
            peer.room = room;
            peer.actor = room.next_actor++;
            room.members.Add(peer);
            int n = in_rooms();
            peer.send(new JsonObject { ["op"] = "joined", ["room"] = room.name, ["actor"] = peer.actor, ["in_rooms"] = n });
            foreach (var p in room.members)
                if (p != peer) p.send(new JsonObject { ["op"] = "entered", ["actor"] = peer.actor, ["in_rooms"] = n });
        }

        static void leave(Peer peer)
        {
            var room = peer.room;
            if (room == null) return;
            room.members.Remove(peer);
            peer.room = null;
            if (room.members.Count == 0) rooms.Remove(room.name);
            int n = in_rooms();
            foreach (var p in room.members) p.send(new JsonObject { ["op"] = "left", ["actor"] = peer.actor, ["in_rooms"] = n });
        }

        static int in_rooms() => rooms.Values.Sum(r => r.members.Count);
    }
}

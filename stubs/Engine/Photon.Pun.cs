// Stand-in for the Photon client's Unity layer (namespace Photon.Pun): PhotonNetwork talks a line
// protocol (one JSON object a line) over TCP to the relay in stubs/Server. What the relay sends is
// handled on the main thread at the start of a frame: callbacks reach the MonoBehaviourPunCallbacks
// among the callback targets, events reach NetworkingClient.EventReceived. While a reply is awaited
// or a message is still queued, UnityEngine.Runtime counts the work as pending.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PunRPC : Attribute { }

    public enum RpcTarget { All }

    public class ServerSettings
    {
        public AppSettings AppSettings = new AppSettings();
    }

    public static class PhotonNetwork
    {
        static readonly List<object> targets = new List<object>();

        public static ServerSettings PhotonServerSettings { get; } = new ServerSettings();
        public static LoadBalancingClient NetworkingClient { get; } = new LoadBalancingClient();
        public static int CountOfPlayersInRooms => NetworkingClient.in_rooms;

        static PhotonNetwork()
        {
            Runtime.frame_start += deliver;
            Runtime.busy.Add(() => NetworkingClient.pending);
        }

        public static bool ConnectUsingSettings()
        {
            var s = PhotonServerSettings.AppSettings;
            return NetworkingClient.connect(s.Server, s.Port);
        }

        /// <summary>Leaves the room and closes the connection; the relay tells the others.</summary>
        public static void Disconnect() { NetworkingClient.close(); }

        /// <summary>
        /// typedLobby and expectedUsers are ignored here, whereas Photon uses them to choose the
        /// lobby and reserve slots for those users.
        /// </summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers)
        {
            var o = roomOptions ?? new RoomOptions();
            return room_op(new JsonObject
            {
                ["op"] = "create", ["room"] = roomName, ["max"] = (int)o.MaxPlayers, ["visible"] = o.IsVisible,
                ["props"] = Wire.encode(o.CustomRoomProperties),
            });
        }

        public static bool JoinRoom(string roomName) => room_op(new JsonObject { ["op"] = "join", ["room"] = roomName });

        public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) =>
            room_op(new JsonObject { ["op"] = "join_random", ["props"] = Wire.encode(expectedCustomRoomProperties), ["max"] = (int)expectedMaxPlayers });

        static bool room_op(JsonObject message)
        {
            var c = NetworkingClient;
            if (c.in_room || !c.send(message)) return false;
            c.awaiting++;
            return true;
        }

        /// <summary>
        /// Only ReceiverGroup.All changes the receivers (otherwise others get it); SendOptions and
        /// the other options are ignored, whereas Photon can send unreliably, cache events or
        /// target the master client.
        /// </summary>
        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            var c = NetworkingClient;
            bool all = raiseEventOptions?.Receivers == ReceiverGroup.All;
            if (!c.in_room) return false;
            var message = new JsonObject { ["op"] = "event", ["code"] = (int)eventCode, ["to"] = all ? "all" : "others", ["data"] = Wire.encode(eventContent) };
            if (!c.send(message)) return false;
            if (all) c.awaiting++;
            return true;
        }

        public static void AddCallbackTarget(object target) { if (!targets.Contains(target)) targets.Add(target); }

        public static void RemoveCallbackTarget(object target) { targets.Remove(target); }

        /// <summary>In a room, clones the scene object of that name (the host's prefab), with a PhotonView
        /// owned by the local actor; outside a room or without the prefab, as Photon does, returns null.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
        {
            if (!NetworkingClient.in_room) { Debug.Log("cannot instantiate " + prefabName + " outside a room"); return null; }
            var prefab = Runtime.all_objects.FirstOrDefault(o => o.name == prefabName && !o.destroyed);
            if (prefab == null) { Debug.Log("no prefab " + prefabName); return null; }
            var go = UnityEngine.Object.Instantiate(prefab);
            var view = go.GetComponent<PhotonView>() ?? go.AddComponent<PhotonView>();
            view.OwnerActorNr = NetworkingClient.actor;
            go.transform.position = position;
            go.SetActive(true);
            return go;
        }

        // Handles, on the main thread, everything the relay sent since the last frame.
        static void deliver()
        {
            var c = NetworkingClient;
            while (c.take(out var m))
            {
                var op = (string)m["op"];
                if (op == "closed") { c.close((string)m["error"]); continue; }
                if (m["in_rooms"] != null) c.in_rooms = (int)m["in_rooms"];
                if (op == "connected" || op == "joined" || op.EndsWith("_failed")) c.awaiting = Math.Max(0, c.awaiting - 1);
                short code = (short)(m["code"] != null ? (int)m["code"] : 0);
                string text = (string)m["message"];
                switch (op)
                {
                    case "connected": c.connected = true; call(t => t.OnConnectedToMaster()); break;
                    case "joined": c.in_room = true; c.actor = (int)m["actor"]; call(t => t.OnJoinedRoom()); break;
                    case "create_failed": call(t => t.OnCreateRoomFailed(code, text)); break;
                    case "join_failed": call(t => t.OnJoinRoomFailed(code, text)); break;
                    case "join_random_failed": call(t => t.OnJoinRandomFailed(code, text)); break;
                    // A fresh Player built from nothing in the message is passed, whereas Photon
                    // passes the player who entered or left.
                    case "entered": if (c.in_room) call(t => t.OnPlayerEnteredRoom(new Player())); break;
                    case "left": if (c.in_room) call(t => t.OnPlayerLeftRoom(new Player())); break;
                    case "event":
                        if (!c.in_room) break;
                        if ((int)m["sender"] == c.actor) c.awaiting = Math.Max(0, c.awaiting - 1);
                        c.raise(new EventData { Code = (byte)code, CustomData = Wire.decode(m["data"]) });
                        break;
                }
            }
        }

        static void call(Action<MonoBehaviourPunCallbacks> callback)
        {
            foreach (var t in targets.ToList())
                if (t is MonoBehaviourPunCallbacks cb && targets.Contains(t))
                    try { callback(cb); }
                    catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnEnable() { PhotonNetwork.AddCallbackTarget(this); }
        public virtual void OnDisable() { PhotonNetwork.RemoveCallbackTarget(this); }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }

    public class PhotonView : MonoBehaviour
    {
        public int OwnerActorNr { get; internal set; }
        public bool IsMine => OwnerActorNr == PhotonNetwork.NetworkingClient.actor;

        /// <summary>Calls the [PunRPC] method of that name on this object's components, locally.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (var c in gameObject.components.ToList())
                foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == methodName && m.GetCustomAttribute<PunRPC>() != null && m.GetParameters().Length == parameters.Length)
                        try { m.Invoke(c, parameters); }
                        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}

// Stand-in for the Photon client's base library (namespace ExitGames.Client.Photon): the property
// table, send options and the received event, plus the typed encoding of values on the relay's wire.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object> { }

    public struct SendOptions
    {
        public bool Reliability { get; set; }
    }

    public class EventData
    {
        public byte Code { get; internal set; }
        public object CustomData { get; internal set; }
    }

    /// <summary>Values as JSON tagged with their type ({"i":5}, {"s":"x"}, {"a":[...]}), so an int stays an int.</summary>
    internal static class Wire
    {
        internal static JsonNode encode(object v)
        {
            switch (v)
            {
                case null: return null;
                case int i: return new JsonObject { ["i"] = i };
                case string s: return new JsonObject { ["s"] = s };
                case object[] a:
                    var list = new JsonArray();
                    foreach (var x in a) list.Add(encode(x));
                    return new JsonObject { ["a"] = list };
                default: throw new NotSupportedException("cannot send a " + v.GetType().Name);
            }
        }

        internal static object decode(JsonNode n)
        {
            if (n == null) return null;
            foreach (var p in n.AsObject())
                switch (p.Key)
                {
                    case "i": return p.Value.GetValue<int>();
                    case "s": return p.Value.GetValue<string>();
                    case "a":
                        var a = p.Value.AsArray();
                        var values = new object[a.Count];
                        for (int k = 0; k < a.Count; k++) values[k] = decode(a[k]);
                        return values;
                }
            return null;
        }

        internal static JsonObject encode(Hashtable table)
        {
            var o = new JsonObject();
            if (table != null) foreach (var p in table) o[p.Key.ToString()] = encode(p.Value);
            return o;
        }
    }
}

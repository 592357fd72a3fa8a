/*
 * Exercises the game's online play against the relay, with each test driving the game through
 * Play's typed commands. A Peer, a bare TCP client that sends and receives newline-delimited JSON,
 * stands in for the other phone. A Peer connects and sends its create or join request, and its
 * constructor returns only after the relay answers "joined". After that, ev pushes events to the
 * game, and data reads the game's events back by code; every event code passed on the way is kept
 * in seen. The tests cover random matching with a bot fallback, private rooms by code, chat and
 * emoji, and refused joins, and two of them end the match by one side leaving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// All tests share the game's static state and one relay, and Play turns off test
    /// parallelisation, so they run one after another.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>The other phone: a bare client of the relay, speaking its JSON lines as that phone's game would.</summary>
        sealed class Peer : IDisposable
        {
            /// <summary>
            /// Connects to the relay on loopback at construction. The five-second receive timeout
            /// makes a ReadLine that gets no message throw instead of hanging the test.
            /// </summary>
            readonly TcpClient tcp = new TcpClient("127.0.0.1", Server.Relay.Port) { ReceiveTimeout = 5000 };
            readonly StreamReader reader;
            /// <summary>
            /// Codes of every event message that next reads, in arrival order, including those
            /// skipped while looking for another op or code. Tests count in it what the game sent,
            /// or check that something was never sent.
            /// </summary>
            public readonly List<int> seen = new List<int>();

            /// <summary>
            /// op is the raw JSON of the first request. The relay must answer "connected" first and
            /// "joined" after the request, so a constructed Peer is already in the room.
            /// </summary>
            public Peer(string op)
            {
                reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                next("connected");
                send(JsonNode.Parse(op).AsObject());
                next("joined");
            }

            void send(JsonObject m)
            {
                // The trailing newline frames the message: the relay reads one JSON object per
                // line.
                tcp.GetStream().Write(Encoding.UTF8.GetBytes(m.ToJsonString() + "\n"));
                Thread.Sleep(250); // lets the relay pass it on before the game's next frame
            }

            /// <summary>
            /// Sends event code to the other members, wrapping each string as an object with key s
            /// under data.a. For example, ev(3, "Rival", "99") sends a = [{s: "Rival"}, {s: "99"}].
            /// </summary>
            public void ev(int code, params string[] data) => send(new JsonObject
            {
                ["op"] = "event", ["code"] = code, ["to"] = "others",
                ["data"] = new JsonObject { ["a"] = new JsonArray(data.Select(d => (JsonNode)new JsonObject { ["s"] = d }).ToArray()) },
            });

            /// <summary>
            /// Reads lines until one has the wanted op and, when code is not 0, the wanted code;
            /// code 0 accepts any. Lines read past are dropped, but event codes among them still go
            /// into seen. If no line comes, the receive timeout throws; if the stream ends,
            /// ReadLine gives null and the parse throws.
            /// </summary>
            public JsonObject next(string op, int code = 0)
            {
                while (true)
                {
                    var m = JsonNode.Parse(reader.ReadLine()).AsObject();
                    if ((string)m["op"] == "event") seen.Add((int)m["code"]);
                    if ((string)m["op"] == op && (code == 0 || (int)m["code"] == code)) return m;
                }
            }

            /// <summary>The values of the next event with that code, skipping others.</summary>
            public string[] data(int code) => next("event", code)["data"]["a"].AsArray().Select(v => v.AsObject().First().Value.ToString()).ToArray();

            /// <summary>
            /// The pause gives the relay time to act on the closed socket before the test's next
            /// step.
            /// </summary>
            public void Dispose() { tcp.Close(); Thread.Sleep(100); }
        }

        static Peer join_code(string code) => new Peer("{\"op\":\"join\",\"room\":\"" + code + "\"}");
        /// <summary>
        /// Asks for a visible room for at most two members, with empty props, under the given code.
        /// </summary>
        static Peer create(string code) => new Peer("{\"op\":\"create\",\"room\":\"" + code + "\",\"max\":2,\"visible\":true,\"props\":{}}");

        /// <summary>
        /// In the first half nobody joins, so after the wait the game starts against a bot whose
        /// name comes from name_list. In the second half a peer joins at random before the wait
        /// ends.
        /// </summary>
        [Fact]
        public void prize_game_meets_the_other_phone_or_a_bot_after_the_wait()
        {
            Play.login();
            Play.run("click button vsmp2 5");
            Play.run("click free_chose_color chose_color 2");
            Assert.Contains("scene: game_play", Play.run("wait 5.3"));
            Assert.Equal("bot", player_status.type[1]);
            Assert.Contains(Play.text("pt2"), name_list.nam_listt);

            Play.login();
            Play.run("click button vsmp2 5");
            Play.run("click free_chose_color chose_color 2");
            Play.run("wait 2");
            // The peer asks for lvl.i 5, the same number the vsmp2 click carried, and joins two
            // seconds into the wait.
            using var peer = new Peer("{\"op\":\"join_random\",\"props\":{\"lvl\":{\"i\":5}},\"max\":2}");
            peer.ev(3, "Rival");
            Assert.Contains("scene: game_play", Play.run("wait 4.3"));
            // data skips events with other codes, and a skipped event is gone for later reads, so
            // these reads must follow the order the game sends them: name as 2, then 1 as 6.
            Assert.Equal(new[] { "Demo Player" }, peer.data(2));
            Assert.Equal(new[] { "1" }, peer.data(6));
            Assert.Equal("Rival", Play.text("pt2"));
            Assert.Equal("online", player_status.type[1]);
            Play.run("wait 1");
            Play.run("click dice roll");
            // Each roll is sent as event 7 carrying the value the game's dice shows.
            Assert.Equal(new[] { dice.dice_no.ToString() }, peer.data(7));
        }

        [Fact]
        public void private_room_by_code_mirrors_rolls_and_moves_and_the_leaver_loses()
        {
            Play.login();
            Play.run("click button pvt 10");
            Play.run("click photon_conn create_room");
            // Joins by the code the game displays after creating the room; event 3 then carries
            // the peer's name and id.
            var peer = join_code(Play.text("room_code"));
            peer.ev(3, "Rival", "99");
            Play.run("wait 0.1");
            Assert.Equal("Rival", Play.text("player2"));
            // The game answers with its own name and id as event 2, and with the stake 10 as event
            // 4.
            Assert.Equal(new[] { "Demo Player", player_data.player_id }, peer.data(2));
            Assert.Equal(new[] { "10" }, peer.data(4));
            // Start stays hidden until the peer sends event 5 with "1".
            Assert.False(Play.active("start_btn"));
            peer.ev(5, "1");
            Play.run("wait 0.1");
            Assert.True(Play.active("start_btn"));
            Assert.Contains("scene: game_play", Play.run("click photon_conn game_start"));
            Assert.Equal(new[] { "1" }, peer.data(6));
            Assert.Equal("Rival", Play.text("pt2"));

            Play.run("wait 1");
            UnityEngine.Random.InitState(6); // a six
            Play.run("click dice roll");
            Assert.Equal(new[] { "6" }, peer.data(7));
            // A move is sent as event 9 carrying the piece name.
            Play.run("click b1 move_step");
            Assert.Equal(new[] { "b1" }, peer.data(9));
            Play.run("wait 3");
            UnityEngine.Random.InitState(5); // a three
            Play.run("click dice roll");
            Play.run("click b1 move_step");
            Play.run("wait 3");
            // These reads come after both turns. The first turn's 7 and 9 were already consumed,
            // so they return the second roll and move, then the event 8 with "1".
            Assert.Equal(new[] { "3" }, peer.data(7));
            Assert.Equal(new[] { "b1" }, peer.data(9));
            Assert.Equal(new[] { "1" }, peer.data(8));
            Assert.Equal(3, parent_pot.b1);

            // The peer plays the other side with the same codes: two rolls, two moves of b2 and an
            // 8. After the wait the game shows g2 at 28 and dice_number at 4.
            peer.ev(7, "6");
            peer.ev(9, "b2");
            peer.ev(7, "2");
            peer.ev(9, "b2");
            peer.ev(8, "1");
            Play.run("wait 4");
            Assert.Equal(28, parent_pot.g2);
            Assert.Equal(4, parent_pot.dice_number);

            // Only closing the socket, with no leave message, is enough for the game to end the
            // match with player_win 1.
            peer.Dispose();
            Assert.Contains("scene: result", Play.run("wait 0.1"));
            Assert.Equal(1, parent_pot.player_win);
        }

        [Fact]
        public void chat_and_emoji_show_on_the_other_phone_and_the_leaver_loses()
        {
            Play.login();
            // Next's upper bound is exclusive, so codes run from 1000000 to 9999999 and always
            // have seven digits.
            string code = new System.Random().Next(1000000, 10000000).ToString();
            // Here the peer owns the room and the game joins it. The codes shift by one from the
            // private-room test: the game sends its name and id as 3, answers the stake 4 with 5,
            // and starts on 6.
            using var peer = create(code);
            Play.run("click button pvt 0");
            Play.run("click photon_conn join_room");
            Play.run("set photon_conn enter_room_code " + code);
            Play.run("click photon_conn join_submit");
            Assert.Equal(new[] { "Demo Player", player_data.player_id }, peer.data(3));
            peer.ev(4, "0");
            Play.run("wait 0.1");
            Assert.Equal(new[] { "1" }, peer.data(5));
            peer.ev(6, "1");
            Assert.Contains("scene: game_play", Play.run("wait 0.1"));

            Play.run("click chat_p_brd chat_btn");
            // Sending an empty message closes the chat without sending; the count of code 15 in
            // seen later confirms only one message went out.
            Play.run("click chat_p_brd msg_send");
            Assert.False(Play.active("chat_system"));
            Play.run("click chat_p_brd chat_btn");
            Play.run("set chat_p_brd msg good luck");
            Play.run("click chat_p_brd msg_send");
            Assert.Equal(new[] { "good luck" }, peer.data(15));
            Play.run("click chat_p_brd emoji_btn");
            Play.run("click chat_p_brd send_emoji20");
            Assert.Equal(new[] { "20" }, peer.data(16));
            Assert.Equal(1, peer.seen.Count(c => c == 15));

            peer.ev(15, "thanks");
            // An incoming message plays pop_up and shows in msg_holder. After five seconds neither
            // it nor the received emoji is still shown.
            Assert.Contains("sound: pop_up", Play.run("wait 0.1"));
            Assert.Equal("thanks", Play.text("msg_txt"));
            Assert.True(Play.active("msg_holder"));
            peer.ev(16, "3");
            Play.run("wait 0.1");
            Assert.True(Play.active("rcv_emoji_msg"));
            Play.run("wait 5");
            Assert.False(Play.active("msg_holder") || Play.active("rcv_emoji_msg"));

            // Leaving through beck and yes sends event 10 with "1", and after the wait the result
            // scene comes with player_win 0.
            Play.run("click game_play_mode beck");
            Play.run("click game_play_mode yes");
            Assert.Equal(new[] { "1" }, peer.data(10));
            Assert.Contains("scene: result", Play.run("wait 4.1"));
            Assert.Equal(0, parent_pot.player_win);
        }

        [Fact]
        public void wrong_code_and_too_few_coins_are_refused()
        {
            Play.login();
            Play.run("click button pvt 0");
            Play.run("click photon_conn join_room");
            // A code with no room behind it gives the generic error popup.
            Play.run("set photon_conn enter_room_code 123");
            Play.run("click photon_conn join_submit");
            Assert.Equal("Something Went Wrong Please try again later", Play.text("pop_text"));

            Play.run("click photon_conn back");
            // A stake of 1000000 is above the player's coins, so creating the room is refused and
            // the create popup stays closed.
            Play.run("click button pvt 1000000");
            Play.run("click photon_conn create_room");
            Assert.Equal("You Don't Enough coin", Play.text("pop_text"));
            Assert.False(Play.active("create_pop_up"));

            Play.run("click photon_conn back");
            Play.run("click button pvt 0");
            string code = new System.Random().Next(1000000, 10000000).ToString();
            using var peer = create(code);
            Play.run("click photon_conn join_room");
            Play.run("set photon_conn enter_room_code " + code);
            Play.run("click photon_conn join_submit");
            // A stake announced by the room owner that the joiner cannot pay also refuses the
            // join. The game leaves the room, the peer reads "left", and event 5 never went out.
            peer.ev(4, "1000000");
            Play.run("wait 0.1");
            Assert.Equal("You Don't Enough coin", Play.text("pop_text"));
            Assert.Contains("scene: prize_open", Play.run("click photon_conn back"));
            peer.next("left");
            Assert.DoesNotContain(5, peer.seen);

            Play.run("click button pvt 0");
            Play.run("click photon_conn create_room");
            // The same player joining its own room and sending its own name and id makes the game
            // show sameidpop.
            using var self = join_code(Play.text("room_code"));
            self.ev(3, "Demo Player", player_data.player_id);
            Assert.Contains("shown: sameidpop", Play.run("wait 0.1"));
        }
    }
}

/*
 * Creates a private room, starts the game and checks the voice controls. Holding the mic shows its
 * animation and enables the Recorder's transmit; releasing clears both. The voice object named for
 * actor 1 is fully opaque. A bare relay client then joins by the room code and closes its socket,
 * which plays the join clip, then the leave clip, and ends in the result scene.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Photon.Voice.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VoiceTests
    {
        [Fact]
        public void mic_held_transmits_room_joins_and_leaves_sound_and_the_voice_object_is_named_and_coloured()
        {
            Play.login();
            Play.run("click button pvt 10");
            Play.run("click photon_conn create_room");
            string code = Play.text("room_code");
            Assert.Contains("scene: game_play", Play.run("click photon_conn game_start"));

            Assert.Contains("shown: pointerUp", Play.run("pointer down mic_transmit"));
            Assert.True(Play.active("mic_anim") && Play.script<Recorder>().TransmitEnabled);
            Play.run("pointer up mic_transmit");
            Assert.False(Play.active("mic_anim") || Play.active("pointerUp") || Play.script<Recorder>().TransmitEnabled);
            var voice = GameObject.Find("ActorNumber 1");
            Assert.Equal(1f, voice.GetComponent<Renderer>().material.color.a);

            // The other phone, a bare client of the relay: joins with the code, then hangs up.
            var other = new TcpClient("127.0.0.1", Server.Relay.Port);
            var lines = new StreamReader(other.GetStream());
            // The first line read is the relay's connected greeting, and the second is its answer
            // to the join.
            lines.ReadLine();
            other.GetStream().Write(Encoding.UTF8.GetBytes("{\"op\":\"join\",\"room\":\"" + code + "\"}\n"));
            lines.ReadLine();
            // The pauses let the relay pass the join, and later the close, to the game before its
            // next frame.
            Thread.Sleep(250);
            Assert.Contains("sound: JoinClip", Play.run("wait 0.1"));
            other.Close();
            Thread.Sleep(250);
            var left = Play.run("wait 0.1");
            Assert.Contains("sound: LeaveClip", left);
            Assert.Contains("scene: result", left);
        }
    }
}

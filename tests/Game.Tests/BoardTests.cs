/*
 * Plays the game_play board scene through Play commands, steering each roll by seeding
 * UnityEngine.Random before clicking the dice. Token positions and whose turn it is are read from
 * parent_pot's static fields, and skipped turns from time.skip_count. The helpers build on each
 * other: start logs in and picks a mode, roll forces a face, move clicks a token and waits out its
 * steps, and can tells whether a button is there and clickable. Each test then checks one rule:
 * turn order, timeouts and forced game ends, captures and safe squares, or reaching home only by
 * the exact count. A position below 0 means a token still in its yard.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BoardTests
    {
        // A seed of the engine's Random whose first Range(1, 7) is the face wanted.
        static readonly int[] seed = Enumerable.Range(1, 6).Select(v => Enumerable.Range(0, 999).First(s => new System.Random(s).Next(1, 7) == v)).ToArray();

        /// <summary>
        /// seed[face - 1] maps faces 1 to 6 onto indexes 0 to 5. The seeds were found by trying 0
        /// to 998 with System.Random, so a roll holds only while the engine's InitState and
        /// Range(1, 7) follow that same sequence.
        /// </summary>
        static string roll(int face) { UnityEngine.Random.InitState(seed[face - 1]); return Play.run("click dice roll"); }
        /// <summary>
        /// Fails the test if the click is refused, then lets 4 seconds of game time pass so the
        /// token finishes stepping before the next command.
        /// </summary>
        static void move(string token) { Assert.DoesNotContain("refused", Play.run("click " + token + " move_step")); Play.run("wait 4"); }
        /// <summary>
        /// False both when no object has that name and when its Button is not interactable.
        /// </summary>
        static bool can(string name) => GameObject.Find(name) is GameObject go && go.GetComponent<Button>().interactable;
        /// <summary>
        /// The one-second wait lets the board set itself up before the first roll.
        /// </summary>
        static void start(string mode) { Play.login(); Play.run("click button " + mode); Play.run("wait 1"); }

        // Moves the token frame by frame; tells whether it stood on the square on its way.
        static bool passes(string token, GameObject square)
        {
            // 200 samples of 0.02 seconds cover the same 4 seconds that move waits; a position is
            // counted only when it is equal to the square's position at one of those frames.
            Assert.DoesNotContain("refused", Play.run("click " + token + " move_step"));
            bool seen = false;
            for (int n = 0; n < 200; n++) { Play.run("wait 0.02"); seen |= GameObject.Find(token).transform.position == square.transform.position; }
            return seen;
        }

        // Lays the board around the origin, as a phone's canvas does: each home column then points at it.
        static void centre_board()
        {
            // The midpoint of the fifth red and the fifth yellow path squares is taken as the
            // board's centre, and every object carrying a Canvas is shifted by it.
            var path = Play.script<path_controller>();
            var middle = (path.red_path[4].transform.position + path.yellow_path[4].transform.position) * 0.5f;
            foreach (var go in Runtime.all_objects.Where(o => o.GetComponent<Canvas>() != null))
                go.transform.position = go.transform.position - middle;
        }

        // The local human rolls and moves its first legal token; bots play by themselves.
        static void play(Func<bool> until)
        {
            // Bounded to 5000 steps, and it stops as soon as the scene leaves game_play or until
            // holds. Each step rolls if the dice is clickable, otherwise moves the first of b1 to
            // b4 that can move, and otherwise waits a second.
            for (int n = 0; n < 5000 && Runtime.scene_name == "game_play" && !until(); n++)
            {
                var token = new[] { "b1", "b2", "b3", "b4" }.FirstOrDefault(can);
                Play.run(can("dice") ? "click dice roll" : token != null ? "click " + token + " move_step" : "wait 1");
            }
        }

        [Fact]
        public void bots_play_by_themselves()
        {
            Play.login();
            Play.run("click button vspc");
            Assert.Equal("Computer 3", Play.text("pt3"));
            // all_pos is taken in groups of four starting at 0, 4 and 8, one group per bot seat;
            // the condition holds once each of those groups has a token at 0 or beyond, meaning
            // every bot has brought a token out of its yard.
            Func<bool> bots_out = () => new[] { 0, 4, 8 }.All(k => parent_pot.all_pos().Skip(k).Take(4).Any(p => p >= 0));
            play(bots_out);
            Assert.True(bots_out());
        }

        [Fact]
        public void pass_and_play_gives_each_of_four_seats_its_own_turn()
        {
            // dice_number names the seat to play, 1 to 4 in the order red, green, yellow, blue.
            // For each seat, a 6 is refused for the next seat's token, brings its own token 1 out
            // and keeps the turn; a 1 then moves that token one square and passes the turn on.
            start("vsplayer");
            Assert.Equal("You 3", Play.text("pt3"));
            string[] colour = { "r", "g", "y", "b" };
            for (int s = 0; s < 4; s++)
            {
                Assert.Equal(s + 1, parent_pot.dice_number);
                roll(6);
                Assert.StartsWith("refused", Play.run("click " + colour[(s + 1) % 4] + "1 move_step"));
                move(colour[s] + "1");
                Assert.Equal(s + 1, parent_pot.dice_number);
                roll(1);
                move(colour[s] + "1");
            }
            // Each colour enters the track 13 squares after the one before, so one extra square
            // gives 14, 27, 40 and 1 (yellow enters at 39, as the capture test shows); after four
            // seats the turn is back at 1.
            Assert.Equal(new[] { 14, 27, 40, 1 }, new[] { parent_pot.r1, parent_pot.g1, parent_pot.y1, parent_pot.b1 });
            Assert.Equal(1, parent_pot.dice_number);
        }

        [Fact]
        public void turns_time_out_and_the_game_ends_on_three_skips_leaving_background_or_no_network()
        {
            // In vspc2 the turns alternate between seats 4 and 2, and skip_count[3] counts the
            // human's unplayed turns. The loop first waits up to 30 seconds for the dice to come
            // to the human, then lets the 30-second turn run out.
            start("vspc2");
            for (int skip = 1; skip <= 3; skip++)
            {
                for (int n = 0; n < 30 && !can("dice"); n++) Play.run("wait 1");
                Assert.False(Play.active("game_over"));
                Play.run("wait 30");
                // The first two timeouts hand the turn to seat 2; the third leaves dice_number at
                // 4 and shows game_over with the dice disabled.
                Assert.Equal((skip, skip < 3 ? 2 : 4), (time.skip_count[3], parent_pot.dice_number));
            }
            Assert.True(Play.active("game_over"));
            Assert.False(can("dice"));
            Assert.Contains("scene: prize_open", Play.run("click time cross"));

            Play.run("click button vspc");
            Play.run("click game_play_mode beck");
            Assert.Contains("scene: result", Play.run("click game_play_mode yes"));
            // Leaving a game through the back and yes buttons goes to the result scene and is
            // expected to record win_safe 1 and player_win 0.
            Assert.Equal((1, 0), (parent_pot.win_safe, parent_pot.player_win));
            // The result scene's cross must appear between 6.9 and 7.1 seconds after arriving.
            Play.run("wait 6.9");
            Assert.False(Play.active("cross"));
            Play.run("wait 0.2");
            Assert.True(Play.active("cross"));
            Assert.Contains("scene: prize_open", Play.run("click support back"));
            Assert.Contains("scene: game_play", Play.run("click button vspc2"));
            // A new game must start with every token back in its yard, so nothing carries over
            // from the game just left.
            Assert.True(parent_pot.all_pos().All(p => p < 0));

            start("vspc2");
            // Losing the network is expected to show game_over at once and move to the result
            // scene about 10 seconds later; the network is switched back on before the next game.
            Play.run("net off");
            Assert.True(Play.active("game_over"));
            Assert.Contains("scene: result", Play.run("wait 10.1"));
            Play.run("net on");

            start("vspc2");
            // min_time is overwritten between losing and regaining focus to fake 40 seconds in the
            // background, which is expected to end the game and reach the result scene after about
            // 4 seconds. An hour in the background must end the game too.
            Play.run("focus false");
            PlayerPrefs.SetString("min_time", DateTime.Now.AddSeconds(-40).ToString());
            Play.run("focus true");
            Assert.True(Play.active("game_over"));
            Assert.Contains("scene: result", Play.run("wait 4.1"));

            start("vspc2");
            Play.run("focus false");
            PlayerPrefs.SetString("min_time", DateTime.Now.AddHours(-1).ToString());
            Play.run("focus true");
            Assert.True(Play.active("game_over"));
        }

        [Fact]
        public void a_roll_with_no_move_at_the_end_of_the_turn_passes_it_once()
        {
            start("vspc2");
            for (int n = 0; n < 100 && !can("dice"); n++) Play.run("wait 0.1");
            // The wait brings the clock to about 29.3 seconds into the human's turn. A 3 with
            // every token still in the yard has no legal move.
            Play.run("wait 29.3");
            roll(3);
            Play.run("wait 1.1");
            // The turn passes to seat 2 without counting a skip, and when it comes back as 4,
            // skip_count is still 0, so the running timer does not also fire a timeout for that
            // turn.
            Assert.Equal((2, 0), (parent_pot.dice_number, time.skip_count[3]));
            for (int n = 0; n < 30 && !can("dice"); n++) Play.run("wait 1");
            Assert.Equal((4, 0), (parent_pot.dice_number, time.skip_count[3]));
        }

        [Fact]
        public void info_popup_tells_the_tournament_match_being_played()
        {
            // The player goes through the tournament pages into a match, picks colour 1, and the
            // info popup then lists 2 players and the Tournament mode; closing it hides the popup.
            Play.login();
            Play.run("click menu_script1 menu_tournament");
            Play.run("click tournament_page joined_tournament");
            Play.run("click open view_more_open");
            Play.run("click match_script play_now3");
            Play.run("click free_chose_color chose_color 1");
            Play.run("click game_play_pop on_pop");
            Assert.Equal(new[] { "PLAYERS : 2", "MODE : Tournament" }, new[] { "player", "mode" }.Select(Play.text));
            Play.run("click game_play_pop close_pop");
            Assert.False(Play.script<game_play_pop>().pop.activeSelf);
        }

        [Fact]
        public void yard_needs_a_six_and_a_capture_sends_to_the_yard_with_a_bonus_turn_but_not_on_a_safe_square()
        {
            start("vsplayer");
            roll(3);
            // Red's 3 cannot move a token out of the yard. After 1.5 seconds the turn passes to
            // green, whose 3 is passed in the same way, and then it reaches yellow.
            Assert.StartsWith("refused", Play.run("click r1 move_step"));
            Play.run("wait 1.5");
            roll(3);
            Play.run("wait 1.5");
            Assert.Equal(3, parent_pot.dice_number);
            roll(6);
            move("y1");
            Assert.Equal(39, parent_pot.y1);
            // Blue tokens are set by hand at 47 and 41. Yellow's 2 takes y1 from 39 to 41, sending
            // b2 to -1 and to its spot in the blue yard while b1 is left alone. The capture keeps
            // the turn with yellow.
            parent_pot.b1 = 47;
            parent_pot.b2 = 41;
            roll(2);
            move("y1");
            Assert.Equal((41, -1, 47), (parent_pot.y1, parent_pot.b2, parent_pot.b1));
            var yard = Play.script<path_controller>().blue_yard[1].transform.position;
            Assert.True(yard == GameObject.Find("b2").transform.position);
            Assert.Equal(3, parent_pot.dice_number);
            Assert.True(can("dice"));
            roll(6);
            move("y1");
            // A 6 from 41 lands on 47 next to b1, but b1 stays where it is because 47 is a safe
            // square, and the six keeps the turn. A 1 then moves to 48 and hands the turn to blue.
            Assert.Equal((47, 47, 3), (parent_pot.y1, parent_pot.b1, parent_pot.dice_number));
            roll(1);
            move("y1");
            Assert.Equal((48, 4), (parent_pot.y1, parent_pot.dice_number));
        }

        [Fact]
        public void a_token_goes_home_only_by_the_exact_count_and_four_home_win()
        {
            start("vsplayer");
            centre_board();
            var path = Play.script<path_controller>();
            // With three tokens counted home, red's token 1 is the last one needed to win.
            parent_pot.hr = 3;
            roll(6);
            move("r1");
            // One six brings r1 out and nine more carry it to 55, crossing red_path[1] on the way
            // with the board centred.
            for (int k = 0; k < 8; k++) { roll(6); move("r1"); }
            roll(6);
            Assert.True(passes("r1", path.red_path[1]));
            Assert.Equal(55, parent_pot.r1);
            // From 55 a 3 would go past home at 57, so it is refused and the turn passes after 1.5
            // seconds; green's 1 moves nothing either.
            roll(3);
            Assert.StartsWith("refused", Play.run("click r1 move_step"));
            Play.run("wait 1.5");
            Assert.Equal(2, parent_pot.dice_number);
            roll(1);
            Play.run("wait 1.5");
            for (int k = 0; k < 9; k++) { roll(6); move("y1"); }
            roll(4);
            // Yellow's tokens come out and reach 53, crossing yellow_path[0]; the 4 ends yellow's
            // turn and blue's 1 moves nothing, so the turn returns to red.
            Assert.True(passes("y1", path.yellow_path[0]));
            Assert.Equal((53, 4), (parent_pot.y1, parent_pot.dice_number));
            roll(1);
            Play.run("wait 1.5");
            roll(2);
            // A 2 lands r1 exactly on 57, which makes four tokens home and sends the game to the
            // result scene.
            Assert.Contains("scene: result", Play.run("click r1 move_step") + Play.run("wait 4"));
            Assert.Equal((57, 4, 1, 0), (parent_pot.r1, parent_pot.hr, parent_pot.win_safe, parent_pot.player_win));
        }
    }
}

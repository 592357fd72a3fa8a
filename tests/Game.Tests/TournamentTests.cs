/*
 * Tests referral codes, server notices and groups, and tournaments: listing, details, joining with
 * coins, the joined list, the match page, and a match played against bots whose score is uploaded
 * on leaving. Tests that spend coins or need a blank start register a new player through
 * ShopTests.register. The demo player's tournaments and referrals therefore stay as the other
 * tests expect them. Rows are read through the shared texts helper, in list order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TournamentTests
    {
        static string[] texts(string name) => ShopTests.texts(name);

        [Fact]
        public void referral_code_is_shared_entered_by_a_friend_and_listed()
        {
            Play.login();
            Play.run("click menu_script1 menu_offer");
            Assert.Equal("DEMO01", Play.text("code"));
            // Clears the recorded Java calls, so the Intent extras checked next come only from
            // this share click.
            AndroidJavaObject.calls.Clear();
            Play.run("click share ShareText");
            Assert.Contains(AndroidJavaObject.calls, c => c.Contains("putExtra(EXTRA_TEXT") && c.Contains("Referral Code - DEMO01"));

            ShopTests.register();
            Play.run("click menu_script1 menu_offer");
            // The code is entered in lower case and still accepted, so matching ignores case.
            Play.run("set reffer_entry code demo01");
            Assert.Contains("scene: prize_open", Play.run("click reffer_entry done"));
            Play.load("referhistory");
            // The new player's refer history shows one row, a reward of 5 that is Pending.
            Assert.Equal(new[] { "5" }, texts("reward"));
            Assert.Equal(new[] { "Pending" }, texts("status"));

            Play.login();
            Play.load("referhistory");
            // Contains rather than Equal, because the referrer's list may hold rows from earlier
            // runs as well.
            Assert.Contains("Pending", texts("status"));
        }

        [Fact]
        public void notifications_and_groups_come_from_the_server()
        {
            Play.login();
            Play.run("click menu_script1 menu_home");
            Assert.Equal(3, texts("notice").Length);
            Assert.StartsWith("Welcome!", texts("notice")[0]);
            Play.run("click n_his back");
            Play.run("click menu_script1 support");
            Assert.Equal(new[] { "Players Group 1", "Tournament News" }, texts("caption"));
            // Clicking the second group opens its link, which the host prints as "open url".
            Assert.Contains("open url: https://chat.example.com/join/players-2", Play.run("click group#2 btn_group"));
        }

        [Fact]
        public void tournament_is_listed_detailed_joined_once_and_played_from_its_match_page()
        {
            Play.login();
            Play.run("click menu_script1 menu_tournament");
            Play.run("click tournament_page active_tournament");
            Assert.Equal(new[] { "Weekend Duel Cup", "Four Corners Cup", "Masters Duel" }, texts("t_name").Take(3));
            Play.run("click total_match#2 view_more_open");
            Assert.Equal("Ten four-player matches. Top ten share the prize.", Play.text("details"));
            Assert.Equal("50", Play.text("entry_fee"));
            Play.run("click view_more view_more_back");

            // bonus is read before joining, because the 50-coin entry fee comes out of the bonus
            // coins.
            int bonus = player_data.player_bonus_coin;
            Play.run("click total_entry#2 join_open");
            Assert.Equal("WANT TO JOIN WITH 50 Coin", Play.text("pop_txt"));
            Assert.True(Play.active("join_pop"));
            Assert.Contains("Successfully joined", Play.run("click total_entry#2 joined"));
            Assert.Equal(bonus - 50, player_data.player_bonus_coin);
            // Joining the same tournament a second time is refused.
            Assert.Contains("You Already Joined this Tournament", Play.run("click total_entry#2 join_open"));

            Play.load("joined_tournament");
            Assert.Equal(new[] { "Weekend Duel Cup", "Four Corners Cup" }, texts("t_name"));
            Play.run("click open#2 view_more_open");
            // Opening the second joined tournament sets its id and a four-player match, with no
            // score yet.
            Assert.Equal("T1002", tournament_details.p_id);
            Assert.Equal(4, player_status.num_of_player);
            Assert.Equal("Tournament Score: 0", Play.text("total"));
            Assert.True(Play.active("p1"));
            Assert.False(Play.script<match_script>().pop.activeSelf);
            Assert.Equal("Demo Player", texts("player")[0]);
            // Play now moves to the tournament color scene as match 1.
            Assert.Contains("scene: tournament color", Play.run("click match_script play_now1"));
            Assert.Equal(1, tournament_details.match_no);

            Play.load("joined_tournament");
            Play.run("click open view_more_open");
            // The first joined tournament already has a score of 55, from 35 and 20, and shows p3
            // instead of p1.
            Assert.Equal("Tournament Score: 55", Play.text("total"));
            Assert.Equal(new[] { "35", "20" }, new[] { Play.text("s1"), Play.text("s2") });
            Assert.True(Play.active("p3") && !Play.active("p1"));
        }

        [Fact]
        public void unknown_referral_code_and_tournament_without_coins_are_refused()
        {
            ShopTests.register();
            Play.load("refer&earn");
            // An empty code and an unknown code each get their own message.
            Assert.Contains("Enter Referral Code", Play.run("click reffer_entry done"));
            Play.run("set reffer_entry code NOPE99");
            Assert.Contains("Referral Code Invalid", Play.run("click reffer_entry done"));

            Play.load("active_tournament");
            Play.run("click total_entry join_open");
            // Without enough coins the join popup offers buy_coin instead of join, and buy_coin
            // leads to the web scene.
            Assert.Equal("You don't have Enough Coin", Play.text("pop_txt"));
            Assert.False(Play.active("join"));
            Assert.Contains("scene: web", Play.run("click total_entry buy_coin"));
            Play.load("joined_tournament");
            Assert.Equal("NO Joined Tournament", Play.text("pop_text"));
        }

        [Fact]
        public void tournament_match_is_played_against_bots_and_leaving_uploads_its_score()
        {
            ShopTests.register(); // a player of its own, so the demo player's tournaments stay as seeded
            for (int i = 0; i < 20; i++) Play.run("click coin_check addcoin"); // a coin an ad: the entry fee is 20
            Play.run("click menu_script1 menu_tournament");
            Play.run("click tournament_page active_tournament");
            Play.run("click total_entry join_open");
            Play.run("click total_entry joined");
            Play.load("joined_tournament");
            Play.run("click open view_more_open");
            Play.run("click match_script play_now1");
            Assert.Contains("scene: game_play", Play.run("click free_chose_color chose_color 1"));
            // In this four-player match seat 1 is a bot and seat 3 is the human player.
            Assert.Equal(new[] { "bot", "human" }, new[] { player_status.type[1], player_status.type[3] });
            Assert.Contains(Play.text("pt2"), name_list.nam_listt);
            // Plays turns of wait, roll and move until score[3] rises above 0, for at most 40
            // turns.
            for (int i = 0; i < 40 && parent_pot.score[3] == 0; i++) { Play.run("wait 3"); Play.run("click dice roll"); Play.run("click b1 move_step"); }
            int got = parent_pot.score[3];
            Assert.True(got > 0);

            Play.run("click game_play_mode beck");
            // Leaving returns to the tournament and uploads the score: the total and s1 both equal
            // got, and p2 is shown in place of p1.
            Assert.Contains("scene: tournament", Play.run("click game_play_mode yes"));
            Play.load("joined_tournament");
            Play.run("click open view_more_open");
            Assert.Equal("Tournament Score: " + got, Play.text("total"));
            Assert.Equal(got.ToString(), Play.text("s1"));
            Assert.True(Play.active("p2") && !Play.active("p1"));
        }
    }
}

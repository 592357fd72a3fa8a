/*
 * Covers the coin shop and its history screens against the test backend: game, buy and coin-out
 * histories, rewarded ads, the payment web page, withdrawals and their validations. register
 * creates a fresh player through the register scene, so a test can see empty histories or spend
 * without changing the demo player. texts collects the text of every active object with a given
 * name in list order, which is how list rows are read. The expected rows come from the backend's
 * data for the demo player.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>Registers a fresh player (no coins, no history) and returns the phone.</summary>
        internal static string register(string prefix = "7")
        {
            // Next's upper bound is exclusive, so the phone is the prefix followed by nine digits,
            // e.g. "7" + "123456789".
            string phone = prefix + System.Random.Shared.Next(100000000, 999999999);
            Play.load("resgister");
            // The email is built from the phone, so it differs for each registered player.
            foreach (var (field, value) in new[] { ("nametxt", "New " + phone), ("mobile", phone), ("password", "pw"), ("confirm_password", "pw"), ("email", phone + "@example.com") })
                Play.run($"set register {field} {value}");
            // Registration lands on prize_open, and the steps that follow act as the new player.
            Assert.Contains("scene: prize_open", Play.run("click register registeradd"));
            return phone;
        }

        /// <summary>The texts of the active objects of that name, rows in list order.</summary>
        internal static string[] texts(string name) =>
            Runtime.all_objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<UnityEngine.UI.Text>().text).ToArray();

        [Fact]
        public void game_histories_list_win_and_loose_rows()
        {
            Play.login();
            Play.run("click menu_script1 menu_gamehistory");
            Play.run("click game_history_sc two_player_his");
            // texts keeps list order, so these arrays fix the order in which the rows are drawn as
            // well as their values.
            Assert.Equal(new[] { "Win", "Loose", "Win" }, texts("result"));
            Assert.Equal(new[] { "20", "10", "50" }, texts("th"));
            Assert.Equal("2025-05-02 19:05", texts("date")[1]);
            Play.run("click gs_two back");
            Play.run("click game_history_sc four_player_his");
            Assert.Equal(new[] { "Loose", "Win" }, texts("result"));
        }

        [Fact]
        public void coin_box_ad_rewards_locally_and_payment_page_credits_nothing()
        {
            Play.login();
            // The coin_check button shows a rewarded video, while the header coin button reports
            // that no ads are available.
            Assert.Contains("ad: rewarded video", Play.run("click coin_check addcoin"));
            Assert.Contains("No Ads Available", Play.run("click head_script btn_coin"));
            Play.run("click menu_script1 menu_coinbox");
            int bonus = player_data.player_bonus_coin;
            Assert.Equal(player_data.player_special_coin.ToString(), Play.text("coin"));
            Assert.Equal(bonus.ToString(), Play.text("bouns_coin"));
            // Watching the coin box ad raises the shown bonus by exactly one.
            Assert.Contains("ad: rewarded video", Play.run("click pkt_btn buy"));
            Assert.Equal((bonus + 1).ToString(), Play.text("bouns_coin"));

            Play.run("click pkt_btn buy_coin_his");
            Assert.Contains("scene: web", Play.run("click history_pkt back"));
            Play.run("set web coin 25");
            Play.run("click web done");
            // The amount reaches the payment page only as cc=25 in its URL. Leaving by back1
            // credits nothing, so the bonus total is unchanged.
            Assert.Contains("cc=25", Play.script<UniWebView>().url);
            Play.run("click web back1");
            Assert.Equal(bonus, player_data.player_bonus_coin);
        }

        [Fact]
        public void buy_and_coin_out_histories_list_rows()
        {
            Play.login();
            Play.run("click menu_script1 menu_coinbox");
            Play.run("click pkt_btn buy_coin_his");
            Assert.Equal(new[] { "Successful", "Failed" }, texts("status"));
            Assert.Equal(new[] { "100", "50" }, texts("amount"));
            Play.load("pkt");
            Play.run("click pkt_btn coin_out_his");
            // Take(2) limits the check to the first two rows, since withdrawals made by other
            // tests are appended after them.
            Assert.Equal(new[] { "Successful", "Processing" }, texts("status").Take(2));
            Assert.Equal("2025-05-06 11:00", texts("date")[0]);
        }

        [Fact]
        public void withdraw_by_either_method_is_recorded_in_the_coin_out_history()
        {
            Play.login();
            Play.run("click head_script btn_win_coin");
            Play.run("click coin_out coin_out1");
            Play.run("set coin_out coin 50");
            Play.run("set coin_out out_1 5550001");
            // The first method takes an amount and one account field; the second needs an amount
            // and four fields.
            Play.run("click coin_out done1");
            Assert.True(Play.active("suc"));
            Play.load("coin_out_choose");
            Play.run("click coin_out coin_out2");
            foreach (var f in new[] { "coin 51", "out_2_1 12345", "out_2_2 BK01", "out_2_3 Holder", "out_2_4 Bank" })
                Play.run("set coin_out " + f);
            Play.run("click coin_out done2");
            Assert.True(Play.active("suc"));
            Play.run("click coin_out coin_out_hist");
            // New withdrawals are the last rows, newest last, and the latest is Processing.
            Assert.Equal(new[] { "50", "51" }, texts("amount").TakeLast(2));
            Assert.Equal("Processing", texts("status").Last());
        }

        [Fact]
        public void shop_refuses_missing_fields_and_amounts_out_of_bounds()
        {
            player_data.with = player_data.buy = 0;
            Play.login();
            Play.load("coin_out_choose");
            Play.run("click coin_out coin_out1");
            Assert.Contains("Please Fill all Details", Play.run("click coin_out done1"));
            Play.run("set coin_out out_1 5550001");
            // First one coin above the balance, then 49, one below the minimum of 50, are refused,
            // and the success object never appears.
            Play.run("set coin_out coin " + (player_data.player_special_coin + 1));
            Assert.Contains("You don't have Enough Coin", Play.run("click coin_out done1"));
            Play.run("set coin_out coin 49");
            Assert.Contains("Minimum Coin Out is 50", Play.run("click coin_out done1"));
            Assert.False(Play.active("suc"));

            Play.load("web");
            Play.run("set web coin 9");
            Assert.Contains("Minimum Buy Coin Amount is 10", Play.run("click web done"));
            // 9 is below the buy minimum of 10, so no page is opened and the web view's url stays
            // null.
            Assert.Null(Play.script<UniWebView>().url);
        }

        [Fact]
        public void a_new_player_has_empty_histories()
        {
            // A freshly registered player has no rows, so each history scene shows its empty
            // message.
            register();
            Play.load("game_hist_2player");
            Assert.Equal("NO Game History", Play.text("pop_text"));
            Play.load("m_history");
            Assert.Equal("NO History Found", Play.text("pop_text"));
            Play.load("coin_out");
            Assert.Equal("NO Buy Coin History", Play.text("pop_text"));
        }
    }
}

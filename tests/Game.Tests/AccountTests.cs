/*
 * Drives the account screens end to end through Play's text commands ("set" a field, "click" a
 * button, load a scene) against the loopback back end. Each test then checks the scene reached,
 * the message Play.run returns, and what ended up in PlayerPrefs and player_data. Most tests start
 * from Play.login() or from ShopTests.register(), and rely on the log-in saved in PlayerPrefs
 * carrying over to the next scene load. PlayerPrefs, player_data and environment variables are
 * shared static state, so some tests clear what they set, with DeleteAll or a finally block.
 * sent_otp reads the back end's SMS log to recover the code the server texted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AccountTests
    {
        [Fact]
        public void start_logs_in_with_the_saved_log_in_else_asks_for_one()
        {
            // Logging in leaves a saved log-in behind; blanking the in-memory name and password
            // then shows that first_page restores both from the saved log-in, not from what was
            // already loaded.
            Play.login();
            player_data.player_name = player_data.password = null;
            // With APP_VERSION at "0" the start page is expected to report an outdated version and
            // still go on to prize_open; the finally clears the variable even when the assertion
            // throws, so later tests see no version override.
            Environment.SetEnvironmentVariable("APP_VERSION", "0");
            try { Assert.Contains("outdated version", Play.load("first_page")); }
            finally { Environment.SetEnvironmentVariable("APP_VERSION", null); }
            Assert.Equal("prize_open", Runtime.scene_name);
            Assert.Equal(Play.password, player_data.password);
            Assert.Equal("Demo Player", player_data.player_name);
            Assert.Contains("open url: http://game-updates.example/update", Play.run("click updategames update"));
            // With every saved preference gone there is no stored log-in, so the start page is
            // expected to send the player to the login scene instead.
            PlayerPrefs.DeleteAll();
            Play.load("first_page");
            Assert.Equal("login", Runtime.scene_name);
        }

        [Fact]
        public void start_with_a_stale_saved_password_fails()
        {
            Play.login();
            // The saved password no longer matches the server's, so the automatic log-in fails,
            // the "login" flag is cleared to an empty string, and the popup's cross leads back to
            // the login scene.
            PlayerPrefs.SetString("password", "changed elsewhere");
            Assert.Contains("Login Failed", Play.load("first_page"));
            Assert.Equal("", PlayerPrefs.GetString("login"));
            Assert.Contains("scene: login", Play.run("click btn_script cross_pop"));
        }

        [Fact]
        public void log_in_by_mobile_or_email_saves_the_users_data()
        {
            // Play.login() with no arguments is expected to store the demo account's id, password
            // and a "yes" log-in flag.
            Assert.Contains("scene: prize_open", Play.login());
            Assert.Equal("USER9000000001", PlayerPrefs.GetString("player_id"));
            Assert.Equal("demo123", PlayerPrefs.GetString("password"));
            Assert.Equal("yes", PlayerPrefs.GetString("login"));
            PlayerPrefs.DeleteAll();
            Play.load("login");
            // The email route takes the address in the field named mobile; an address typed in
            // mixed case still matches, and the saved mobile number and referral code come back
            // from the server's record.
            Assert.Contains("scene: email_login", Play.run("click login login_with_email"));
            Play.run("set login mobile Demo@Example.com");
            Play.run("set login password demo123");
            Assert.Contains("scene: prize_open", Play.run("click login loginemail"));
            Assert.Equal("9000000001", PlayerPrefs.GetString("mobile"));
            Assert.Equal("DEMO01", player_data.reffer_id);
        }

        [Fact]
        public void log_in_refuses_empty_fields_and_wrong_passwords()
        {
            Play.load("login");
            // Only the mobile is filled, so the first click fails the empty-field check; once a
            // wrong password is added, the mobile-specific error shows instead. The email scene
            // repeats the same order with its own message.
            Play.run("set login mobile " + Play.phone);
            Assert.Contains("All Fields are Required", Play.run("click login loginadd"));
            Play.run("set login password nope");
            Assert.Contains("Check Mobile Number And Password", Play.run("click login loginadd"));
            Play.load("email_login");
            Play.run("set login mobile email");
            Play.run("set login password demo123");
            Assert.Contains("All Fields are Required", Play.run("click login loginemail"));
            Play.run("set login mobile demo@example.com");
            Play.run("set login password nope");
            Assert.Contains("Check Email And Password", Play.run("click login loginemail"));
            // A refused log-in leaves the player on the scene where it was tried.
            Assert.Equal("email_login", Runtime.scene_name);
        }

        [Fact]
        public void register_stores_the_user_on_the_server()
        {
            // register returns the new phone number. The new account starts with id "USER" plus
            // that phone and a coin text of "0", and a later log-in with "pw" brings back the name
            // "New " plus the phone from the server.
            string phone = ShopTests.register();
            Assert.Equal("USER" + phone, player_data.player_id);
            Assert.Equal("0", Play.text("coin"));
            Assert.Contains("scene: prize_open", Play.login(phone, "pw"));
            Assert.Equal("New " + phone, PlayerPrefs.GetString("player_name"));
            Assert.Equal("USER" + phone, player_data.player_id);
        }

        [Fact]
        public void register_refuses_empty_fields_mismatched_passwords_and_a_known_mobile()
        {
            // The checks come in order: empty fields first, then the two passwords, then a mobile
            // that is already registered (Play.phone belongs to the demo account). Each refusal
            // keeps the register scene.
            Play.load("resgister");
            Play.run("set register nametxt Someone");
            Assert.Contains("All Fields are Required", Play.run("click register registeradd"));
            foreach (var f in new[] { "mobile " + Play.phone, "password a", "confirm_password b", "email someone@example.com" })
                Play.run("set register " + f);
            Assert.Contains("Password not Match", Play.run("click register registeradd"));
            Play.run("set register confirm_password a");
            Assert.Contains("Mobile Number Already Exist", Play.run("click register registeradd"));
            Assert.Equal("resgister", Runtime.scene_name);
        }

        /// <summary>
        /// Takes the latest SMS log line addressed to the phone and returns the digits after "is-";
        /// Last throws if nothing was texted to that number, and a text without such digits gives
        /// an empty string.
        /// </summary>
        static string sent_otp(string phone) =>
            Regex.Match(Server.Backend.SmsLog.Last(l => l.StartsWith("SMS to " + phone + ":")), @"is-(\d+)").Groups[1].Value;

        [Fact]
        public void password_is_reset_with_the_texted_otp()
        {
            string phone = ShopTests.register("+917");
            Play.load("login");
            Play.run("click login otp");
            // Typing the mobile here is refused, yet sent_otp(phone) finds the code texted to the
            // newly registered phone, so the scene sends to that number without the field being
            // set.
            Assert.StartsWith("refused", Play.run("set otp mobile " + Play.phone));
            Play.run("click otp send_otp");
            Assert.True(Play.active("otp_in"));
            Play.run("set otp otp_input " + sent_otp(phone));
            Play.run("click otp done_btn");
            // A correct code hides the otp panel and shows the new-password panel; after the
            // change the confirm panel appears, and the new password then works for a log-in.
            Assert.True(Play.active("new_p") && !Play.active("otp_in"));
            Play.run("set otp new_password fresh");
            Play.run("set otp confirm_password fresh");
            Play.run("click otp chng_pass");
            Assert.True(Play.active("confirm"));
            Assert.Contains("scene: login", Play.run("click otp close"));
            Assert.Contains("scene: prize_open", Play.login(phone, "fresh"));
        }

        [Fact]
        public void password_reset_refuses_a_wrong_otp_and_an_unknown_mobile()
        {
            player_data.mobile = null; // a fresh start: nobody has logged in
            Play.load("reset_password");
            Play.run("set otp mobile 1000000000");
            // An unregistered number gets an error and no otp panel; the cross closes that error
            // before the demo phone is tried.
            Assert.Contains("Mobile Number not Found", Play.run("click otp send_otp"));
            Assert.False(Play.active("otp_in"));
            Play.run("click otp cross_pop");
            Play.run("set otp mobile " + Play.phone);
            Play.run("click otp send_otp");
            // Picks whichever of two codes differs from the one actually texted, so the entry is
            // wrong whatever the server sent; a wrong code must show invalid_otp and never reach
            // the new-password panel.
            Play.run("set otp otp_input " + (sent_otp(Play.phone) == "123456" ? "654321" : "123456"));
            Play.run("click otp done_btn");
            Assert.True(Play.active("invalid_otp"));
            Assert.False(Play.active("new_p"));
        }

        [Fact]
        public void help_message_is_submitted()
        {
            // Reached from the menu after a log-in, the help scene's cross is expected to return
            // to prize_open.
            Play.login();
            Play.run("click menu_script1 help");
            Play.run("set login_help email demo@example.com");
            Play.run("set login_help msg Where are my coins?");
            Assert.Contains("Your Message Submit Successfully", Play.run("click login_help Submit"));
            Assert.Contains("scene: prize_open", Play.run("click login_help cross_pop"));
        }

        [Fact]
        public void help_message_needs_a_contact_and_a_message()
        {
            // Loaded directly, with no contact filled in: a missing contact is reported before a
            // missing message, and here the cross leaves the scene on help_login.
            Play.load("help_login");
            Assert.Contains("Enter Mobile or Email", Play.run("click login_help Submit"));
            Play.run("set login_help mobile " + Play.phone);
            Assert.Contains("Enter Your Message Here", Play.run("click login_help Submit"));
            Play.run("click login_help cross_pop");
            Assert.Equal("help_login", Runtime.scene_name);
        }

        [Fact]
        public void main_screen_shows_the_player_and_refreshes_coins_from_the_server()
        {
            Play.login();
            int special = player_data.player_special_coin;
            Assert.Equal("Demo Player", Play.text("name_p"));
            Assert.Equal(special.ToString(), Play.text("coin"));
            // The avatar sprite is named "a" plus the saved avatar index plus one, so index 0
            // shows "a1".
            Assert.Equal("a" + (PlayerPrefs.GetInt("avatar") + 1), Play.script<prize_script>().ad_st.GetComponent<UnityEngine.UI.Image>().sprite.name);
            // The coin count is forced to 1 both in PlayerPrefs and in player_data; reloading
            // prize_open must put back the server's value, which shows the coins are fetched again
            // rather than read from the device.
            PlayerPrefs.SetString("player_special_coin", "1");
            player_data.player_special_coin = 1;
            Play.load("prize_open");
            Assert.Equal(special.ToString(), ShopTests.texts("win_coin").Last());
            Assert.Equal(special, player_data.player_special_coin);
            Assert.Equal("40", Play.text("coupon_coin"));
        }

        [Fact]
        public void a_log_in_on_another_phone_ends_this_session()
        {
            string phone = ShopTests.register();
            // The first carousel click works while the session is current. Posting to
            // set_token.php with the same phone and password acts as a log-in from elsewhere, and
            // EnsureSuccessStatusCode fails the test if the back end rejects it.
            Play.run("click prize_open_btn right_free");
            Assert.False(Play.script<login_chk>().pop.activeSelf);
            using (var web = new HttpClient())
                web.PostAsync($"http://127.0.0.1:{Server.Backend.Port}/application/set_token.php",
                    new FormUrlEncodedContent(new[] { KeyValuePair.Create("phone", phone), KeyValuePair.Create("password", "pw") })).Result.EnsureSuccessStatusCode();
            // The next click then shows the multiple-login popup and clears the saved log-in, and
            // the popup's cross goes to the login scene.
            Assert.Contains("Multiple user login from same ID", Play.run("click prize_open_btn right_2"));
            Assert.Equal("", PlayerPrefs.GetString("login"));
            Play.run("click login_chk cross_pop");
            Assert.Equal("login", Runtime.scene_name);
        }

        [Fact]
        public void profile_saves_a_new_name_and_shows_totals()
        {
            // The demo account's profile shows totals of 5 and 3 and the code DEMO01.
            Play.login();
            Play.run("click head_script btn_profile");
            Assert.Equal(new[] { "5", "3" }, new[] { Play.text("total"), Play.text("win") });
            Assert.Equal("DEMO01", Play.text("code"));
            // The rename is done on a freshly registered user, so the demo account's name, which
            // other tests check, stays as it was.
            string phone = ShopTests.register();
            Play.run("click prize_script player");
            Play.run("set user nameim Renamed " + phone);
            Assert.Contains("scene: prize_open", Play.run("click user save"));
            Assert.Equal("Renamed " + phone, PlayerPrefs.GetString("player_name"));
            // Logging in again reads the name back from the server rather than from the device.
            Play.login(phone, "pw");
            Assert.Equal("Renamed " + phone, player_data.player_name);
        }

        [Fact]
        public void profile_refuses_an_empty_name()
        {
            Play.login();
            Play.load("user");
            // A set command with no value leaves the name empty; saving is refused and the scene
            // stays on user.
            Play.run("set user nameim");
            Assert.Contains("All Fields are Required", Play.run("click user save"));
            Assert.Equal("user", Runtime.scene_name);
        }
    }
}

/*
 * Clicks through the menus and checks that each button loads the expected scene, reading the
 * "scene: " line that Play.run returns. The first test also covers the four carousel pages in both
 * directions, the tournament and history sub-pages with their back buttons, the instruction page
 * reached offline, and log-out clearing the saved log-in and mobile. The second test checks that
 * escape must be pressed twice to open the exit dialog, that "no" restarts that count, and that
 * "yes" quits.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        static void reaches(string click, string scene) => Assert.Contains("scene: " + scene, Play.run("click " + click));

        [Fact]
        public void menus_carousel_and_back_buttons_reach_their_scenes_and_log_out_clears_the_log_in()
        {
            Play.login();
            Play.run("click menu_script1 menu_btn");
            Assert.True(Play.active("menu"));
            Play.run("click menu_script1 cross");
            Assert.False(Play.active("menu"));
            // prize_open is reloaded before each menu button, because every click leaves that
            // scene.
            foreach (var (method, scene) in new[] { ("menu_home", "notification_history 1"), ("menu_coinbox", "pkt"), ("menu_offer", "refer&earn"), ("help", "help"), ("menu_tournament", "tournament"), ("support", "support") })
            {
                Play.load("prize_open");
                reaches("menu_script1 " + method, scene);
            }
            reaches("support back", "prize_open");

            // The eight arrows form a ring of four pages in which each right arrow goes to the
            // next page and each left arrow to the one before, with page 4 wrapping to 1 and page
            // 1 to 4; the clicks run one after another, each from the page the last one reached.
            foreach (var (method, scene) in new[] { ("right_free", "prize_open_2"), ("right_2", "prize_open_3"), ("right_4", "prize_open_4"), ("right_pvt", "prize_open_1"),
                ("left_pvt", "prize_open_3"), ("left_4", "prize_open_2"), ("left_2", "prize_open_1"), ("left_free", "prize_open_4") })
                reaches("prize_open_btn " + method, scene);

            Play.load("tournament");
            reaches("tournament_page active_tournament", "active_tournament");
            Play.load("tournament");
            reaches("tournament_page joined_tournament", "joined_tournament");
            Play.load("tournament");
            reaches("tournament_page back", "prize_open");

            reaches("menu_script1 menu_gamehistory", "game_history");
            reaches("game_history_sc two_player_his", "game_hist_2player");
            Play.load("game_history");
            reaches("game_history_sc four_player_his", "game_hist_4players");
            Play.load("game_history");
            reaches("game_history_sc tournament_his", "game_hist_tournament");
            Play.load("game_history");
            reaches("game_history_sc back1", "user");

            // The network is switched back on before the assertion, so a failure here does not
            // leave later steps offline.
            Play.run("net off");
            Play.load("first_page");
            string shown = Play.run("click instruction button");
            Play.run("net on");
            Assert.Contains("scene: instruction", shown);
            Play.run("click instruction_close button");
            Assert.Equal("prize_open", Runtime.scene_name);

            // Logging out is expected to return to the login scene and clear both the log-in flag
            // and the saved mobile to empty strings.
            reaches("menu_script1 log_out", "login");
            Assert.Equal("", PlayerPrefs.GetString("login"));
            Assert.Equal("", PlayerPrefs.GetString("mobile"));
        }

        [Fact]
        public void exit_dialog_needs_escape_twice_and_again_after_no()
        {
            Play.login();
            Play.run("key escape");
            Assert.False(Play.active("exit"));
            Play.run("key escape");
            Assert.True(Play.active("exit"));
            // Choosing no closes the dialog and restarts the count, so two more escapes are needed
            // to open it again.
            Play.run("click back_exit no");
            Assert.False(Play.active("exit"));
            Play.run("key escape");
            Assert.False(Play.active("exit"));
            Play.run("key escape");
            Assert.True(Play.active("exit"));
            Assert.Contains("quit", Play.run("click back_exit yes"));
        }
    }
}

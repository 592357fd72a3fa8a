/*
 * Sets up the shared player_status for a new match and loads the game_play scene. chose_color
 * records the board color, then either fills three bot seats around the local player or, for
 * two-player vsmp, hands over to photon_mp. real_ass instead sets up a two-player online match
 * with the other phone on seat 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class free_chose_color : MonoBehaviour
{
    public static string p1id, p2id, p3id;

    public void chose_color(int color)
    {
        player_status.board_status = color;
        if (player_status.game_play_type == "tournament" || (player_status.game_play_type == "vsmp" && player_status.num_of_player == 4))
        {
            bot_assign();
        }
        if (player_status.game_play_type == "vsmp" && player_status.num_of_player == 2)
        {
            // photon_mp sets master to 1 only on the room's creator.
            game_controller.master = 0;
            photon_mp.callfrom = true;
        }
    }

    public void bot_assign()
    {
        // Indices are redrawn until all three differ, so the loops end only if nam_listt holds at
        // least three names.
        int a = Random.Range(0, name_list.nam_listt.Length);
        int b = Random.Range(0, name_list.nam_listt.Length);
        while (b == a)
        {
            b = Random.Range(0, name_list.nam_listt.Length);
        }
        int c = Random.Range(0, name_list.nam_listt.Length);
        while (c == a || c == b)
        {
            c = Random.Range(0, name_list.nam_listt.Length);
        }
        player_status.name1[0] = name_list.nam_listt[a];
        player_status.name1[1] = name_list.nam_listt[b];
        player_status.name1[2] = name_list.nam_listt[c];
        // Index 3 is seat 4, the local player's seat in both setups.
        player_status.name1[3] = player_data.player_name;
        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        player_status.pvt_st = 0;
        SceneManager.LoadScene("game_play");
    }

    // Two players online: the other phone is seat 2, this one seat 4.
    public void real_ass()
    {
        player_status.num_of_player = 2;
        player_status.pvt_st = 1;
        player_status.private_of_player[0] = 0;
        player_status.private_of_player[1] = 1;
        player_status.private_of_player[2] = 0;
        player_status.private_of_player[3] = 1;
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        // dice.roll and dice_activate test type[1] == "online" before raising Photon events.
        // type[0] and type[2] stay unset here; with two players in_play admits only seats 2 and 4,
        // so turns never reach them.
        player_status.type[1] = "online";
        player_status.type[3] = "human";
        player_status.name1[3] = player_data.player_name;
        player_status.game_play_type = "pvt";
        SceneManager.LoadScene("game_play");
    }

    public void play()
    {
        real_ass();
    }
}

/*
 * Handles a tournament's play button. The index typed in code_txt selects the tournament in the
 * tournament_details arrays and its id becomes p_id. A type of "2 Players" or "4 Players" sets the
 * player count, and then the match scene loads.
 */
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class play_now : MonoBehaviour
{    
    public Text code_txt;   
    public static int code;

    public void view_more_open()
    {

        code = int.Parse(code_txt.text);


        tournament_details.p_id = tournament_details.id[int.Parse(code_txt.text)];

        if (tournament_details.type[code] == "2 Players")
        {
            player_status.num_of_player = 2;
        }
        if (tournament_details.type[code] == "4 Players")
        {
            player_status.num_of_player = 4;
        }


        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament_match");
    }

}

/*
 * Handles the in-game prize label and the leave flow for each game_play_type. Start shows the
 * prize total for vsmp and pvt matches. beck opens the leave dialog, and yes ends the match by
 * mode. vspc and vsmp record a loss in parent_pot and load the result scene, and tournament
 * submits the score through chk2. pvt notifies the other Photon clients, then loads the result
 * scene after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;


public class game_play_mode : MonoBehaviour
{
    private string url= btn_script.base_url + "application/update_score.php";
    public GameObject win;
    public GameObject leav;
    public Text coin;
    /// <summary>
    /// Static, so a player count other than 2 or 4 keeps the total an earlier match left. For
    /// example, 3 players shows the previous value, or 0 if there was none.
    /// </summary>
    public static int total_coin;


    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string ret;


    void Start()
    {
        leav.SetActive(false);
        pop.SetActive(false);
        loading.SetActive(false);
        if (player_status.game_play_type == "vspc")
        {
            win.SetActive(false);
        }
        if (player_status.game_play_type == "tournament")
        {
            win.SetActive(false);
        }
        if (player_status.game_play_type == "vsmp")
        {
            win.SetActive(true);
            // The prize is the stake times the player count, so a coin of 50 with 4 players shows
            // 200.
            if (player_status.num_of_player == 2)
            {
                total_coin = player_status.coin * 2;
            }
            if (player_status.num_of_player == 4)
            {
                total_coin = player_status.coin * 4;
            }
            coin.text = total_coin.ToString();
        }
        if (player_status.game_play_type == "pvt")
        {
            win.SetActive(true);
            if (player_status.num_of_player == 2)
            {
                total_coin = player_status.coin * 2;
            }
            if (player_status.num_of_player == 4)
            {
                total_coin = player_status.coin * 4;
            }
            coin.text = total_coin.ToString();
        }
    }

    public void cross_pop()
    {
        pop.SetActive(false);
        // In a tournament, closing the popup resubmits the score, so a failed upload is tried
        // again each time the popup is dismissed.
        if (player_status.game_play_type == "tournament")
        {
            StartCoroutine(chk2());
        }
    }
    public void beck()
    {
        leav.SetActive(true);
    }
    public void yes()
    {
        if (player_status.game_play_type == "vspc")
        {
            parent_pot.win_safe = 1;
            parent_pot.player_win = 0;
            SceneManager.LoadScene("result");
        }
        if (player_status.game_play_type == "vsmp")
        {
           
            parent_pot.win_safe = 1;
            parent_pot.player_win = 0;
            SceneManager.LoadScene("result");
        }

        if (player_status.game_play_type == "tournament")
        {
            StartCoroutine(chk2());
        }

        if (player_status.game_play_type == "pvt")
        {
            // Event code 10 carrying "1" is raised only to the other clients, with reliable
            // delivery.
            byte eventCode = 10;
            object[] content = { "1" };
            Photon.Realtime.RaiseEventOptions raiseEventOptions = new Photon.Realtime.RaiseEventOptions()
            {
                Receivers = Photon.Realtime.ReceiverGroup.Others
            };

            ExitGames.Client.Photon.SendOptions sendOptions = new ExitGames.Client.Photon.SendOptions
            {
                Reliability = true
            };

            Photon.Pun.PhotonNetwork.RaiseEvent(eventCode, content, raiseEventOptions, sendOptions);
            // The result scene loads after a four-second wait with the loading overlay shown,
            // instead of loading at once.
            StartCoroutine(wait());
        }

    }
    public void no()
    {
        leav.SetActive(false);
    }

    IEnumerator chk2()
    {
       
        loading.SetActive(true);
        // position_of_player[1] is a 1-based index into parent_pot.score, so 3 reads score[2].
        // That match score is added to the running tournament score and also sent on its own as
        // L_score.
        int tournament_score = tournament_details.score + parent_pot.score[player_status.position_of_player[1] - 1];
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);
        form.AddField("score", tournament_score);
        form.AddField("match_no", tournament_details.match_no.ToString());
        form.AddField("L_score", parent_pot.score[player_status.position_of_player[1] - 1]);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);

            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            Debug.Log(ret);
            // This reply is split on ':' instead of '*'. A 0 after the first ':' means failure;
            // anything else returns to the tournament scene.
            string[] data = ret.Split(':');

            if (data[1] == "0")
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "Failed Try Again Later";
            }
            else
            {
                loading.SetActive(false);

                SceneManager.LoadScene("tournament");
            }
        }

    }

    IEnumerator wait()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(4f);
        parent_pot.win_safe = 1;
        parent_pot.player_win = 0;
        SceneManager.LoadScene("result");
        
    }
}

/*
 * Runs a tournament match screen. On load it posts the user and tournament ids to one endpoint to
 * get the tournament score and the current match, and shows one of the ten p panels. It then
 * chains to a second post that fills the ten s score labels. Start resets
 * tournament_details.match_no and runs chk. chk ends by calling complete, which starts chk1, so
 * the second request is sent only after the first one succeeds with an answer other than "0". The
 * play_now handlers record the chosen match number and load the colour scene. A failure in either
 * request shows the pop panel, whose close handler returns to the "tournament" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class match_script : MonoBehaviour
{
    
    /// <summary>
    /// Endpoint used by chk. Its reply carries the tournament score and the current match number.
    /// </summary>
    string url = btn_script.base_url + "application/t_player_d.php";
    /// <summary>
    /// Endpoint used by chk1. Its reply carries one score per played match.
    /// </summary>
    string url1 = btn_script.base_url + "application/player_match_d.php";
    /// <summary>
    /// p1 to p10 are the match panels. Each chk response activates at most one of them, counting
    /// backwards: match 1 shows p10 and match 10 shows p1.
    /// </summary>
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;
    public GameObject p5;
    public GameObject p6;
    public GameObject p7;
    public GameObject p8;
    public GameObject p9;
    public GameObject p10;
    /// <summary>
    /// Receives the score that chk parses, prefixed with "Tournament Score: ".
    /// </summary>
    public Text total;
    /// <summary>
    /// s1 to s10 receive the score text for matches 1 to 10, filled by chk1.
    /// </summary>
    public Text s1;
    public Text s2;
    public Text s3;
    public Text s4;
    public Text s5;
    public Text s6;
    public Text s7;
    public Text s8;
    public Text s9;
    public Text s10;
    /// <summary>
    /// Shown for each request and hidden on every outcome except a successful chk. In that case it
    /// stays up until chk1 hides it.
    /// </summary>
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    /// <summary>
    /// ret1 and ret hold the raw body of the last chk1 and chk response.
    /// </summary>
    string ret1;
    string ret;
    // Start is called before the first frame update
    void Start()
    {
        // Resets the shared match number to 0 until one of the play_now handlers stores a real
        // one.
        tournament_details.match_no = 0;
        // Both panels start hidden; chk shows loading as soon as it runs.
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }

    /// <summary>
    /// Called only from the success path of chk, so the per-match scores are requested after the
    /// current match is known.
    /// </summary>
    public void complete()
    {
        StartCoroutine(chk1());
    }
    /// <summary>
    /// Closes the error popup and leaves for the tournament scene instead of retrying the request.
    /// </summary>
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");

    }
    public void back()
    {
        SceneManager.LoadScene("tournament");
    }
    /// <summary>
    /// play_now1 to play_now10 differ only in the number stored in tournament_details.match_no
    /// before the "tournament color" scene loads.
    /// </summary>
    public void play_now1()
    {
        tournament_details.match_no = 1;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now2()
    {
        tournament_details.match_no = 2;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now3()
    {
        tournament_details.match_no = 3;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now4()
    {
        tournament_details.match_no = 4;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now5()
    {
        tournament_details.match_no = 5;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now6()
    {
        tournament_details.match_no = 6;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now7()
    {
        tournament_details.match_no = 7;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now8()
    {
        tournament_details.match_no = 8;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now9()
    {
        tournament_details.match_no = 9;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    public void play_now10()
    {
        tournament_details.match_no = 10;
        player_status.game_play_type = "tournament";
        SceneManager.LoadScene("tournament color");

    }
    /// <summary>
    /// Fetches the user's score and current match for the tournament whose id is in
    /// tournament_details.p_id.
    /// </summary>
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        // chk1 sends the same two fields to its own endpoint.
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // A network or HTTP error shows the popup and stops here, so chk1 is never started.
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
            // The reply is split on '*' and only the second piece is used; "0" there means
            // failure. Example: a body "a*150|3" gives data[1] = "150|3".
            string[] data = ret.Split('*');
            if (data[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed Try Again Later";
            }
            else
            {
                // The second piece holds the score and the match number separated by '|'. For
                // example, "150|3" yields score 150 and match 3.
                string[] sp = data[1].Split('|');
                total.text = "Tournament Score: " + sp[0];
                // The values are kept in the static tournament_details fields as well as on
                // screen.
                tournament_details.score =int.Parse(sp[0]);
                tournament_details.match = int.Parse(sp[1]);



                // Each branch activates exactly one panel and hides the other nine; with match 3,
                // only p8 is shown. A match number outside 1 to 10 leaves every panel as it was.
                if (tournament_details.match == 1)
                {
                    p10.SetActive(true);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 2)
                {
                    p10.SetActive(false);
                    p9.SetActive(true);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 3)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(true);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 4)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(true);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 5)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(true);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 6)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(true);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 7)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(true);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 8)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(true);
                    p2.SetActive(false);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 9)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(true);
                    p1.SetActive(false);

                }
                if (tournament_details.match == 10)
                {
                    p10.SetActive(false);
                    p9.SetActive(false);
                    p8.SetActive(false);
                    p7.SetActive(false);
                    p6.SetActive(false);
                    p5.SetActive(false);
                    p4.SetActive(false);
                    p3.SetActive(false);
                    p2.SetActive(false);
                    p1.SetActive(true);

                }
                // Starts chk1 on this success path only. Loading is not hidden here because chk1
                // turns it on again and hides it when done.
                complete();


            }


        }
    }
    /// <summary>
    /// Fetches the score of each played match and writes it into the label for that match.
    /// </summary>
    IEnumerator chk1()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);

        using UnityWebRequest www = UnityWebRequest.Post(url1, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
           
        }
        else
        {
            ret1 = www.downloadHandler.text;
            Debug.Log(ret1);
            string[] data = ret1.Split('*');
            // In this reply the failure marker is "x", not the "0" that chk checks for.
            if (data[1] == "x")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed Try Again Later";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(data.Length);
                // Every piece after the first is a "score|match" pair, and the match number picks
                // the label. Example: "a*40|1*55|2" sets s1 to "40" and s2 to "55". Match text
                // other than "1" to "10" is ignored, and a repeated match number overwrites the
                // earlier score.
                for(int i = 1; i<data.Length; i++)
                {
                    string[] sp = data[i].Split('|');
                    if(sp[1]== "1") {
                        s1.text = sp[0];
                    }
                    if (sp[1] == "2")
                    {
                        s2.text = sp[0];
                    }
                    if (sp[1] == "3")
                    {
                        s3.text = sp[0];
                    }
                    if (sp[1] == "4")
                    {
                        s4.text = sp[0];
                    }
                    if (sp[1] == "5")
                    {
                        s5.text = sp[0];
                    }
                    if (sp[1] == "6")
                    {
                        s6.text = sp[0];
                    }
                    if (sp[1] == "7")
                    {
                        s7.text = sp[0];
                    }
                    if (sp[1] == "8")
                    {
                        s8.text = sp[0];
                    }
                    if (sp[1] == "9")
                    {
                        s9.text = sp[0];
                    }
                    if (sp[1] == "10")
                    {
                        s10.text = sp[0];
                    }
                }
            }
        }
    }


}

/*
 * Fetches settings from a server script once, in Start, and stores them in static player_data
 * fields. A network or HTTP error, or "0" after the first '*', sets the three bot values to 1 and
 * free_bonus to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class get_bot_df : MonoBehaviour
{
    private string ret;
    public Text pop_text;
    public GameObject pop;
    /// <summary>
    /// Built from btn_script.base_url when the component is created, so a later change to base_url
    /// isn't seen.
    /// </summary>
    string url = btn_script.base_url+"application/bot_df.php";
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(chk());
    }


    IEnumerator chk()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            player_data.df_bot = 1;
            player_data.df_bot2 = 1;
            player_data.df_bot4 = 1;
            player_data.free_bonus = 0;
           
        }
        else
        {
            ret= www.downloadHandler.text;
            // A response with no '*' makes spliter1[1] throw.
            string[] spliter1 = ret.Split('*');
            if (spliter1[1] == "0")
            {
                player_data.df_bot = 1;
                player_data.df_bot2 = 1;
                player_data.df_bot4 = 1;
                player_data.free_bonus = 0;

            }
            else
            {
                // Needs at least six '|' fields; index 2 is not read, and df_bot is not set in
                // this branch. For example, "x*5|2|9|3|4|7" gives df_bot2 5, free_bonus 2, with 3,
                // buy 4 and df_bot4 7.
                string[] spliter = spliter1[1].Split('|');
                player_data.df_bot2 = int.Parse(spliter[0]);
                player_data.df_bot4 = int.Parse(spliter[5]);
                player_data.free_bonus = int.Parse(spliter[1]);
                player_data.with = int.Parse(spliter[3]);
                player_data.buy = int.Parse(spliter[4]);
            }

        }


    }

}

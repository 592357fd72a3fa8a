/*
 * Requests the player's match totals and shows them in two texts. On a network or HTTP error, both
 * texts show 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class totalandwin : MonoBehaviour
{   
    string url=btn_script.base_url+"application/winmatchlist.php";
    
    public Text win,total;
    string ret;
    void Start()
    {
        StartCoroutine(chk());
    }
    
    IEnumerator chk()
     {
            WWWForm form = new WWWForm();
            form.AddField("user_id", player_data.player_id);
            using UnityWebRequest www = UnityWebRequest.Post(url, form);
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                win.text="0";
                total.text="0";
            }
            else
            {
                
                ret=www.downloadHandler.text;
                Debug.Log(ret);
                // The part after the first '*' holds two '|'-separated values, total first and
                // wins second, so "x*12|5" shows 12 total and 5 wins.
                string[] s_=ret.Split('*')[1].Split('|');
                total.text=s_[0];
                win.text=s_[1];
                Debug.Log(s_[0]);
                Debug.Log(s_[1]);
            }
     }
}

/*
 * Handles joining a tournament from a list entry. join_open reads the entry's index from code_txt,
 * compares its entry coin with the player's bonus coins, and asks the server whether the player
 * has already joined. Only when the server says no does the join popup appear, with either the
 * join or the buy button enabled. joined then posts the coin deduction, and on success updates the
 * bonus coin balance in player_data and PlayerPrefs. The state shared by both steps lives in
 * tournament_details.code and coin_temp, so join_open must run before joined.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class act_join : MonoBehaviour
{
    public Text code_txt;
    public Text pop_txt;
    public GameObject join_pop,buy,join;
    int code,coin;
    public GameObject loading,pop;
    public Text pop_text;
    string ret;
    /// <summary>
    /// url is used by chk for the already-joined check, and url1 by chk1 for the actual join.
    /// </summary>
    string url=btn_script.base_url+"application/join_chk.php";
    string url1=btn_script.base_url+"application/joinned_insert.php";
    
    /// <summary>
    /// Hides the join popup and both of its buttons, so nothing shows until join_open and the
    /// server check have run.
    /// </summary>
    void Start()
    {
        join_pop.SetActive(false);
        buy.SetActive(false);
        join.SetActive(false);
    }
    
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void join_open()
    {
        // code_txt holds the list index written when the cards were built, so "2" selects slot 2
        // of the tournament_details arrays.
        code=int.Parse(code_txt.text);
        coin=tournament_details.coin[code];
        // Saved so chk1 can still find the tournament and its cost after the popup is shown.
        tournament_details.code=code;
        tournament_details.coin_temp=coin;
        // A cost exactly equal to the balance still counts as affordable, so a 50 coin entry with
        // a balance of 50 shows the join button.
        if(tournament_details.coin[code]<=player_data.player_bonus_coin)
        {
            pop_txt.text="WANT TO JOIN WITH "+tournament_details.coin[code]+ " Coin";
            buy.SetActive(false);
            join.SetActive(true);
        }else
        {
            pop_txt.text="You don't have Enough Coin";
            buy.SetActive(true);
            join.SetActive(false);
        }
        StartCoroutine(chk());
        
    }
    
    public void joined()
    {
         StartCoroutine(chk1());
    }
    
    public void buy_coin()
    {
        SceneManager.LoadScene("web");
    }
    
    public void cross()
    {
        join_pop.SetActive(false);
        buy.SetActive(false);
        join.SetActive(false);
    }
    
    IEnumerator chk()
     {
         loading.SetActive(true);
            WWWForm form = new WWWForm();
            form.AddField("user_id", player_data.player_id);
            form.AddField("tournament_id", tournament_details.id[code]);
            using UnityWebRequest www = UnityWebRequest.Post(url, form);
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Check Your Internet Connection";
            }
            else
            {
                ret=www.downloadHandler.text;
                // The reply is split on '*', and only the second field decides the outcome: "0"
                // means this user is already in the tournament.
                string[] s_=ret.Split('*');
                if(s_[1]=="0")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text="You Already Joined this Tournament";
                }
                else
                {
                    loading.SetActive(false);
                    join_pop.SetActive(true);
                }
            }
     }
     
     IEnumerator chk1()
     {
         loading.SetActive(true);    
            // This is the balance after paying the entry, so 100 bonus coins and a 30 coin entry
            // give 70. Both the new and the previous balance are sent to the server.
            int new_coin=player_data.player_bonus_coin-tournament_details.coin_temp;
            Debug.Log(new_coin);
            Debug.Log(tournament_details.coin_temp);
            WWWForm form = new WWWForm();
            form.AddField("user_id", player_data.player_id);
            form.AddField("user_name", player_data.player_name);
            form.AddField("tournament_id", tournament_details.id[tournament_details.code]);
            form.AddField("update_coin", new_coin);
            form.AddField("pre_coin", player_data.player_bonus_coin);
            using UnityWebRequest www = UnityWebRequest.Post(url1, form);
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Check Your Internet Connection";
            }
            else
            {
                 ret=www.downloadHandler.text;
                // This reply is split on ':' rather than '*'. "0" reports failure and "1" reports
                // success, and other values change nothing here.
                string[] s_=ret.Split(':');
                if(s_[1]=="0")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    join_pop.SetActive(false);
                    buy.SetActive(false);
                    join.SetActive(false);
                    pop_text.text="Joining Failed";
                }
                if(s_[1]=="1")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    join_pop.SetActive(false);
                    buy.SetActive(false);
                    join.SetActive(false);
                    // The local balance changes only after the server confirms, so a failed or
                    // unreachable request keeps the old count.
                    player_data.player_bonus_coin=new_coin;
                    Debug.Log(new_coin);
                    Debug.Log(player_data.player_special_coin);
                    PlayerPrefs.SetString("player_bonus_coin",new_coin.ToString());
                    Debug.Log((PlayerPrefs.GetString("player_special_coin")).ToString());
                    pop_text.text="Successfully joined";
                }
            }
     }
     
}

/*
 * Runs the coin-out screen: Start hides every panel and fetches game settings whose fields fill
 * the labels. coin_out1 and coin_out2 each open one of two request forms, and done1 or done2
 * validates that form before uploading1 posts the request. Both forms post the same field set to
 * the same endpoint, so fields from the panel not in use are sent with whatever text they hold.
 * The reply, split on '*', decides between an error popup and the success panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class coin_out : MonoBehaviour
{
    string url = btn_script.base_url + "application/with.php";
    string url1 = btn_script.base_url + "application/game_setting.php";

    public GameObject out1;
    public GameObject out2;
    public GameObject loading;
    public GameObject pop;
    public GameObject coin_value1;
    public GameObject suc;
    public InputField out_1;
    public InputField out_2_1;
    public InputField out_2_2;
    public InputField out_2_3;
    public InputField out_2_4;
    public InputField coin;
    public Text pop_text;
    public Text t1;
    public Text t21;
    public Text t22;
    public Text t23;
    public Text t24;
    public Text b1;
    public Text b2;
    string ret;
    string ret1;

    // Start is called before the first frame update
    void Start()
    {
        out1.SetActive(false);
        out2.SetActive(false);
        loading.SetActive(false);
        pop.SetActive(false);
        coin_value1.SetActive(false);
        suc.SetActive(false);
        StartCoroutine(game_setting());

    }

    /// <summary>
    /// Shows the first form and the shared amount field and hides the second form; coin_out2 does
    /// the reverse.
    /// </summary>
    public void coin_out1()
    {
        out1.SetActive(true);
        out2.SetActive(false);
        coin_value1.SetActive(true);
    }

    public void coin_out2()
    {
        out1.SetActive(false);
        out2.SetActive(true);
        coin_value1.SetActive(true);
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    public void coin_out_hist()
    {
        SceneManager.LoadScene("coin_out");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
    }

    public void done1()
    {
        // The first form needs only the amount and out_1, while done2 requires the amount and all
        // four out_2 fields.
        if (coin.text == "" || out_1.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Please Fill all Details";
        }
        else
        {
            // Text that is not a valid int becomes int.MaxValue, which is larger than any balance.
            // So input such as abc, or a number too large for an int, ends at the not-enough-coin
            // message instead of the upload.
            int cv1 = int.TryParse(coin.text.ToString(), out int amount) ? amount : int.MaxValue;
            // The balance is checked first, then the minimum in player_data.with. With a balance
            // of 500 and a minimum of 100, 500 is uploaded, 600 gets the not-enough message and 50
            // gets the minimum message.
            if (player_data.player_special_coin < cv1)
            {
                pop.SetActive(true);
                pop_text.text = "You don't have Enough Coin";
            }
            else
            {
                if (cv1 < player_data.with)
                {
                    pop.SetActive(true);
                    pop_text.text = "Minimum Coin Out is "+player_data.with;
                }
                else
                {
                    StartCoroutine(uploading1());
                }
            }
        }
    }

    public void done2()
    {
        if (coin.text == "" || out_2_1.text == "" || out_2_2.text == "" || out_2_3.text == "" || out_2_4.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Please Fill all Details";
        }
        else
        {
            int cv1 = int.TryParse(coin.text.ToString(), out int amount) ? amount : int.MaxValue;
            if (player_data.player_special_coin < cv1)
            {
                pop.SetActive(true);
                pop_text.text = "You don't have Enough Coin";
            }
            else
            {
                if (cv1 < player_data.with)
                {
                    pop.SetActive(true);
                    pop_text.text = "Minimum Coin Out is " + player_data.with;
                }
                else
                {
                    StartCoroutine(uploading1());
                }
            }
            
        }
    }

    IEnumerator uploading1()
    {
        // Posts the typed amount text, not the parsed value, along with the balance held in
        // player_data. The local balance is left unchanged after success.
        loading.SetActive(true);
        WWWForm form = new WWWForm();
       
        form.AddField("wx_name", out_2_3.text);
        form.AddField("user_id", player_data.player_id);
        form.AddField("previous_wx_value", player_data.player_special_coin);
        form.AddField("wx_value", coin.text);
        form.AddField("wx_no", out_2_1.text);
        form.AddField("wx_b_name", out_2_4.text);
        form.AddField("wx_ic_code", out_2_2.text);
        form.AddField("wx_tm_no", out_1.text);
        
        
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
            Debug.Log(url);
            string[] data = ret.Split('*');
            // The status after the first '*' decides the outcome: 0 shows the connection message,
            // 1 shows the success panel, and anything else shows the generic failure.
            if (data[1] == "0")
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else if (data[1] == "1")
            {
                loading.SetActive(false);
                pop.SetActive(false);
                suc.SetActive(true);
            }
            else
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
        }
    }

    public void close()
    {
        SceneManager.LoadScene("prize_open");
    }

    /// <summary>
    /// Fills the labels from fields 0 to 6 of the '|'-separated settings record, with t21 taking
    /// field 4 and t22 taking field 3.
    /// </summary>
    IEnumerator game_setting() {
        loading.SetActive(true);
        using UnityWebRequest www = UnityWebRequest.Get(url1);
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
            string[] data = ret1.Split('*');
            if (data[1] == "0")
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                loading.SetActive(false);
                string[] data1 = data[1].Split('|');
                b1.text = data1[0];
                b2.text = data1[1];

                t1.text = data1[2];
                t21.text = data1[4];
                t22.text = data1[3];
                t23.text = data1[5];
                t24.text = data1[6];
            }
        }
    }
}

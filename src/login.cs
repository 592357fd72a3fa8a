/*
 * Login screen that checks its input fields, posts the login and password to a server script and
 * reads the reply. On success it copies the returned account fields into the static player_data
 * and into PlayerPrefs, then opens prize_open. loginadd and loginemail only set the target url and
 * the failure message before starting the shared uploading coroutine, so both fields must be set
 * before it runs. Every error, from validation, the network or the server, is shown through the
 * one pop panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class login : MonoBehaviour
{

    private string url = btn_script.base_url + "application/login.php";
    public GameObject loading, pop;
    public Text pop_text;
    public InputField mobile;
    public InputField password;
    private string ret, pop_msg = "Check Mobile Number And Password";
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
    }
    public void sign_up()
    {
        SceneManager.LoadScene("resgister");
    }

    public void login_with_email()
    {
        SceneManager.LoadScene("email_login");
    }
    public void login_with_mobile()
    {
        SceneManager.LoadScene("login");
    }

    public void login_help()
    {
        SceneManager.LoadScene("help_login");
    }

    public void back()
    {
        SceneManager.LoadScene("first_page");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void otp()
    {
        SceneManager.LoadScene("reset_password");
    }
    public void loginadd()
    {
        // url and pop_msg are reset on each call because an earlier loginemail attempt may have
        // changed them.
        url = btn_script.base_url + "application/login.php";
        pop_msg = "Check Mobile Number And Password";

        if (mobile.text == "" || password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
            return;
        }

        StartCoroutine(uploading());
    }

    public void loginemail()
    {
        url = btn_script.base_url + "application/login_with_email.php";
        pop_msg = "Check Email And Password";

        // The email address is read from the same mobile field. A value of exactly "email" is
        // rejected just like an empty one.
        if (mobile.text == "email" || mobile.text == "" || password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
            return;
        }

        StartCoroutine(uploading());
    }


    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        // Both login kinds send the value under "phone". Only the url differs between them.
        form.AddField("phone", mobile.text);
        form.AddField("password", password.text);


        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";


        }
        else
        {
            ret = www.downloadHandler.text;

            // The reply is split on '*' and the second segment holds the result: "0" means the
            // credentials were rejected, and anything else is a '|' separated record. A reply with
            // no '*' has no index 1 and throws here.
            string[] substrings = ret.Split('*');
            // if login failed
            if (substrings[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = pop_msg;
            }
            // if login succeeded
            else
            {
                // Record layout: 0 id, 1 name, 2 mobile, 3 email, 4 reffer_id, 5 bonus coins, 6
                // special coins, 7 password, 8 message, 9 status, 10 coupon coins. At least 11
                // fields are needed, and fields 5, 6 and 10 must parse as integers.
                string[] data = substrings[1].Split('|');
                player_data.player_name = data[1];
                player_data.player_id = data[0];
                player_data.mobile = data[2];
                player_data.reffer_id = data[4];
                player_data.password = data[7];
                player_data.player_special_coin = int.Parse(data[6]);
                player_data.player_bonus_coin = int.Parse(data[5]);
                player_data.player_coupon_coin = int.Parse(data[10]);
                player_data.email = data[3];

                // for claim
                int win1 = UnityEngine.Random.Range(1, 11);
                player_data.win1 = win1;
                // win1 to win5 end up as five different numbers from 1 to 10, because the int
                // Range excludes 11. Each later draw repeats until it differs from all earlier
                // ones. For example, if win1 is 3 and win2 also draws 3, win2 is drawn again.
                int win2 = UnityEngine.Random.Range(1, 11);
                while (win1 == win2)
                {
                    win2 = UnityEngine.Random.Range(1, 11);
                }
                player_data.win2 = win2;
                int win3 = UnityEngine.Random.Range(1, 11);
                while (win1 == win3 || win3 == win2)
                {
                    win3 = UnityEngine.Random.Range(1, 11);
                }
                player_data.win3 = win3;
                int win4 = UnityEngine.Random.Range(1, 11);
                while (win1 == win4 || win4 == win2 || win4 == win3)
                {
                    win4 = UnityEngine.Random.Range(1, 11);
                }
                player_data.win4 = win4;
                int win5 = UnityEngine.Random.Range(1, 11);
                while (win1 == win5 || win5 == win2 || win5 == win3 || win5 == win4)
                {
                    win5 = UnityEngine.Random.Range(1, 11);
                }
                player_data.win5 = win5;

                // match starts at 10 on every login and is saved as "match" below.
                player_data.match = 10;






                // The same fields are saved as strings in PlayerPrefs, with the coin counts kept
                // as the raw reply text.
                PlayerPrefs.SetString("player_name", data[1]);
                PlayerPrefs.SetString("player_id", data[0]);
                PlayerPrefs.SetString("mobile", data[2]);
                PlayerPrefs.SetString("reffer_id", data[4]);
                PlayerPrefs.SetString("password", data[7]);
                PlayerPrefs.SetString("player_special_coin", data[6]);
                PlayerPrefs.SetString("player_bonus_coin", data[5]);
                PlayerPrefs.SetString("player_coupon_coin", data[10]);
                PlayerPrefs.SetString("email", data[3]);

                // for claim
                PlayerPrefs.SetString("win1", win1.ToString());
                PlayerPrefs.SetString("win2", win2.ToString());
                PlayerPrefs.SetString("win3", win3.ToString());
                PlayerPrefs.SetString("win4", win4.ToString());
                PlayerPrefs.SetString("win5", win5.ToString());
                PlayerPrefs.SetString("reg", "0");
                PlayerPrefs.SetString("match", "10");

                PlayerPrefs.SetString("login", "yes");

                // Each login turns sound and music back on, both in PlayerPrefs and in
                // player_data.
                PlayerPrefs.SetString("sound", "1");
                PlayerPrefs.SetString("music", "1");
                player_data.sound = "1";
                player_data.music = "1";

                // Picks a random avatar index from 0 to 12, which the header later reads back
                // under "avatar".
                PlayerPrefs.SetInt("avatar", UnityEngine.Random.Range(0, 13));
                // A status of "0" in field 9 blocks entry. DeleteAll wipes every preference
                // written just above, including the login flag, and field 8 is shown as the
                // reason. The player_data values set above stay in memory.
                if(data[9] == "0")
                {
                    PlayerPrefs.DeleteAll();
                    loading.SetActive(false);
                    pop_text.text = data[8];
                    pop.SetActive(true);
                }
                else
                {
                    SceneManager.LoadScene("prize_open");
                }
                
            }
        }
    }
}

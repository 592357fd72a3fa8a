/*
 * Refreshes the player's coin balances from the server when the scene starts, then reads an ads
 * flag that decides how the add-coin button behaves. Start launches check, which posts the saved
 * phone and password. On success, check updates player_data, PlayerPrefs and the three labels,
 * then starts game_setting. game_setting stores the flag in status and player_data.ads, and when
 * it is 0 it initialises Audience Network and preloads a rewarded video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using AudienceNetwork;

public class coin_check : MonoBehaviour
{
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string url = btn_script.base_url + "application/coin_chk.php";
    string url1 = btn_script.base_url + "application/game_setting.php";
    string ret;
    string ret1;

    public Text win_coin;
    public Text bonu_coin;
    public Text coupon_coin;
    /// <summary>
    /// Ads flag from the server. It stays 0 if game_setting never completes, so addcoin then takes
    /// the video path and, with nothing loaded, shows No Ads.
    /// </summary>
    int status=0;

    //ADS
    private RewardedVideoAd rewardedVideoAd;
    /// <summary>
    /// Set when an ad finishes loading and cleared when it is shown, so each loaded ad is shown at
    /// most once.
    /// </summary>
    private bool isLoaded;

    private bool didClose;
    private bool pvt_table;
    // Start is called before the first frame update
    void Start()
    {
        status = 0;
        pop.SetActive(false);
        loading.SetActive(true);
        StartCoroutine(check());
    }

    IEnumerator check()
    {
        // Without a saved login value of yes, all prefs are cleared and the login scene loads
        // without contacting the server.
        if (PlayerPrefs.GetString("login") == "yes")
        {
            WWWForm form = new WWWForm();
            form.AddField("phone", PlayerPrefs.GetString("mobile"));
            form.AddField("password", PlayerPrefs.GetString("password"));

            using UnityWebRequest www = UnityWebRequest.Post(url, form);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "Coin Update failed !!! \n Restart the Game";
            }
            else
            {
                ret = www.downloadHandler.text;
                // The text after the first '*' is the result. A value of 0 means the credentials
                // were rejected; anything else is a '|'-separated record.
                string[] data = ret.Split('*');
                if (data[1] == "0")
                {
                    loading.SetActive(false);

                    pop.SetActive(true);
                    pop_text.text = "Login Failed";
                    PlayerPrefs.DeleteAll();
                    SceneManager.LoadScene("login");
                }
                else
                {
                    string[] data1 = data[1].Split('|');
                    // Fields 6, 5 and 11 of the record hold the special, bonus and coupon
                    // balances, and int.Parse throws on a non-numeric field.
                    player_data.player_special_coin = int.Parse(data1[6]);
                    player_data.player_bonus_coin = int.Parse(data1[5]);
                    player_data.player_coupon_coin =int.Parse(data1[11]);

                    PlayerPrefs.SetString("player_special_coin", data1[6]);
                    PlayerPrefs.SetString("player_bonus_coin", data1[5]);
                    PlayerPrefs.SetString("player_coupon_coin", data1[11]);

                    win_coin.text = player_data.player_special_coin.ToString();
                    // The bonus label shows bonus plus coupon. For example, 20 bonus and 5 coupon
                    // shows 25, while coupon_coin shows 5.
                    bonu_coin.text = (player_data.player_bonus_coin+ player_data.player_coupon_coin).ToString();
                    coupon_coin.text = (player_data.player_coupon_coin).ToString();
                    // Reached only after a successful balance refresh, so the ads flag is fetched
                    // only for a logged-in player.
                    set_ads_status();

                }
            }
        }
        else
        {
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("login");
        }
        yield return null;
    }


    IEnumerator game_setting()
    {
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
                // Field 7 of the settings record is the ads flag, and only 0 enables the rewarded
                // video.
                status = int.Parse(data1[7]);
                player_data.ads = status;
                if (status == 0)
                {
                    AudienceNetworkAds.Initialize();
                    LoadRewardedVideo();

                }

            }
        }
    }
    public void LoadRewardedVideo()
    {
        rewardedVideoAd = new RewardedVideoAd("VID_HD_16_9_46S_APP_INSTALL#YOUR_PLACEMENT_ID");

        rewardedVideoAd.Register(this.gameObject);

        // Triggered when the rewarded video ad is loaded.
        rewardedVideoAd.RewardedVideoAdDidLoad = (delegate ()
        {
            isLoaded = true;
            didClose = false;
        });

        // Triggered when the rewarded video ad failed to load.
        rewardedVideoAd.RewardedVideoAdDidFailWithError = (delegate (string error)
        {
        });

        // Triggered when the rewarded video ad impression is logged.
        rewardedVideoAd.RewardedVideoAdWillLogImpression = (delegate ()
        {
        });

        // Triggered when the rewarded video ad was clicked.
        rewardedVideoAd.RewardedVideoAdDidClick = (delegate ()
        {
        });

        //  Triggered if the user has successfully completed the rewarded video
        rewardedVideoAd.RewardedVideoAdDidSucceed = (delegate ()
        {
            // Only the static count changes here, so the labels and PlayerPrefs keep the values
            // set by check.
            player_data.player_bonus_coin = player_data.player_bonus_coin + 1;
        });

        // Triggered when the rewarded video has failed to present due to an internal failure.
        rewardedVideoAd.RewardedVideoAdDidFail = (delegate ()
        {
        });

        // Triggered when the rewarded video has closed.
        rewardedVideoAd.RewardedVideoAdDidClose = (delegate ()
        {
            // Disposing the ad and calling LoadRewardedVideo again replaces the closed ad with a
            // fresh one for the next request.
            didClose = true;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
                LoadRewardedVideo();
            }
        });

        rewardedVideoAd.RewardedVideoAdActivityDestroyed = (delegate ()
        {
        });

        // Initiate the request to load the ad.
        rewardedVideoAd.LoadAd();
    }


    // Show the pre-downloaded full screen ad.
    public void ShowRewardedVideo()
    {
        if (isLoaded)
        {
            rewardedVideoAd.Show();
            isLoaded = false;
        }
        else
        {
            pop.SetActive(true);
            pop_text.text = "No Ads";
        }
    }


    public void addcoin()
    {
        // A non-zero status opens the web scene instead of an ad.
        if (status == 0)
        {
            ShowRewardedVideo();
        }
        else 
        {
            SceneManager.LoadScene("web");
            
        }
    }

    void set_ads_status()
    {
        StartCoroutine(game_setting());
    }


}

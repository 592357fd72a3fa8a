/*
 * Drives the coin wallet screen. On start it logs in again with the saved mobile number and
 * password, then copies the returned profile into player_data and PlayerPrefs and shows the coin
 * balances. After that it fetches the game settings, where field 7 sets status. With status 0, buy
 * plays an Audience Network rewarded video that adds one bonus coin; otherwise buy opens the web
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using AudienceNetwork;

public class pkt_btn : MonoBehaviour {

	string url=btn_script.base_url+"application/login.php";
	string url1=btn_script.base_url+"application/game_setting.php";
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;

	public Text coin;
	public Text bouns_coin;
	public Text btn_coin;
	string ret;
	string ret1;
	/// <summary>
	/// This is read from game_setting and stays 0 until that reply is parsed, so buy takes the ad
	/// path even before the settings have loaded.
	/// </summary>
	int status;

	/*for Fb Rewarded Video Start*/

	RewardedVideoAd rewardedVideoAd;
	/// <summary>
	/// Set by the ad's load callback and cleared by ShowRewardedVideo, so each loaded ad plays at
	/// most once.
	/// </summary>
	bool isLoaded;
	bool didClose;
	bool pvt_table;
	/*for Fb Rewarded Video End*/

	// Use this for initialization
	void Start () {
		pop.SetActive (false);
		loading.SetActive(true);
		StartCoroutine (check ());
	}

	private void set_ads_status(){
		StartCoroutine (game_setting ());
	}

	public void back(){
		SceneManager.LoadScene ("prize_open");
	}

	public void buy(){
		// If status is 0 but no ad has loaded yet, ShowRewardedVideo shows the No Ads pop instead.
		if(status==0){
			ShowRewardedVideo ();
		}

		else{
			SceneManager.LoadScene ("web");
		}

	}

	public void snd(){
		SceneManager.LoadScene ("coin_out_choose");
	}

	public void buy_coin_his(){
		SceneManager.LoadScene ("m_history");
	}

	public void coin_out_his(){
		SceneManager.LoadScene ("coin_out");
	}
	
		
	/*************call web-service start******************/
	IEnumerator check(){
		// The request is sent only when the saved login flag is yes; anything else, including a
		// cleared PlayerPrefs, goes to the login scene.
		if(PlayerPrefs.GetString("login")=="yes"){

			WWWForm form=new WWWForm();
			form.AddField("phone",PlayerPrefs.GetString("mobile"));
			form.AddField("password",PlayerPrefs.GetString("password"));

			using (UnityWebRequest www=UnityWebRequest.Post(url,form)){
				yield return www.SendWebRequest();
				if(www.isNetworkError || www.isHttpError)
				{
					loading.SetActive(false);
					pop.SetActive(true);
					pop_text.text="Check Your Internet Connection";
				}

				else{
					ret=www.downloadHandler.text;
					string[] data=ret.Split('*');

					// A '0' in slot 1 means the saved credentials were rejected. Every saved key
					// is wiped, and the failure text stays up for four seconds before the login
					// scene loads.
					if (data[1]=="0"){
						loading.SetActive(false);
						pop.SetActive(true);
						pop_text.text="Login Failed";
						PlayerPrefs.DeleteAll ();
						yield return new WaitForSeconds (4f);
						SceneManager.LoadScene ("login");
					}

					else{
						// The profile fields in order are: 0 id, 1 name, 2 mobile, 3 email, 4
						// reffer id, 5 bonus coins, 6 special coins and 7 password.
						string[] person=data[1].Split('|');
						player_data.player_name=person[1];
						player_data.player_id=person[0];
						player_data.mobile=person[2];
						player_data.reffer_id=person[4];
						player_data.password=person[7];
						player_data.player_special_coin=int.Parse(person[6]);
						player_data.player_bonus_coin=int.Parse(person[5]);
						player_data.email=person[3];
						// These saved keys must already hold integer strings, because int.Parse
						// throws on an empty or non-numeric value.
						player_data.win1=int.Parse(PlayerPrefs.GetString("win1"));
						player_data.win2=int.Parse(PlayerPrefs.GetString("win2"));
						player_data.win3=int.Parse(PlayerPrefs.GetString("win3"));
						player_data.win4=int.Parse(PlayerPrefs.GetString("win4"));
						player_data.win5=int.Parse(PlayerPrefs.GetString("win5"));
						player_data.match=int.Parse(PlayerPrefs.GetString("match"));

						
						PlayerPrefs.SetString ("player_name", person[1]);
						PlayerPrefs.SetString ("player_id", person[0]);
						PlayerPrefs.SetString ("mobile", person[2]);
						PlayerPrefs.SetString ("reffer_id", person[4]);
						PlayerPrefs.SetString ("password", person[7]);
						PlayerPrefs.SetString ("player_special_coin", person[6]);
						PlayerPrefs.SetString ("player_bonus_coin", person[5]);
						PlayerPrefs.SetString ("email", person[3]);
						PlayerPrefs.SetString ("login", "yes");

						Debug.Log (player_data.match);
						Debug.Log (player_data.win1);
						Debug.Log (player_data.win2);

						coin.text=player_data.player_special_coin.ToString();
						bouns_coin.text=player_data.player_bonus_coin.ToString();


						// Settings are fetched only after a successful login, and the settings
						// reply is what hides the loading panel that Start showed.
						set_ads_status();


					}



				}
			}	
		}
		else{

			SceneManager.LoadScene ("login");

		}

		yield return null;
	}


	IEnumerator game_setting(){
		using (UnityWebRequest www=UnityWebRequest.Get(url1)){
			yield return www.SendWebRequest();
			if(www.isNetworkError || www.isHttpError)
			{
				loading.SetActive(false);
				pop.SetActive(true);
				pop_text.text="Check Your Internet Connection";
			}

			else{
				ret1=www.downloadHandler.text;
				string[] data=ret1.Split('*');

				if (data[1]=="0") {
					loading.SetActive(false);
					pop.SetActive(true);
					pop_text.text="Check Your Internet Connection";
				}

				else{
					loading.SetActive(false);
					string[] person=data[1].Split('|');
					// Settings field 7 becomes status and field 8 becomes the text on btn_coin.
					status=int.Parse(person[7]);
					btn_coin.text=person[8];

					// The ad SDK is started and an ad is preloaded only when status is 0, which is
					// the same case in which buy shows ads.
					if(status == 0){
						AudienceNetworkAds.Initialize ();
						LoadRewardedVideo ();
					}
				}
			}
		}
	}

	/*start_for Fb Reward*/
	public void LoadRewardedVideo ()
	{
		rewardedVideoAd = new RewardedVideoAd ("VID_HD_16_9_46S_APP_INSTALL#YOUR_PLACEMENT_ID");
		rewardedVideoAd.Register (gameObject);

		rewardedVideoAd.RewardedVideoAdDidLoad = delegate () {
			isLoaded = true;
			didClose = false;
		};
		rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error) {
		};
		rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate () {
		};
		rewardedVideoAd.RewardedVideoAdDidClick = delegate () {
		};
		rewardedVideoAd.RewardedVideoAdDidSucceed = delegate () {
			// The bonus coin is raised here only in player_data and on the screen.
			player_data.player_bonus_coin=player_data.player_bonus_coin+1;
			bouns_coin.text=player_data.player_bonus_coin.ToString();
		};
		rewardedVideoAd.RewardedVideoAdDidFail = delegate () {
		};
		// Closing disposes of the used ad and loads a new one, so isLoaded becomes true again once
		// the new ad arrives.
		rewardedVideoAd.RewardedVideoAdDidClose = delegate () {
			didClose = true;
			if (rewardedVideoAd != null) {
				rewardedVideoAd.Dispose ();
				LoadRewardedVideo ();
			}
		};
		rewardedVideoAd.RewardedVideoAdActivityDestroyed = delegate () {
		};

		rewardedVideoAd.LoadAd ();
	}

	public void ShowRewardedVideo ()
	{
		if (isLoaded) {
			rewardedVideoAd.Show ();
			isLoaded = false;

		} else {
			pop.SetActive(true);
			pop_text.text="No Ads";
		}
	}

	/*end_for Fb Reward*/
	/*************call web-service end********************/
}

/*
 * Restores a saved login at startup. When PlayerPrefs marks the user as logged in, check() posts
 * the stored phone and password, copies the returned profile into player_data and PlayerPrefs, and
 * loads prize_open. Otherwise it loads the login scene. Failures show the pop panel, and cross_pop
 * leads to first_page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;





    public class btn_script : MonoBehaviour
{
	public static string base_url = "http://game.example/ludo/";
	string url = base_url+"application/login.php";
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;
    void Start()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Both default to "1"; check() overwrites them from PlayerPrefs only on the logged-in
		// path.
		player_data.sound="1";
		player_data.music="1";
		pop.SetActive(false);
		StartCoroutine(check());
     }





	public void cross_pop(){
		pop.SetActive(false);
		SceneManager.LoadScene("first_page");
	}






	string ret;
	string ret1;
	public static bool pop_not;


	void Awake(){
		pop_not=true;
	}






	IEnumerator check() {
		
		loading.SetActive(true);
		if(PlayerPrefs.GetString("login")=="yes"){

			player_data.sound = PlayerPrefs.GetString("sound");
			player_data.music=PlayerPrefs.GetString("music");

			
			WWWForm form = new WWWForm();
			form.AddField("phone",PlayerPrefs.GetString("mobile"));
			form.AddField("password",PlayerPrefs.GetString("password"));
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
				// The reply is split on '*'. Its second piece is either "0" for a failed login or
				// the '|'-separated profile, so the reply needs at least one '*'.
				string[] ret1_=ret.Split(new char[]{'*'});
				if(ret1_[1]=="0"){
					loading.SetActive(false);
					pop.SetActive(true);
					pop_text.text="Login Failed";
					PlayerPrefs.DeleteAll();
				}else{
					// Profile fields by index: 0 id, 1 name, 2 mobile, 3 email, 4 reffer_id, 5
					// bonus coins, 6 special coins, 7 password, 8 message, 9 status flag.
					string[] ret2=ret1_[1].Split(new char[]{'|'});
					player_data.player_name=ret2[1];
					player_data.player_id=ret2[0];
					player_data.mobile=ret2[2];
					player_data.reffer_id=ret2[4];
					player_data.password=ret2[7];
					
					player_data.player_special_coin=int.Parse(ret2[6]);
					player_data.player_bonus_coin=int.Parse(ret2[5]);
					player_data.email=ret2[3];
					// These keys must hold integer text, since int.Parse throws on anything else.
					player_data.win1=int.Parse(PlayerPrefs.GetString("win1"));
					player_data.win2=int.Parse(PlayerPrefs.GetString("win2"));
					player_data.win3=int.Parse(PlayerPrefs.GetString("win3"));
					player_data.win4=int.Parse(PlayerPrefs.GetString("win4"));
					player_data.win5=int.Parse(PlayerPrefs.GetString("win5"));
					player_data.match=int.Parse(PlayerPrefs.GetString("match"));
					PlayerPrefs.SetString("player_name", ret2[1]);
					PlayerPrefs.SetString("player_id", ret2[0]);
					PlayerPrefs.SetString("mobile", ret2[2]);
					PlayerPrefs.SetString("reffer_id", ret2[4]);
					PlayerPrefs.SetString("password", ret2[7]);
					PlayerPrefs.SetString("player_special_coin",ret2[6]);
					PlayerPrefs.SetString("player_bonus_coin", ret2[5]);
					PlayerPrefs.SetString("email", ret2[3]);
					PlayerPrefs.SetString("login", "yes");

					
					// A status of "0" wipes every PlayerPrefs entry just saved, including login,
					// and shows field 8 in the popup instead of loading the game.
					if(ret2[9]=="0"){
						PlayerPrefs.DeleteAll();
						loading.SetActive(false);
						pop_text.text=ret2[8];
						pop.SetActive(true);
					}else{
						SceneManager.LoadScene("prize_open");}
				}
			}
			
		}
		else{
			SceneManager.LoadScene("login");	
		}


		yield return null;
	}

}

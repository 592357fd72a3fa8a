/*
 * Posts a referral code typed by the player to the server and reports the result in a popup. On
 * success it returns to the prize_open scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class reffer_entry : MonoBehaviour {

	string url = btn_script.base_url + "application/referral_insert.php";
	public InputField code;
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;

	string ret;
	void Start () 
	{
		pop.SetActive (false);
		loading.SetActive (false);

	}
	public void back()
	{
		SceneManager.LoadScene ("prize_open");


	}


	public void cross_pop() 
	{
		pop.SetActive (false);
	}
	public void done()
	{
		// An empty field is caught here, before any request is sent.
		if (code.text == "") {
			pop.SetActive (true);
			pop_text.text ="Enter Referral Code";
		
		} else {
			StartCoroutine (uploading ()); 
		}
	}
	IEnumerator uploading()
	{
		loading.SetActive (true);

		WWWForm form = new WWWForm ();
		form.AddField ("user_id",player_data.player_id);
		// referral_status is always sent as 0.
		form.AddField ("referral_status", 0);
		form.AddField ("referral_code",code.text);


		using UnityWebRequest www = UnityWebRequest.Post (url, form);
		yield return www.SendWebRequest();
		if(www.isNetworkError || www.isHttpError) 
		{
			loading.SetActive (false);
			pop.SetActive (true);
			pop_text.text ="Check Your Internet Connection";


		}
		else{

			ret = www.downloadHandler.text;
			// The reply is split on ':' and only index 1 is read. "1" means accepted and loads
			// prize_open, "2" means the code is invalid, and "0" or any other value means a
			// failure.
			string[] subStrings = ret.Split(':');

			if (subStrings [1] == "0") {
				loading.SetActive (false);
				pop.SetActive (true);
				pop_text.text ="Failed Try Again";

			} else  if (subStrings [1] == "2") {
				loading.SetActive (false);
				pop.SetActive (true);
				pop_text.text ="Referral Code Invalid";
			}else  if (subStrings [1] == "1") {
				
				// On success the scene changes directly, so the loading overlay is not hidden
				// first.
				SceneManager.LoadScene ("prize_open");
			}else{
				
				loading.SetActive (false);
				pop.SetActive (true);
				pop_text.text ="Failed Try Again";
			}

		}


	}
}

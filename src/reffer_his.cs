/*
 * Builds the referral history list from two server calls made one after the other. The first gets
 * the player's own referral status by user id; the second gets the statuses of players who used
 * this player's code. Each reply is '*'-separated, with index 1 either "2" for nothing or the
 * first status. A status of "0" shows Pending, "1" shows Successful, and every row's amount label
 * is set to 5. The list field records whether the first call filled the template row, which
 * decides where the second call's entries go.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class reffer_his : MonoBehaviour {

	string url1 = btn_script.base_url + "application/rf_his_own.php";
	string url2 = btn_script.base_url + "application/rf_his_other.php";



	public GameObject prefabButton;
	public RectTransform mRect;
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;

	string ret,ret1;

	/// <summary>
	/// Holds 1 when the own-status call filled the template row and 0 otherwise. It stays 0 if that
	/// call failed.
	/// </summary>
	int list;


	void Start ()
	{
		pop.SetActive (false);
		loading.SetActive (false);
		StartCoroutine (chk()); 
	}
	public void back()
	{
		SceneManager.LoadScene ("refer&earn");
	}
	public void cross_pop()
	{
		pop.SetActive (false);
		SceneManager.LoadScene ("refer&earn");
	}

	IEnumerator chk()
	{
		loading.SetActive (true);



		WWWForm form = new WWWForm ();
		form.AddField ("user_id",player_data.player_id);

		using UnityWebRequest www = UnityWebRequest.Post (url1, form);
		yield return www.SendWebRequest();
		if(www.isNetworkError || www.isHttpError) 
		{
			loading.SetActive (false);
			pop.SetActive (true);
			pop_text.text ="Check Your Internet Connection";


		}
		else{

			ret = www.downloadHandler.text;
			string[] subStrings = ret.Split('*');

			if (subStrings [1] == "2") {
				list = 0;

			} else {
				list = 1;
				var own_status = subStrings[1];
				// Children 2 and 3 of the row are used as the amount and status labels. A status
				// other than "0" or "1" leaves the status label as it was.
				GameObject yes = prefabButton.transform.GetChild (2).gameObject;
			
				GameObject last = prefabButton.transform.GetChild (3).gameObject;
				yes.GetComponent<Text> ().text = "5";
				if (own_status == "0") {
					last.GetComponent<Text> ().text = "Pending";

				}
				if (own_status == "1") {

					last.GetComponent<Text> ().text = "Successful";

				}


			}
		}
		// This second request is sent even when the first one failed.
		WWWForm form1 = new WWWForm ();
		form1.AddField ("referral_code",player_data.reffer_id);
		using UnityWebRequest www1 = UnityWebRequest.Post (url2, form1);
		yield return www1.SendWebRequest();
		if(www1.isNetworkError || www1.isHttpError) 
		{
			loading.SetActive (false);
			pop.SetActive (true);
			pop_text.text ="Check Your Internet Connection";


		}
		else{

			ret1 = www1.downloadHandler.text;
			string[] subStrings = ret1.Split('*');

			// "2" here means no one used this player's code. The empty popup is shown only if the
			// own-status call also produced nothing.
			if (subStrings [1] == "2") {

				if (list == 1) {
					loading.SetActive (false);
					pop.SetActive (false);


				} else {
					loading.SetActive (false);
					pop.SetActive (true);
					pop_text.text = "NO Referral History";
				}


			} else {

				loading.SetActive (false);
				if (list == 1) {



					if (subStrings.Length >= 2) {
						// When the template already shows the own status, every entry from index 1
						// on gets a clone. For example, "x*0*1" adds two rows, Pending then
						// Successful, and 600 units of height.
						for (int i = 1; i <= subStrings.Length-1; i++) {
							mRect.sizeDelta = new Vector2 (mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
							GameObject newButton = Instantiate (prefabButton);
							newButton.transform.SetParent (mRect, true);
							newButton.transform.localScale = new Vector3 (1, 1, 1);

							GameObject yes = newButton.transform.GetChild (2).gameObject;

							GameObject last = newButton.transform.GetChild (3).gameObject;
							yes.GetComponent<Text> ().text = "5";
							if (subStrings[i] == "0") {
								last.GetComponent<Text> ().text = "Pending";

							}
							if (subStrings[i] == "1") {

								last.GetComponent<Text> ().text = "Successful";

							}
								

						}
					}


				} else {
					
				
					if (subStrings.Length >2)
					{
						// Without an own entry, index 1 goes into the template and only indexes
						// from 2 on are cloned. For example, "x*1*0" fills the template with
						// Successful and adds one Pending clone.
						for (int i = 2; i <= subStrings.Length-1; i++) {
							mRect.sizeDelta = new Vector2 (mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
							GameObject newButton = Instantiate (prefabButton);
							newButton.transform.SetParent (mRect, true);
							newButton.transform.localScale = new Vector3 (1, 1, 1);

							GameObject yes = newButton.transform.GetChild (2).gameObject;

							GameObject last = newButton.transform.GetChild (3).gameObject;
							yes.GetComponent<Text> ().text = "5";
							if (subStrings[i] == "0") {
								last.GetComponent<Text> ().text = "Pending";

							}
							if (subStrings[i] == "1") {

								last.GetComponent<Text> ().text = "Successful";

							}


						}
					}
					if (subStrings.Length>=2) {
					
					GameObject yes = prefabButton.transform.GetChild (2).gameObject;

					GameObject last = prefabButton.transform.GetChild (3).gameObject;
						yes.GetComponent<Text> ().text = "5";
						if (subStrings[1] == "0") {
							last.GetComponent<Text> ().text = "Pending";

						}
						if (subStrings[1] == "1") {

							last.GetComponent<Text> ().text = "Successful";

						}

				}  
				



				}
			}


		}
	}
}

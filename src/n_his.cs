/*
 * Fetches the notification list from the server when the scene starts. It shows each entry as a
 * row inside a scrolling container. A popup appears instead when the request fails or no entries
 * come back, and closing that popup or going back both load the prize_open scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class n_his : MonoBehaviour {

	string url = btn_script.base_url + "application/n_his.php";


	public GameObject prefabButton;
	public RectTransform mRect;
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;

	string ret;


	void Start () 
	{
		pop.SetActive (false);
		loading.SetActive (false);
		StartCoroutine (chk()); 
	}
	public void back()
	{
		SceneManager.LoadScene ("prize_open");
	}
	public void cross_pop() 
	{
		pop.SetActive (false);
		SceneManager.LoadScene ("prize_open");
	}

	IEnumerator chk()
	{
		loading.SetActive (true);



		using UnityWebRequest www = UnityWebRequest.Get (url);
		yield return www.SendWebRequest();
		if(www.isNetworkError || www.isHttpError) 
		{
			loading.SetActive (false);
			pop.SetActive (true);
			pop_text.text ="Check Your Internet Connection";


		}
		else{

			ret = www.downloadHandler.text;
			// The reply is split on '*'. Index 0 is skipped, index 1 is either "0" for none or the
			// first entry, and every later index is another entry.
			string[] subStrings = ret.Split('*');

			// A reply with no '*' gives a single part, so the length test keeps index 1 from being
			// read when it does not exist.
			if (subStrings.Length < 2 || subStrings [1] == "0") {
				loading.SetActive (false);
				pop.SetActive (true);
				pop_text.text ="NO Notification Found";

			} else {
				loading.SetActive (false);
				Debug.Log (subStrings.Length);
				if (subStrings.Length >2 ) {
					// Each entry from index 2 on gets its own clone and 300 more units of
					// container height. For example, "x*A*B*C" clones rows for B and C and adds
					// 600.
					for (int i = 2; i <= subStrings.Length-1; i++) {
						mRect.sizeDelta = new Vector2 (mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
						GameObject newButton = Instantiate (prefabButton);
						// Passing true keeps the clone's world position while it is moved under
						// mRect, and the scale is then reset to 1.
						newButton.transform.SetParent (mRect, true);
						newButton.transform.localScale = new Vector3 (1, 1, 1);

						newButton.transform.GetChild (0).gameObject.GetComponent<Text> ().text = subStrings [i];
						}
					}
				if (subStrings.Length >= 2) {
					
						// Index 1 is written into prefabButton's own label, not into a clone.
						prefabButton.transform.GetChild (0).gameObject.GetComponent<Text> ().text = subStrings [1];

				} 

				}
			}
		}
	}

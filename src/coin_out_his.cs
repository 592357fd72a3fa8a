/*
 * Fetches the player's coin-out history when the scene starts and lists it under mRect. chk posts
 * the player id, splits the reply on '*' into records and each record on '|' into fields. Record 1
 * fills prefabButton itself and each later record fills a new clone of it. A request error or a
 * '0' reply opens the pop panel instead, and closing that panel returns to the coin_out_choose
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class coin_out_his : MonoBehaviour {

	/*for UI*/
	public GameObject prefabButton;
	public RectTransform mRect;
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;

	/*for web*/
	string url=btn_script.base_url+"application/coin_out_his.php";

	string ret;
	
	// Use this for initialization
	void Start () {
		pop.SetActive (false);
		loading.SetActive(false);
		StartCoroutine (chk());
	}

	public void back(){
		SceneManager.LoadScene ("coin_out_choose");
	}

	public void cross_pop(){
		pop.SetActive (false);
		SceneManager.LoadScene ("coin_out_choose");
	}
	
	/*************call web-service start******************/
	IEnumerator chk(){
			loading.SetActive(true);
			WWWForm form=new WWWForm();
			form.AddField("user_id",player_data.player_id);

			using (UnityWebRequest www=UnityWebRequest.Post(url,form)){
				yield return www.SendWebRequest();
				if(www.isNetworkError || www.isHttpError)
				{
					loading.SetActive(false);
					pop.SetActive(true);
					pop_text.text="Check Your Internet Connection";
				}

				else
				{
					ret=www.downloadHandler.text;
					string[] data=ret.Split('*');

					// Slot 0 of the reply is never read, and a lone '0' in slot 1 means there are
					// no records.
					if (data[1]=="0"){
						loading.SetActive(false);
						pop.SetActive(true);
						pop_text.text="NO Buy Coin History";
					}



				
					else{

						loading.SetActive(false);

						/*onward*/
						Debug.Log (data.Length);

						if (data.Length > 2) {

							// Each record from index 2 onward gets its own clone, so a reply like
							// x*A|3|B*C|0|D makes one clone, for C|0|D.
							for (int i=2;i<=data.Length-1;i++) {

								// The content area grows by 300 for each clone so the scroll range
								// covers every added row; two extra records add 600.
								mRect.sizeDelta = new Vector2 (mRect.sizeDelta.x,mRect.sizeDelta.y+300);
								GameObject newButton=Instantiate (prefabButton);

								newButton.transform.SetParent (mRect,true);
								// SetParent with worldPositionStays true can change the local
								// scale to keep the world size, so the scale is reset to 1.
								newButton.transform.localScale=new Vector3(1,1,1);

								string[] person=data[i].Split('|');

								GameObject s1=newButton.transform.GetChild(4).gameObject;
								GameObject s2=newButton.transform.GetChild(3).gameObject;
								GameObject s3=newButton.transform.GetChild(2).gameObject;

								s1.GetComponent<Text>().text=person[2];
								s2.GetComponent<Text>().text=person[0];

								// Field 1 is a status code from 0 to 3. Any other value leaves the
								// status text as it was copied from prefabButton.
								if(person[1]=="0"){
									s3.GetComponent<Text>().text="Processing";
								}

								if(person[1]=="1"){
									s3.GetComponent<Text>().text="Cancel";
								}

								if(person[1]=="2"){
									s3.GetComponent<Text>().text="Failed";
								}

								if(person[1]=="3"){
									s3.GetComponent<Text>().text="Successful";
								}

							}
						}



						/*<--------------for upper-->*/
						if (data.Length>=2) {
							// Record 1 is written into prefabButton's own children after the
							// clones are made, so the clones start from its earlier text.
							string[] person=data[1].Split('|');
							GameObject s1=prefabButton.transform.GetChild(4).gameObject;
							GameObject s2=prefabButton.transform.GetChild(3).gameObject;
							GameObject s3=prefabButton.transform.GetChild(2).gameObject;

							s1.GetComponent<Text>().text=person[2];
							s2.GetComponent<Text>().text=person[0];

							if(person[1]=="0"){
								s3.GetComponent<Text>().text="Processing";
							}
							if(person[1]=="1"){
								s3.GetComponent<Text>().text="Cancel";
							}
							if(person[1]=="2"){
								s3.GetComponent<Text>().text="Failed";
							}

							if(person[1]=="3"){
								s3.GetComponent<Text>().text="Successful";
							}
						}
						/*onward_end*/


					}



				}
			}
		
	}




	/*************call web-service end********************/
}

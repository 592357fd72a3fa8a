/*
 * Runs the per-seat turn timer. pot_act_call picks the seat, Update drains that seat's fill image
 * and calls pot_chng on timeout, and pot_dact_call stops everything. Each timeout adds one to the
 * seat's entry in the static skip_count. Fewer than three timeouts clear the pot and hands and
 * call dice_act1. The third timeout ends the game, with a pvt-specific path and a tournament score
 * upload through chk2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class time : MonoBehaviour
{
	
	public Image bule_time;
	public Image green_time;
	public Image red_time;
	public Image yellow_time;
	int act_pot=0;
	int temp_pot=0;
	float timer=0f;
	public dice_activate dice_Activate;
	hand_animatio hand_Animatio;
	dice dice;
	public static int[] skip_count;
	public GameObject game_over;
	public GameObject crossvv;
	public GameObject loading;
	public GameObject pop;
	public Text pop_text;
	
    
    // Start is called before the first frame update
    void Start()
    {
		crossvv.SetActive(true);
		pop.SetActive(false);
		loading.SetActive(false);
		dice_Activate = FindObjectOfType<dice_activate>();
		hand_Animatio= FindObjectOfType<hand_animatio>();
		dice=FindObjectOfType<dice>();
		bule_time.enabled=false;
		green_time.enabled=false;
		red_time.enabled=false;
		yellow_time.enabled=false;
		game_over.SetActive(false);
		// skip_count is static, so all instances share it, and it resets whenever a time component
		// starts.
		skip_count=new int[4];
		skip_count[0]=0;
		skip_count[1]=0;
		skip_count[2]=0;
		skip_count[3]=0;
    }

    // Update is called once per frame
    void Update()
    {

    	if(act_pot==1){
    		red_time.enabled=true;
    		timer+=Time.deltaTime;
    		// Seats 1 to 3 allow 34 seconds, so timer 17 gives a fill of 1 - 17/34 = 0.5. Seat 4
    		// below allows only 30 seconds.
    		red_time.fillAmount=1f-(timer/34f);
    		if(timer>=34f){pot_chng();}
    	}

    	if(act_pot==2){
    		green_time.enabled=true;
    		timer+=Time.deltaTime;
    		green_time.fillAmount=1f-(timer/34f);
    		if(timer>=34f){pot_chng();}
    	}


    	if(act_pot==3){
    		yellow_time.enabled=true;
    		timer+=Time.deltaTime;
    		yellow_time.fillAmount=1f-(timer/34f);
    		if(timer>=34f){pot_chng();}
    	}

    	if(act_pot==4){
    		bule_time.enabled=true;
    		timer+=Time.deltaTime;
    		bule_time.fillAmount=1f-(timer/30f);
    		if(timer>=30f){pot_chng();}
    	}
    }



    public void pot_act_call(int seat){
    	
    	// Only the seat changes here. Because pot_dact_call and pot_chng are what zero timer,
    	// switching seats directly carries the elapsed time over.
    	act_pot=seat;
    }

    public void pot_dact_call(){
    	bule_time.enabled=false;
		green_time.enabled=false;
		red_time.enabled=false;
		yellow_time.enabled=false;
		act_pot=0;
    	timer=0f;
    }



    public void pot_chng(){

    	// Requires act_pot from 1 to 4, mapped to index act_pot-1; for example, seat 2 counts in
    	// skip_count[1].
    	skip_count[act_pot-1]=skip_count[act_pot-1]+1;

    	if(skip_count[act_pot-1]>=3){
    	this.dice.clear_pot();
        dice_Activate.dice_clear();
        hand_Animatio.animation_off_all();
    	// temp_pot keeps the seat because act_pot is cleared next but is still needed for the pvt
    	// check.
    	temp_pot=act_pot;
    	act_pot=0;
    	timer=0f;
    	bule_time.enabled=false;
		green_time.enabled=false;
		red_time.enabled=false;
		yellow_time.enabled=false;
		// In pvt mode, only seat 4 sends reliable event 10 with "1" to the other players and
		// leaves through wait(); other seats get no panel here. Any other mode shows game_over.
		if(player_status.game_play_type=="pvt"){
			if(temp_pot==4){
				byte EvCode = 10;
                object[] contents = new object[] { "1"};
                RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
                SendOptions sendOptions = new SendOptions { Reliability = true };
                Photon.Pun.PhotonNetwork.RaiseEvent(EvCode, contents, raiseEventOptions, sendOptions);
				crossvv.SetActive(false);
				game_over.SetActive(true);
				StartCoroutine(wait());
			}}else{
				game_over.SetActive(true);
			}




			if(player_status.game_play_type=="tournament"){
				StartCoroutine(chk2());
			}


    	
    	}else{
    	this.dice.clear_pot();
        hand_Animatio.animation_off_all();
    	act_pot=0;
    	timer=0f;
    	bule_time.enabled=false;
		green_time.enabled=false;
		red_time.enabled=false;
		yellow_time.enabled=false;
    	dice_Activate.dice_act1();
    	
    }
}


public void cross_pop(){
	pop.SetActive(false);
	// Dismissing the popup in tournament mode reruns chk2, so a failed score upload is retried on
	// each dismissal.
	if(player_status.game_play_type=="tournament"){StartCoroutine(chk2());}
}
public void cross(){
	SceneManager.LoadScene("first_page");
}




string url=btn_script.base_url+"application/update_score.php";
string ret;

	 IEnumerator chk2() {
		loading.SetActive(true);
		int score;
		// The total adds this match's score, read for the seat at position_of_player[1], to the
		// tournament score. L_score sends the match score alone.
		score=tournament_details.score+parent_pot.score[player_status.position_of_player[1]-1];
		WWWForm form = new WWWForm();
		form.AddField("user_id", player_data.player_id);
		form.AddField("tournament_id", tournament_details.p_id);
		form.AddField("score", score);
		form.AddField("match_no",tournament_details.match_no.ToString());
		form.AddField("L_score",parent_pot.score[player_status.position_of_player[1]-1]);
		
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
			ret= www.downloadHandler.text;
			Debug.Log(ret);
			// The reply needs a ':'; a second piece of "0" means the update failed.
			string[] data = ret.Split(new char[]{':'});
			if(data[1]=="0"){
				loading.SetActive(false);
				pop.SetActive(true);
				pop_text.text="Failed Try Again Later";
			}else{loading.SetActive(false);}
		}



	}

	 /// <summary>
	 /// The loading panel stays up for four seconds, then win_safe is set to 1 and player_win to 0
	 /// before the result scene loads.
	 /// </summary>
	 IEnumerator wait() {
		loading.SetActive(true);
		yield return new WaitForSeconds(4f);
		parent_pot.win_safe=1;
		parent_pot.player_win=0;
		   SceneManager.LoadScene("result");
		
	}


}

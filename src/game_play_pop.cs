/*
 * Fills in and shows a summary panel for the match stored in player_status, and hides it again on
 * close.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_play_pop : MonoBehaviour {

	public GameObject pop;

	public Text player;
	public Text fee;
	public Text win;
	public Text mode;

	// Use this for initialization
	void Start () {
		pop.SetActive (false);
	
	}

	public void on_pop(){
		player.text = "PLAYERS : "+player_status.num_of_player.ToString ();
		fee.text = "ENTRY FEE : "+player_status.coin.ToString();
		// The payout is 90% of the pooled entry fees. For example, 10 coins with 4 players gives
		// 40 times 0.90, which is 36.
		win.text = "WIN AMOUNT : "+((player_status.coin*player_status.num_of_player)*0.90f).ToString();

		// Play types not listed here leave the mode text unchanged.
		if(player_status.game_play_type == "vspc"){
			mode.text = "MODE : Free";
		}

		if(player_status.game_play_type == "vsmp"){
			mode.text = "MODE : Prize";
		}

		if(player_status.game_play_type == "tournament"){
			mode.text = "MODE : Tournament";
		}

		if(player_status.game_play_type == "pvt"){
			mode.text = "MODE : Prize";
		}

		pop.SetActive (true);
	}

	public void close_pop(){
		pop.SetActive (false);
	}

}

/*
 * Shows the player's referral code and offers navigation back to prize_open or on to the
 * referhistory scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class reffer : MonoBehaviour {

	public Text code;
	void Start () 
	{
		
		code.text = player_data.reffer_id;

	}
	public void back()
	{

		SceneManager.LoadScene ("prize_open");


	}
	public void reffer_his()
	{
		SceneManager.LoadScene ("referhistory");

	}

}

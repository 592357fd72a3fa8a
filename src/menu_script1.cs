/*
 * Drives a slide-in menu that is hidden at start: each button loads one named scene, while
 * menu_btn and cross show and hide the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_script1 : MonoBehaviour {

	public GameObject menu;
	// Use this for initialization
	void Start () {
		menu.SetActive (false);
	}
	
	public void menu_home(){
		SceneManager.LoadScene ("notification_history 1");
	}

	public void menu_coinbox(){
		SceneManager.LoadScene ("pkt");
	}

	public void menu_offer(){
		SceneManager.LoadScene ("refer&earn");
	}

	public void menu_gamehistory(){
		SceneManager.LoadScene ("game_history");
	}

	public void menu_tournament(){
		SceneManager.LoadScene ("tournament");
	}

	public void help(){
		SceneManager.LoadScene ("help");
	}

	public void support(){
		SceneManager.LoadScene ("support");
	}
	
	public void menu_btn(){
		menu.SetActive(true);
	}

	public void cross(){
		menu.SetActive(false);
	}

	public void log_out(){
		// Clearing every saved key also removes the login flag, so pkt_btn's check then sends the
		// user to the login scene.
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ("first_page");
	}


}

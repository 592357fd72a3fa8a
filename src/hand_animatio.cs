/*
 * Drives four colored hand indicators, one per seat, and each hand needs an Animation component.
 * Start hides all of them. animation_on shows and plays only the chosen seat's hand, animation_off
 * hides every hand and stops that seat's animation, and animation_off_all hides and stops all
 * four.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class hand_animatio : MonoBehaviour
{
    
	public GameObject hand_red;
	public GameObject hand_blue;
	public GameObject hand_green;
	public GameObject hand_yellow;
    // Start is called before the first frame update
    void Start()
    {
        hand_blue.SetActive(false);
        hand_green.SetActive(false);
        hand_red.SetActive(false);
        hand_yellow.SetActive(false);

    }


	/// <summary>
	/// Seat mapping: 1 red, 2 green, 3 yellow, 4 blue; any other value changes nothing. For
	/// example, seat 3 activates only hand_yellow and plays its default clip.
	/// </summary>
	public void animation_on(int seat){
		if(seat==1){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(true);
			hand_yellow.SetActive(false);
			hand_red.GetComponent<Animation>().Play();
		}

		if(seat==2){
			hand_blue.SetActive(false);
        	hand_green.SetActive(true);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_green.GetComponent<Animation>().Play();
		}


		if(seat==3){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(true);
			hand_yellow.GetComponent<Animation>().Play();
		}


		if(seat==4){
			hand_blue.SetActive(true);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_blue.GetComponent<Animation>().Play();
		}


	}

	/// <summary>
	/// All four hands are hidden whatever the seat, so seat only selects which Animation is
	/// stopped. Values outside 1 to 4 change nothing.
	/// </summary>
	public void animation_off(int seat){
	
		if(seat==1){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_red.GetComponent<Animation>().Stop();
		}

		if(seat==2){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_green.GetComponent<Animation>().Stop();
		}


		if(seat==3){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_yellow.GetComponent<Animation>().Stop();
		}


		if(seat==4){
			hand_blue.SetActive(false);
        	hand_green.SetActive(false);
        	hand_red.SetActive(false);
			hand_yellow.SetActive(false);
			hand_blue.GetComponent<Animation>().Stop();
		}
	}



	/// <summary>
	/// time.pot_chng calls this after every turn timeout, so no hand stays visible.
	/// </summary>
	public void animation_off_all(){
		hand_blue.SetActive(false);
        hand_green.SetActive(false);
        hand_red.SetActive(false);
		hand_yellow.SetActive(false);
		hand_blue.GetComponent<Animation>().Stop();
		hand_yellow.GetComponent<Animation>().Stop();
		hand_green.GetComponent<Animation>().Stop();
		hand_red.GetComponent<Animation>().Stop();
	
	}

}

/*
 * Each method loads one prize_open scene. The right and left pairs reach neighbors in a four-scene
 * cycle: free goes to 2 and 4, "2" to 3 and 1, "4" to 4 and 2, and pvt to 1 and 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class prize_open_btn : MonoBehaviour
{
   public void right_free(){
   	  SceneManager.LoadScene("prize_open_2");
   }
   public void left_free(){
   	  SceneManager.LoadScene("prize_open_4");
   }

   public void right_2(){
   	  SceneManager.LoadScene("prize_open_3");
   }
   public void left_2(){
   	  SceneManager.LoadScene("prize_open_1");
   }

   public void right_4(){
   	  SceneManager.LoadScene("prize_open_4");
   }
   public void left_4(){
   	  SceneManager.LoadScene("prize_open_2");
   }

    public void right_pvt(){
   	  SceneManager.LoadScene("prize_open_1");
   }
   public void left_pvt(){
   	  SceneManager.LoadScene("prize_open_3");
   }

}

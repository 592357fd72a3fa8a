/*
 * Loads the instruction scene whenever button() is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class instruction : MonoBehaviour
{
   public void button(){
   	SceneManager.LoadScene("instruction");
   }
}

/*
 * Returns from the instructions screen to first_page when its button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class instruction_close : MonoBehaviour
{
    public void button()
    {
        SceneManager.LoadScene("first_page");
    }
}

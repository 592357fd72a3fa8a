/*
 * Three button handlers that load the active or joined tournament scenes, or go back to
 * prize_open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;


public class tournament_page : MonoBehaviour
{
    public void active_tournament()
    {
        SceneManager.LoadScene("active_tournament");

    }
    public void joined_tournament()
    {
        SceneManager.LoadScene("joined_tournament");
    }
    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

}

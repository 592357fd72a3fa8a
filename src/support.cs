/*
 * Unity component offering a back action that switches scenes.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class support : MonoBehaviour
{

    public void back()
    {
        // Single-mode load unloads the current scene first.
        SceneManager.LoadScene("prize_open");
    }

}

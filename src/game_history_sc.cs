/*
 * Button handlers that each load one scene by name: two-player, four-player or tournament game
 * history, or back to the user scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game_history_sc : MonoBehaviour
{
    public void two_player_his()
    {
        SceneManager.LoadScene("game_hist_2player");
    }
    public void four_player_his()
    {
        SceneManager.LoadScene("game_hist_4players");
    }
    public void tournament_his()
    {
        SceneManager.LoadScene("game_hist_tournament");
    }
    public void back1()
    {
        SceneManager.LoadScene("user");
    }
}

/*
 * Menu button handlers that each fill the static player_status settings for one match mode and
 * then load the scene for it, so that scene reads its setup from those static fields rather than
 * from arguments. The offline modes (vspc, vspc2, vsplayer) fill all four name and type slots and
 * load game_play. The online and private modes store only the entry coin, player count and mode
 * string, then load online or private_room.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class button : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void vspc()
    {
        // Slots 0 to 2 are bots and slot 3 is the local human player.
        player_status.name1[0]="Computer 1";
        player_status.name1[1]="Computer 2";
        player_status.name1[2]="Computer 3";
        player_status.name1[3] ="You";
        player_status.num_of_player = 4;
        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.game_play_type = "vspc";
        // Every offline mode writes the same two position_of_player entries, 2 and 4. The online
        // modes leave them unchanged.
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        SceneManager.LoadScene("game_play");
    }

    public void vspc2()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";
        // Differs from vspc only in this count. The same four names and types are written, but
        // num_of_player is 2.
        player_status.num_of_player = 2;
        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.game_play_type = "vspc";
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        SceneManager.LoadScene("game_play");
    }

    public void vsplayer()
    {
        player_status.name1[0] = "You 1";
        player_status.name1[1] = "You 2";
        player_status.name1[2] = "You 3";
        player_status.name1[3] = "You 4";
        player_status.num_of_player = 4;
        player_status.type[0] = "human";
        player_status.type[1] = "human";
        player_status.type[2] = "human";
        player_status.type[3] = "human";
        player_status.game_play_type = "vsplayer";
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        SceneManager.LoadScene("game_play");
    }

    public void vsmp2(int coin)
    {
        // coin comes from the button's configured argument. Names, types and positions are not
        // touched, so they keep whatever an earlier handler left in player_status.
        player_status.coin = coin;
        player_status.num_of_player = 2;
        player_status.game_play_type = "vsmp";
        SceneManager.LoadScene("online");
    }

    public void vsmp4(int coin)
    {
        player_status.coin = coin;
        player_status.num_of_player = 4;
        player_status.game_play_type = "vsmp";
        SceneManager.LoadScene("online");
    }

    public void pvt(int coin)
    {
        player_status.coin = coin;
        player_status.num_of_player = 2;
        // A private room is always set up for two players, unlike vsmp4.
        player_status.game_play_type = "pvt";
        SceneManager.LoadScene("private_room");
    }
    
}

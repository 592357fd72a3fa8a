/*
 * Holds static match setup shared between scenes. Start resets coin and pvt_st and allocates
 * four-entry arrays, so each started instance wipes earlier values, and the arrays stay null until
 * one instance has started.
 */
using UnityEngine;

public class player_status : MonoBehaviour
{
   

    public static string[] name1;
    public static string[] type;
    public static string game_play_type; 
    public static int num_of_player;       
    public static int position_of_sbot;       
    public static int coin;
    public static int pvt_st;
    public static int[] position_of_player;
    public static int[] private_of_player;
    public static int board_status;
    public static string b_type;
    void Start()
    {
        coin = 0;
        name1 = new string[4];
        type = new string[4];
        position_of_player = new int[4];
        private_of_player = new int[4];
        pvt_st = 0;
    }

   
}

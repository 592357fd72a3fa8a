/*
 * Holds static player state that persists across scenes, such as coin balances, account fields,
 * settings and server flags. Other scripts read and write these fields directly, and nothing here
 * initialises them, so strings start as null and ints as 0.
 */
using UnityEngine;

public class player_data : MonoBehaviour
{
    public static string player_name;
    public static string player_id;
    public static int player_bonus_coin;
    public static int player_special_coin;
    public static int player_coupon_coin;
    public static int win1;
    public static int win2;
    public static int win3;
    public static int win4;
    public static int win5;
    public static int match;
    
    public static int free_bonus;
    public static int df_bot;
    public static int df_bot2;
    public static int df_bot4;

    public static string reffer_id;
    public static string email;
    public static string mobile;
    public static string password;
    public static string sound;
    public static string music;
    public static string msg;
    public static int ads;
    public static int with;
    public static int buy;
    public static int status;
    public static string msg4user;
    public static string token;

    
}

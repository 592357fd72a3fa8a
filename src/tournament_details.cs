/*
 * Holds the shared tournament list and the current selection as static fields used by the other
 * tournament screens. Start allocates twelve parallel arrays of 100 entries each, so one index
 * from play_now or view_more addresses the same tournament in all of them. Start also resets
 * match_no.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class tournament_details : MonoBehaviour
{
    public static string[] id;
    public static string[] name;
    public static string[] last_date;
    public static string[] total_prize;
    public static string[] start_date;
    public static string[] close_date;
    public static string[] details;
    public static string[] type;
    public static int[] no_of_match;
    public static int[] team_size;
    public static int[] coin;
    public static int[] total_entry;
    /// <summary>
    /// Id of the selected tournament, sent by the match and score requests.
    /// </summary>
    public static string p_id;
    public static int score;
    public static int match;
    public static int code;
    public static int coin_temp;
    public static int match_no;

    // Start is called before the first frame update
    void Start()
    {
        // Each run of Start replaces the arrays, which drops any entries filled in earlier.
        match_no = 0;
        id = new string[100];
        name = new string[100];
        last_date = new string[100];
        total_prize = new string[100];
        start_date = new string[100];
        close_date = new string[100];
        details = new string[100];
        type = new string[100];
        no_of_match = new int[100];
        team_size = new int[100];
        coin = new int[100];
        total_entry = new int[100];



    }
}

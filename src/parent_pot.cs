/*
 * Holds the match's state in static fields that the token scripts and the turn code share, and
 * applies the rules built on it. Token squares are -1 in the yard, 0 to 51 on the common track and
 * 52 upward in a colour's own home column. pot_bit captures on a landing square and earns an extra
 * roll. clear_steps ends a move by loading the result scene, passing control to pot_control for a
 * mirrored online seat, or resetting the step counters and reactivating the dice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class parent_pot : MonoBehaviour
{
    /// <summary>
    /// nmber_of_step is the number being moved and dice_number the seat whose turn it is (1 red, 2
    /// green, 3 yellow, 4 blue); chance counts extra rolls from captures.
    /// </summary>
    public static int nmber_of_step, dice_number, chance, special_dice, safe;
    public static int r1, r2, r3, r4, g1, g2, g3, g4, y1, y2, y3, y4, b1, b2, b3, b4;
    /// <summary>
    /// clear_steps ends the game as soon as any of these reaches 4.
    /// </summary>
    public static int hr, hg, hy, hb;
    /// <summary>
    /// Copied into score in seat order by clear_steps.
    /// </summary>
    public static int pr, pg, py, pb;
    public static int[] score = new int[4];
    public static int win_safe, player_win;
    /// <summary>
    /// A token's index k here always goes with seat k / 4 + 1, so r1..r4 are 0..3 and b1..b4 are
    /// 12..15.
    /// </summary>
    public static string[] pot_name = { "r1", "r2", "r3", "r4", "g1", "g2", "g3", "g4", "y1", "y2", "y3", "y4", "b1", "b2", "b3", "b4" };

    protected time time;
    protected dice dice1;
    protected sound Sound;
    protected path_controller path_controller1;
    protected same_postition_size same_Postition_Size;

    protected void Awake()
    {
        time = FindObjectOfType<time>();
        dice1 = FindObjectOfType<dice>();
        Sound = FindObjectOfType<sound>();
        path_controller1 = FindObjectOfType<path_controller>();
        same_Postition_Size = FindObjectOfType<same_postition_size>();
    }

    // Called once when game_play starts: statics outlive the scene.
    public static void new_game()
    {
        nmber_of_step = 0;
        dice_number = 0;
        chance = 0;
        special_dice = 0;
        safe = 0;
        r1 = r2 = r3 = r4 = -1;
        g1 = g2 = g3 = g4 = -1;
        y1 = y2 = y3 = y4 = -1;
        b1 = b2 = b3 = b4 = -1;
        hr = hg = hy = hb = 0;
        pr = pg = py = pb = 0;
        score = new int[4];
        win_safe = 0;
        player_win = 0;
        move_back.cut = 0;
    }

    // Squares of the 16 tokens, in the order of pot_name.
    public static int[] all_pos()
    {
        // A new array is built on each call, so writing into it does not move a token.
        return new int[] { r1, r2, r3, r4, g1, g2, g3, g4, y1, y2, y3, y4, b1, b2, b3, b4 };
    }

    public static bool safe_square(int square)
    {
        // The four starts (0, 13, 26, 39) and the squares eight beyond each.
        return square == 0 || square == 8 || square == 13 || square == 21 || square == 26 || square == 34 || square == 39 || square == 47;
    }

    public void pot_bit(int square, int seat)
    {
        if (safe_square(square))
        {
            safe = 1;
        }
        else if (square <= 51)
        {
            // Home-column squares are skipped because every colour numbers its own column from 52,
            // so equal numbers there are not one square. A colour never captures itself: red (seat
            // 1) landing on 5 with g2 and y3 there sends both back.
            if (seat != 1)
            {
                if (r1 == square) { r1 = -1; move_back.back(GameObject.Find("r1"), path_controller1.red_yard[0]); }
                if (r2 == square) { r2 = -1; move_back.back(GameObject.Find("r2"), path_controller1.red_yard[1]); }
                if (r3 == square) { r3 = -1; move_back.back(GameObject.Find("r3"), path_controller1.red_yard[2]); }
                if (r4 == square) { r4 = -1; move_back.back(GameObject.Find("r4"), path_controller1.red_yard[3]); }
            }
            if (seat != 2)
            {
                if (g1 == square) { g1 = -1; move_back.back(GameObject.Find("g1"), path_controller1.green_yard[0]); }
                if (g2 == square) { g2 = -1; move_back.back(GameObject.Find("g2"), path_controller1.green_yard[1]); }
                if (g3 == square) { g3 = -1; move_back.back(GameObject.Find("g3"), path_controller1.green_yard[2]); }
                if (g4 == square) { g4 = -1; move_back.back(GameObject.Find("g4"), path_controller1.green_yard[3]); }
            }
            if (seat != 3)
            {
                if (y1 == square) { y1 = -1; move_back.back(GameObject.Find("y1"), path_controller1.yellow_yard[0]); }
                if (y2 == square) { y2 = -1; move_back.back(GameObject.Find("y2"), path_controller1.yellow_yard[1]); }
                if (y3 == square) { y3 = -1; move_back.back(GameObject.Find("y3"), path_controller1.yellow_yard[2]); }
                if (y4 == square) { y4 = -1; move_back.back(GameObject.Find("y4"), path_controller1.yellow_yard[3]); }
            }
            if (seat != 4)
            {
                if (b1 == square) { b1 = -1; move_back.back(GameObject.Find("b1"), path_controller1.blue_yard[0]); }
                if (b2 == square) { b2 = -1; move_back.back(GameObject.Find("b2"), path_controller1.blue_yard[1]); }
                if (b3 == square) { b3 = -1; move_back.back(GameObject.Find("b3"), path_controller1.blue_yard[2]); }
                if (b4 == square) { b4 = -1; move_back.back(GameObject.Find("b4"), path_controller1.blue_yard[3]); }
            }
            // move_back.back sets cut to 1; clear_steps spends chance to give the same seat
            // another roll.
            if (move_back.cut == 1)
            {
                chance++;
                Sound.bcut();
            }
        }
    }

    // gameplay_photon may call these on a token whose Awake never ran (board_controll hides
    // the seats not in play), so they look up what they need here.
    public void clear_steps()
    {
        score[0] = pr;
        score[1] = pg;
        score[2] = py;
        score[3] = pb;
        // Only blue (seat 4) finishing counts as a player win; another colour reaching 4 ends the
        // game with player_win 0.
        if (hr == 4 || hg == 4 || hy == 4 || hb == 4)
        {
            win_safe = 1;
            if (hb == 4)
            {
                player_win = 1;
            }
            else
            {
                player_win = 0;
            }
            SceneManager.LoadScene("result");
        }
        else if (player_status.type[1] == "online" && dice_number != 4)
        {
            // Seat 2 mirrors the other phone: its turn ends only with event 8.
            FindObjectOfType<pot_control>().pvt_done();
        }
        else
        {
            nmber_of_step = 0;
            special_dice = 0;
            // A six or a capture keeps the turn: chance is cleared and dice_act gets the current
            // seat; otherwise dice_act1 is called.
            if (dice.dice_no == 6 || chance > 0)
            {
                chance = 0;
                FindObjectOfType<dice_activate>().dice_act(dice_number);
            }
            else
            {
                FindObjectOfType<dice_activate>().dice_act1();
            }
        }
    }

    public void pvt_bot_control()
    {
        // Queues the roll in pot_control, which plays it once no mirrored move is running.
        FindObjectOfType<pot_control>().pvt_roll(gameplay_photon.dice_number);
    }

    public void gameover_win()
    {
        win_safe = 1;
        player_win = 1;
        SceneManager.LoadScene("result");
    }
}

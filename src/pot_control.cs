using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pot_control : MonoBehaviour
{
    public static string pot_final;
    dice dice;
    dice_activate dice_Activate;
    // The other phone's rolls ("1".."6") and moves ("g1".."g4"), played one after another.
    List<string> pvt_list = new List<string>();
    int pvt_run = 0, pvt_turn = 0;

    void Awake()
    {
        dice = FindObjectOfType<dice>();
        dice_Activate = FindObjectOfType<dice_activate>();
    }

    // Steps a token has done from its own start: 0 in the yard, 57 at home.
    public static int steps(int k)
    {
        int pos = parent_pot.all_pos()[k];
        if (pos == -1)
        {
            return 0;
        }
        if (pos >= 52)
        {
            return pos;
        }
        return (pos - (k / 4 + 1) * 13 + 52) % 52 + 1;
    }

    public static bool legal(int k, int number)
    {
        if (parent_pot.all_pos()[k] == -1)
        {
            return number == 6;
        }
        return steps(k) + number <= 57;
    }

    bool can_cut(int square, int seat)
    {
        int[] pos = parent_pot.all_pos();
        if (parent_pot.safe_square(square))
        {
            return false;
        }
        for (int k = 0; k < parent_pot.pot_name.Length; k++)
        {
            if (k / 4 + 1 != seat && pos[k] == square)
            {
                return true;
            }
        }
        return false;
    }

    // A capture first, then leaving the yard on a six, then the most advanced token.
    public void bot_move()
    {
        int seat = parent_pot.dice_number;
        int number = parent_pot.nmber_of_step;
        int best = -1;
        for (int k = (seat - 1) * 4; k < seat * 4; k++)
        {
            if (legal(k, number))
            {
                int s = steps(k);
                int rank = s;
                if (s == 0)
                {
                    rank = 100;
                }
                else if (s + number <= 51 && can_cut((seat * 13 + s + number - 1) % 52, seat))
                {
                    rank = 200;
                }
                if (rank > best)
                {
                    best = rank;
                    pot_final = parent_pot.pot_name[k];
                }
            }
        }

        // movebot keeps each token's progress in one instance per colour.
        if (seat == 1)
        {
            GameObject.Find("r1").GetComponent<red_pot>().move_bot();
        }
        if (seat == 2)
        {
            GameObject.Find("g1").GetComponent<green_pot>().move_bot();
        }
        if (seat == 3)
        {
            GameObject.Find("y1").GetComponent<yellow_pot>().move_bot();
        }
        if (seat == 4)
        {
            GameObject.Find("b1").GetComponent<blue_pot>().move_bot();
        }
    }

    // Event 7: the other phone's roll.
    public void pvt_roll(int number)
    {
        pvt_list.Add(number.ToString());
        pvt_next();
    }

    // Event 9: the other phone sends its own seat 4 token (b1..b4); here that seat is green.
    public void pvt_move(string name)
    {
        pvt_list.Add("g" + name.Substring(1));
        pvt_next();
    }

    // clear_steps on seat 2's turn: event 8 (dice_number 3) or the end of a mirrored move.
    public void pvt_done()
    {
        if (parent_pot.dice_number == 3 && pvt_turn == 0)
        {
            pvt_turn = 1;
        }
        else
        {
            pvt_run = 0;
            parent_pot.nmber_of_step = 0;
            parent_pot.special_dice = 0;
        }
        pvt_next();
    }

    void pvt_next()
    {
        while (pvt_run == 0 && pvt_list.Count > 0)
        {
            string entry = pvt_list[0];
            pvt_list.RemoveAt(0);
            if (entry.Length == 1)
            {
                parent_pot.nmber_of_step = int.Parse(entry);
                dice.dice_show(2, int.Parse(entry));
            }
            else
            {
                pvt_run = 1;
                pot_final = entry;
                GameObject.Find("g1").GetComponent<green_pot>().move_bot();
            }
        }
        if (pvt_run == 0 && pvt_turn == 1)
        {
            pvt_turn = 0;
            parent_pot.nmber_of_step = 0;
            parent_pot.special_dice = 0;
            parent_pot.chance = 0;
            dice_Activate.dice_act1();
        }
    }
}

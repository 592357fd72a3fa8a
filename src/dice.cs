/*
 * Rolls the die for the seat whose turn it is and decides what happens next. roll reads the seat
 * from parent_pot.dice_number and picks 1 to 6. It shows that face and writes the value to
 * parent_pot.nmber_of_step, where the token scripts read it; in an online game it also sends the
 * value to the other phone. It then checks the seat's four tokens with pot_control.legal. With a
 * legal move it enables those tokens for a human or hands a bot's move to pot_control; with none
 * it passes the turn through dice_activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class dice : MonoBehaviour
{
    /// <summary>
    /// Indexed by seat: 1 red, 2 green, 3 yellow, 4 blue, in both dice_show and dice_activate.
    /// </summary>
    public Image red_dice, green_dice, yellow_dice, blue_dice;
    /// <summary>
    /// Face k of the die is dice_face[k - 1], so at least six sprites are needed.
    /// </summary>
    public Sprite[] dice_face;
    // The rolled value; the pot scripts set nmber_of_step to 1 when a token leaves its yard.
    public static int dice_no;
    sound Sound;
    pot_control pot_Control;
    dice_activate dice_Activate;
    time time;

    void Awake()
    {
        Sound = FindObjectOfType<sound>();
        time = FindObjectOfType<time>();
        pot_Control = FindObjectOfType<pot_control>();
        dice_Activate = FindObjectOfType<dice_activate>();
    }

    void Start()
    {
        dice_no = 0;
        GetComponent<Button>().interactable = false;
        clear_pot();
    }

    public void roll()
    {
        int seat = parent_pot.dice_number;
        GetComponent<Button>().interactable = false;
        // Random.Range with int bounds excludes the upper one, so the roll is 1 to 6.
        dice_no = Random.Range(1, 7);
        Sound.brool();
        dice_show(seat, dice_no);
        parent_pot.nmber_of_step = dice_no;
        // The other phone mirrors the roll on its green seat.
        if (player_status.type[1] == "online")
        {
            byte eventCode = 7;
            object[] origValues = new object[] { dice_no.ToString() };
            RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
            SendOptions sendOptions = new SendOptions { Reliability = true };
            PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
        }

        int legal = 0;
        // Tokens are indexed four per seat; seat 2, for example, checks k = 4 to 7.
        for (int k = (seat - 1) * 4; k < seat * 4; k++)
        {
            if (pot_control.legal(k, dice_no))
            {
                legal++;
                if (player_status.type[seat - 1] == "human")
                {
                    GameObject.Find(parent_pot.pot_name[k]).GetComponent<Button>().interactable = true;
                }
            }
        }

        if (legal == 0)
        {
            // The turn passes once, here: its timer stops, as after a move.
            time.pot_dact_call();
            // pass keeps the face shown for a second, then zeroes the step count that move_step
            // and move_bot check, and moves the turn on.
            StartCoroutine(pass());
        }
        else if (player_status.type[seat - 1] == "bot")
        {
            pot_Control.bot_move();
        }
    }

    public void dice_show(int seat, int number)
    {
        if (seat == 1)
        {
            red_dice.sprite = dice_face[number - 1];
        }
        if (seat == 2)
        {
            green_dice.sprite = dice_face[number - 1];
        }
        if (seat == 3)
        {
            yellow_dice.sprite = dice_face[number - 1];
        }
        if (seat == 4)
        {
            blue_dice.sprite = dice_face[number - 1];
        }
    }

    // Tokens of the seats not in play are inactive, so Find does not see them.
    public void clear_pot()
    {
        for (int k = 0; k < parent_pot.pot_name.Length; k++)
        {
            GameObject pot = GameObject.Find(parent_pot.pot_name[k]);
            if (pot != null)
            {
                pot.GetComponent<Button>().interactable = false;
            }
        }
    }

    IEnumerator pass()
    {
        yield return new WaitForSeconds(1f);
        parent_pot.nmber_of_step = 0;
        dice_Activate.dice_act1();
    }
}

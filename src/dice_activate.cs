using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class dice_activate : MonoBehaviour
{
    time time;
    hand_animatio hand_Animatio;
    dice dice;

    void Awake()
    {
        parent_pot.new_game();
        time = FindObjectOfType<time>();
        hand_Animatio = FindObjectOfType<hand_animatio>();
        dice = FindObjectOfType<dice>();
    }

    void Start()
    {
        dice_clear();
        StartCoroutine(first_turn());
    }

    // Waits a moment so that every Start of the scene has run.
    IEnumerator first_turn()
    {
        yield return new WaitForSeconds(0.5f);
        if (player_status.type[1] == "online")
        {
            // The room's creator plays first.
            if (game_controller.master == 1)
            {
                dice_act(4);
            }
            else
            {
                dice_act(2);
            }
        }
        else
        {
            dice_act1();
        }
    }

    bool in_play(int seat)
    {
        return player_status.num_of_player == 4 || seat == player_status.position_of_player[0] || seat == player_status.position_of_player[1];
    }

    // Passes the turn to the next seat in play: red, green, yellow, blue.
    public void dice_act1()
    {
        int seat = parent_pot.dice_number % 4 + 1;
        while (!in_play(seat))
        {
            seat = seat % 4 + 1;
        }
        // The other phone's green seat takes the turn when this one's blue seat ends it.
        if (player_status.type[1] == "online" && parent_pot.dice_number == 4)
        {
            byte eventCode = 8;
            object[] origValues = new object[] { "1" };
            RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
            SendOptions sendOptions = new SendOptions { Reliability = true };
            PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
        }
        dice_act(seat);
    }

    // Gives the turn to seat: its dice, hand and timer; a bot rolls by itself.
    public void dice_act(int seat)
    {
        parent_pot.dice_number = seat;
        dice_clear();
        time.pot_dact_call();
        hand_Animatio.animation_on(seat);
        if (seat == 1)
        {
            dice.red_dice.gameObject.SetActive(true);
        }
        if (seat == 2)
        {
            dice.green_dice.gameObject.SetActive(true);
        }
        if (seat == 3)
        {
            dice.yellow_dice.gameObject.SetActive(true);
        }
        if (seat == 4)
        {
            dice.blue_dice.gameObject.SetActive(true);
        }

        // The online seat is timed and played on the other phone.
        if (player_status.type[seat - 1] != "online")
        {
            time.pot_act_call(seat);
        }
        if (player_status.type[seat - 1] == "bot")
        {
            StartCoroutine(bot_roll());
        }
        if (player_status.type[seat - 1] == "human")
        {
            dice.GetComponent<Button>().interactable = true;
        }
    }

    IEnumerator bot_roll()
    {
        yield return new WaitForSeconds(1f);
        dice.roll();
    }

    public void dice_clear()
    {
        dice.red_dice.gameObject.SetActive(false);
        dice.green_dice.gameObject.SetActive(false);
        dice.yellow_dice.gameObject.SetActive(false);
        dice.blue_dice.gameObject.SetActive(false);
        dice.GetComponent<Button>().interactable = false;
    }
}

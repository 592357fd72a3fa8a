/*
 * Walks a blue token one square at a time. move_step moves the clicked token itself and, when seat
 * 2 is online, raises Photon event 9 with its name; move_bot moves the token named by
 * pot_control.pot_final through the static pot. Both coroutines run from a start index through
 * common_path, blue_path and blue_home, then store the new index in parent_pot's static b1..b4,
 * call pot_bit, restack squares through same_Postition_Size, add the move to pb and call
 * clear_steps. They share parent_pot's nmber_of_step, special_dice, safe, hb and chance, and
 * move_back.cut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

/// <summary>
/// Moves the blue tokens b1..b4, the local player's seat in every mode.
/// </summary>
public class blue_pot : parent_pot
{
    /// <summary>
    /// Index of the last square reached: 0..50 on common_path, then one ahead of the square, so
    /// 52..56 stand for blue_path[0..4] and 57 for home.
    /// </summary>
    private int ct_pos;
    /// <summary>
    /// Index the next move starts from. On human moves it stays with this token's own instance; on
    /// bot moves it is loaded from t_pos_bot.
    /// </summary>
    private int t_pos;
    /// <summary>
    /// The token's index before the move, read from b1..b4, so that the square it left can be
    /// restacked.
    /// </summary>
    private int p_pos;
    /// <summary>
    /// wire_board gives each token's script all four blue animators, so any instance can trigger
    /// the moving token's animator.
    /// </summary>
    public Animator Ab1;
    public Animator Ab2;
    public Animator Ab3;
    public Animator Ab4;
    /// <summary>
    /// Start index for bot moves, kept per token in slot k-1 for bk, because one instance moves
    /// whichever token pot names.
    /// </summary>
    private int[] t_pos_bot = new int[4];
    public GameObject b10;
    public GameObject b20;
    public GameObject b30;
    public GameObject b40;
    /// <summary>
    /// Static, so the token chosen in move_bot is the same for every blue_pot instance.
    /// </summary>
    public static GameObject pot;
    public ParticleSystem home;
    public Text score;
    void Start()
    {
        // Stopped at start so the particles play only when a token reaches home.
        home.Stop();
    }

    public void move_step()
    {
        // These run before the step check, so they happen even when nmber_of_step is 0.
        time.skip_count[3] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            // When seat 2 is the other phone, it plays the same token on its green seat.
            if (player_status.type[1] == "online")
            {
                // Sent reliably, to the other players only, carrying the token name such as b3.
                byte eventCode = 9;
                object[] origValues = new object[] { gameObject.name };
                RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
                SendOptions sendOptions = new SendOptions { Reliability = true };
                PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
            }
            StartCoroutine(movestep());
        }
    }

    public void move_bot()
    {
        time.skip_count[3] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            // A pot_final outside b1..b4 leaves pot as the last bot move set it.
            if (pot_control.pot_final == "b1")
            {
                pot = b10;
            }

            if (pot_control.pot_final == "b2")
            {
                pot = b20;
            }

            if (pot_control.pot_final == "b3")
            {
                pot = b30;
            }

            if (pot_control.pot_final == "b4")
            {
                pot = b40;
            }

            StartCoroutine(movebot());
        }

    }

    IEnumerator movestep()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        // A token in the yard (-1) only steps out onto its start square.
        if (gameObject.name == "b1" && b1 == -1)
        {
            // nmber_of_step is shared, so forcing it to 1 also makes the score below add 1 instead
            // of the roll; t_pos 0 lands the token on common_path[0].
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "b2" && b2 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "b3" && b3 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "b4" && b4 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        // Blue starts on common_path[0]: i 0..50 is common_path[i], 51..55 is blue_path[i - 51],
        // and 56 is home.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            // The sound and the token's move trigger fire once per square.
            Sound.bmove();
            if (gameObject.name == "b1")
            {
                Ab1.SetTrigger("b1_move");
            }

            if (gameObject.name == "b2")
            {
                Ab2.SetTrigger("b2_move");
            }

            if (gameObject.name == "b3")
            {
                Ab3.SetTrigger("b3_move");
            }

            if (gameObject.name == "b4")
            {
                Ab4.SetTrigger("b4_move");
            }

            if (i <= 50)
            {
                // MoveTowards advances at most 6.5 units per 5 ms wait and lands exactly on the
                // target, so the loop ends; a 40-unit gap takes 7 moves.
                while (transform.position != path_controller1.common_path[i].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position,
                        path_controller1.common_path[i].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }

                // Each common square ends with a 0.2 s pause and takes that square's sorting
                // order, which is its row.
                yield return new WaitForSeconds(0.2f);
                ct_pos = i;
                gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                // For i 51..55 the token is in the lane at blue_path[i - 51]; this branch has no
                // pause of its own, only the shared 0.2 s one below.
                if (i <= 55)
                {
                    while (transform.position !=
                           path_controller1.blue_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position,
                            path_controller1.blue_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.blue_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // At i 56 the token is home: it adds 50 to special_dice, resizes, takes its
                    // own blue_home slot (b1 -> 0 ... b4 -> 3), counts hb and plays the particles.
                    Sound.bhome();
                    if (gameObject.name == "b1")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.blue_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[0].GetComponent<Canvas>().sortingOrder;
                        hb++;
                        home.Play();
                    }

                    if (gameObject.name == "b2")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.blue_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[1].GetComponent<Canvas>().sortingOrder;
                        hb++;
                        home.Play();
                    }

                    if (gameObject.name == "b3")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.blue_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[2].GetComponent<Canvas>().sortingOrder;
                        hb++;
                        home.Play();
                    }

                    if (gameObject.name == "b4")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.blue_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[3].GetComponent<Canvas>().sortingOrder;
                        hb++;
                        home.Play();
                    }

                    // chance grows by one for each token that reaches home.
                    chance++;
                }

                yield return new WaitForSeconds(0.2f);
                // Past the common path ct_pos is one ahead: from t_pos 48 a roll of 5 visits
                // common 48, 49 and 50 and lane 0 and 1, leaving ct_pos at 53.
                ct_pos = i + 1;
            }
        }

        // The sorting order is taken again from ct_pos: 52..56 map back to blue_path[ct_pos - 52],
        // and 57 keeps the home slot's order.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder =
                path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[ct_pos - 52]
                .GetComponent<Canvas>().sortingOrder;
        }

        // Each token is its own blue_pot on a human move, so t_pos keeps its progress.
        t_pos += nmber_of_step;
        // t_pos now holds the start of the next move: leaving the yard makes it 1, and a following
        // roll of 4 makes it 5 with ct_pos 4. The old index goes to p_pos, and pot_bit runs before
        // b1..b4 take ct_pos.
        if (gameObject.name == "b1")
        {
            p_pos = b1;
            pot_bit(ct_pos, 4);
            b1 = ct_pos;
        }

        if (gameObject.name == "b2")
        {
            p_pos = b2;
            pot_bit(ct_pos, 4);
            b2 = ct_pos;
        }

        if (gameObject.name == "b3")
        {
            p_pos = b3;
            pot_bit(ct_pos, 4);
            b3 = ct_pos;
        }

        if (gameObject.name == "b4")
        {
            p_pos = b4;
            pot_bit(ct_pos, 4);
            b4 = ct_pos;
        }

        // When safe is 1, special_dice gains 5 with the six sound, and safe is cleared.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // With move_back.cut at 1, only the square left is restacked and the score gains 25 more:
        // pb 10, special_dice 0 and a roll of 3 give 38, or 13 on the other branch.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pb = pb + special_dice + nmber_of_step+25;
            score.text = pb.ToString();
            move_back.cut = 0;
        }
        else
        {
            // Common squares (up to 51) go to position_update, and lane squares 52..56 go to
            // own_position_update with 4, for both the new and the old index.
            if (ct_pos <= 51)
            {
                same_Postition_Size.position_update(ct_pos);
            }
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            if (ct_pos >= 52 && ct_pos <= 56)
            {
                same_Postition_Size.own_position_update((ct_pos),4);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update((p_pos),4);
            }
            pb = pb + special_dice + nmber_of_step;
            score.text = pb.ToString();
            // cut is cleared on both branches, so the extra 25 applies to one move only.
            move_back.cut = 0;
        }

        clear_steps();
    }
        /// <summary>
        /// Does the same walk as movestep, but on the object pot names rather than this one, with
        /// the start index kept per token in t_pos_bot.
        /// </summary>
        IEnumerator movebot()
        {
            if (pot.name == "b1")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                // From the yard the token takes one step onto common_path[0], and its slot's
                // progress restarts at 0.
                if (b1 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[0] = 0;
                }

                // The chosen token's own progress.
                t_pos = t_pos_bot[0];
            }

            if (pot.name == "b2")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (b2 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[1] = 0;
                }

                t_pos = t_pos_bot[1];
            }

            if (pot.name == "b3")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (b3 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[2] = 0;
                }

                t_pos = t_pos_bot[2];
            }

            if (pot.name == "b4")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (b4 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[3] = 0;
                }

                t_pos = t_pos_bot[3];
            }

            // Uses the same index mapping as movestep: common_path up to 50, blue_path[i - 51] for
            // 51..55 and home at 56.
            for (int i = t_pos; i < t_pos + nmber_of_step; i++)
            {
                Sound.bmove();
                if (pot.gameObject.name == "b1")
                {
                    Ab1.SetTrigger("b1_move");
                }

                if (pot.gameObject.name == "b2")
                {
                    Ab2.SetTrigger("b2_move");
                }

                if (pot.gameObject.name == "b3")
                {
                    Ab3.SetTrigger("b3_move");
                }

                if (pot.gameObject.name == "b4")
                {
                    Ab4.SetTrigger("b4_move");
                }

                if (i <= 50)
                {
                    // Moves pot, not this object, and the Canvas order of pot follows each square.
                    while (pot.transform.position !=
                           path_controller1.common_path[i].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                            path_controller1.common_path[i].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }

                    yield return new WaitForSeconds(0.2f);
                    ct_pos = i;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    if (i <= 55)
                    {
                        while (pot.transform.position !=
                               path_controller1.blue_path[i - 51].transform.position)
                        {
                            pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                                path_controller1.blue_path[i - 51].transform.position, 6.5f);
                            yield return new WaitForSeconds(0.005f);
                        }
                        pot.gameObject.GetComponent<Canvas>().sortingOrder =
                            path_controller1.blue_path[i - 51].GetComponent<Canvas>().sortingOrder;
                    }
                    else
                    {
                        Sound.bhome();
                        if (pot.name == "b1")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.blue_home[0].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.blue_home[0].GetComponent<Canvas>().sortingOrder;
                            hb++;
                            home.Play();
                        }

                        if (pot.name == "b2")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.blue_home[1].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.blue_home[1].GetComponent<Canvas>().sortingOrder;
                            hb++;
                            home.Play();
                        }

                        if (pot.name == "b3")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.blue_home[2].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.blue_home[2].GetComponent<Canvas>().sortingOrder;
                            hb++;
                            home.Play();
                        }

                        if (pot.name == "b4")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.blue_home[3].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.blue_home[3].GetComponent<Canvas>().sortingOrder;
                            hb++;
                            home.Play();
                        }

                        chance++;
                    }

                    yield return new WaitForSeconds(0.2f);
                    ct_pos = i + 1;
                }
            }

            if (ct_pos <= 51)
            {
                pot.gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else if (ct_pos <= 56)
            {
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[ct_pos - 52]
                    .GetComponent<Canvas>().sortingOrder;
            }


            if (pot.name == "b1")
            {
                p_pos = b1;
                // The slot is saved as start plus roll, the value movestep keeps in t_pos: bot b2
                // starting at 10 with a roll of 6 saves 16 and ends with ct_pos 15.
                t_pos_bot[0] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 4);
                b1 = ct_pos;
            }

            if (pot.name == "b2")
            {
                p_pos = b2;
                t_pos_bot[1] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 4);
                b2 = ct_pos;
            }

            if (pot.name == "b3")
            {
                p_pos = b3;
                t_pos_bot[2] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 4);
                b3 = ct_pos;
            }

            if (pot.name == "b4")
            {
                p_pos = b4;
                t_pos_bot[3] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 4);
                b4 = ct_pos;
            }

            // Applies the same safe bonus, cut bonus and restacking as movestep.
            if (safe == 1)
            {
                Sound.bsix();
                special_dice += 5;
                safe = 0;
            }

            if (move_back.cut == 1)
            {
                if (p_pos <= 51)
                {
                    same_Postition_Size.position_update(p_pos);
                }
                pb = pb + special_dice + nmber_of_step+25;
                score.text = pb.ToString();
                move_back.cut = 0;
            }
            else
            {
                if (ct_pos <= 51)
                {
                    same_Postition_Size.position_update(ct_pos);
                }
                if (p_pos <= 51)
                {
                    same_Postition_Size.position_update(p_pos);
                }
                if (ct_pos >= 52 && ct_pos <= 56)
                {
                    same_Postition_Size.own_position_update((ct_pos),4);
                }
                if (p_pos >= 52 && p_pos <= 56)
                {
                    same_Postition_Size.own_position_update((p_pos),4);
                }
                // pb adds special_dice plus the roll, and the roll was forced to 1 for a token
                // leaving the yard.
                pb = pb + special_dice + nmber_of_step;
                score.text = pb.ToString();
                move_back.cut = 0;
            }

            clear_steps();
        }

}

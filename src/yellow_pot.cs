/*
 * Moves a yellow token square by square along the board, then records the square it landed on and
 * adds to the score. A player move goes through move_step, which starts movestep on this object's
 * own transform. A bot move goes through move_bot, which puts the token named by
 * pot_control.pot_final into the static pot and starts movebot on that token. Both coroutines
 * count steps from the token's own start, map each step onto common_path, yellow_path or
 * yellow_home, and slide toward each square in small timed moves. When the walk ends they write
 * the new square into y1 to y4, apply the safe and move_back.cut bonuses, re-lay out shared
 * squares through same_Postition_Size, and finish with clear_steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class yellow_pot : parent_pot
{
    /// <summary>
    /// Absolute square reached by the latest step: 0 to 51 index common_path, 52 to 56 index
    /// yellow_path at ct_pos - 52, and 57 means the token has reached home.
    /// </summary>
    private int ct_pos;
    /// <summary>
    /// Steps already taken from the token's start square, common_path[39]. The steps of a move are
    /// numbered t_pos, t_pos + 1, and so on.
    /// </summary>
    private int t_pos;
    /// <summary>
    /// Square the moved token held before this move, read from y1 to y4 before they are
    /// overwritten.
    /// </summary>
    private int p_pos;
    /// <summary>
    /// Each animator gets its move trigger once for every step its token walks.
    /// </summary>
    public Animator Ay1;
    public Animator Ay2;
    public Animator Ay3;
    public Animator Ay4;
    /// <summary>
    /// Saved progress for bot-moved tokens, index 0 for y1 through 3 for y4. The single t_pos field
    /// is reloaded from here at every movebot call.
    /// </summary>
    private int[] t_pos_bot = new int[4];
    /// <summary>
    /// Token objects that move_bot can choose from for pot.
    /// </summary>
    public GameObject y10;
    public GameObject y20;
    public GameObject y30;
    public GameObject y40;
    /// <summary>
    /// Static, so every yellow_pot instance sees the token chosen by the latest move_bot call.
    /// </summary>
    public static GameObject pot;
    public ParticleSystem home;
    public Text score;
    void Start()
    {
        // Stopped at start so the effect plays only when a token reaches home.
        home.Stop();
    }

    public void move_step()
    {
        // Entry 2 of skip_count is reset and pot_dact_call runs before the step check, so both
        // happen even when nmber_of_step is 0 and nothing moves.
        time.skip_count[2] = 0;  
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();  
            // The walk runs as a coroutine, so move_step returns at once and the position and
            // score change only after the last step.
            StartCoroutine(movestep());
        }
    }
    
    public void move_bot()
    {
        // Same preliminaries as move_step, then the token to move is chosen by name.
        time.skip_count[2] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            // pot_final must be one of y1 to y4. If it names none of them, pot keeps the token
            // from the previous call.
            if (pot_control.pot_final == "y1")
            {
                pot = y10;
            }

            if (pot_control.pot_final == "y2")
            {
                pot = y20;
            }

            if (pot_control.pot_final == "y3")
            {
                pot = y30;
            }

            if (pot_control.pot_final == "y4")
            {
                pot = y40;
            }

            // movebot reads pot, so the choice above has to be made before it starts.
            StartCoroutine(movebot());
        }

    }

    IEnumerator movestep()
    {
        // The token walks at full scale whatever scale it had before.
        transform.localScale = new Vector3(1f, 1f, 1f);
        // A token whose square is -1 gets exactly one step, whatever was rolled, and its count
        // restarts at 0. The loop below then places it on common_path[39]; for example, a roll of
        // 6 still moves it one square.
        if (gameObject.name == "y1" && y1 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "y2" && y2 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "y3" && y3 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        if (gameObject.name == "y4" && y4 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }

        // Each step i maps to a square: 0 to 12 go to common_path 39 to 51, 13 to 50 wrap to
        // common_path 0 to 37, 51 to 55 are yellow_path 0 to 4, and 56 or more is home. For
        // example, t_pos 10 with 5 steps visits i 10 to 14, that is squares 49, 50, 51, 0 and 1.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            // The sound and the animation trigger fire once per step, before the slide to that
            // step's square.
            Sound.bmove();
            if (gameObject.name == "y1")
            {
                Ay1.SetTrigger("y1_move");
            }

            if (gameObject.name == "y2")
            {
                Ay2.SetTrigger("y2_move");
            }

            if (gameObject.name == "y3")
            {
                Ay3.SetTrigger("y3_move");
            }

            if (gameObject.name == "y4")
            {
                Ay4.SetTrigger("y4_move");
            }

            if (i <= 12)
            {
                // The loop ends when the token stands on the target square; MoveTowards moves at
                // most 6.5 units per tick.
                while (transform.position != path_controller1.common_path[i + 39].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position,
                        path_controller1.common_path[i + 39].transform.position, 6.5f);
                    // Many short waits between small moves show a slide rather than a jump.
                    yield return new WaitForSeconds(0.005f);
                }

                // Pauses on each reached square before the next step begins.
                yield return new WaitForSeconds(0.2f);
                ct_pos = i + 39;
                // Copying the square's Canvas sortingOrder draws the token on that square's layer.
                gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else if (i >= 13 && i <= 50)
            {
                // Past the end of common_path the count wraps: i - 13 turns 13 to 50 into squares
                // 0 to 37.
                while (transform.position != path_controller1.common_path[i - 13].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position,
                        path_controller1.common_path[i - 13].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }

                yield return new WaitForSeconds(0.2f);
                ct_pos = i - 13;
                gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                // i 51 to 55 are the five home-column squares, yellow_path[i - 51].
                if (i <= 55)
                {
                    while (transform.position !=
                           path_controller1.yellow_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position,
                            path_controller1.yellow_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.yellow_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // Step 56 or more is home. There is no slide: the token is resized and placed
                    // straight onto its own yellow_home slot.
                    Sound.bhome();
                    if (gameObject.name == "y1")
                    {
                        // Every home arrival adds 50 to special_dice, sets the token to 25.71 by
                        // 46.59, increments hy and plays the home effect.
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[0].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();
                    }

                    if (gameObject.name == "y2")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[1].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();
                    }

                    if (gameObject.name == "y3")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[2].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();
                    }

                    if (gameObject.name == "y4")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[3].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();
                    }

                    // Incremented on every home arrival, whichever name branch above matched.
                    chance++;
                }

                yield return new WaitForSeconds(0.2f);
                // In this branch ct_pos is i + 1, so i 51 gives 52, i 55 gives 56, and a home
                // arrival gives 57.
                ct_pos = i + 1;
            }
        }

        // Re-applies the layer of the final square. At 57 neither range matches, so the
        // yellow_home layer set above stays.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder =
                path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[ct_pos - 52]
                .GetComponent<Canvas>().sortingOrder;
        }

        // Progress is kept in this instance for the next call, whereas movebot saves it per token
        // in t_pos_bot.
        t_pos += nmber_of_step;
        if (gameObject.name == "y1")
        {
            // The old square is captured first, and pot_bit is called while y1 still holds it.
            // Only then is y1 overwritten with ct_pos.
            p_pos = y1;
            pot_bit(ct_pos, 3);
            y1 = ct_pos;
        }

        if (gameObject.name == "y2")
        {
            p_pos = y2;
            pot_bit(ct_pos, 3);
            y2 = ct_pos;
        }

        if (gameObject.name == "y3")
        {
            p_pos = y3;
            pot_bit(ct_pos, 3);
            y3 = ct_pos;
        }

        if (gameObject.name == "y4")
        {
            p_pos = y4;
            pot_bit(ct_pos, 3);
            y4 = ct_pos;
        }

        // safe is consumed here: the sound and the 5-point special_dice bonus apply once, and the
        // flag returns to 0.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // When cut is 1, only the vacated square is re-laid out and 25 extra points are added. For
        // example, special_dice 5 and 4 steps give py + 34 instead of py + 9.
        if (move_back.cut == 1)
        {
            // A starting value of -1 also meets this test and is passed to position_update.
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            py = py + special_dice + nmber_of_step+25;
            score.text = py.ToString();
            move_back.cut = 0;
        }
        else
        {
            // Without a cut, both the new and the old square are re-laid out: common squares 0 to
            // 51 through position_update, and home-column squares 52 to 56 through
            // own_position_update. 57 takes neither.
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
                same_Postition_Size.own_position_update((ct_pos),3);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update((p_pos),3);
            }
            py = py + special_dice + nmber_of_step;
            score.text = py.ToString();
            // cut is cleared on both branches, so it affects this move only.
            move_back.cut = 0;
        }

        // clear_steps runs last, after the score has already used nmber_of_step.
        clear_steps();
    }
        /// <summary>
        /// Bot version of movestep. One yellow_pot instance moves any of the four tokens, so
        /// progress is kept per token in t_pos_bot[0..3].
        /// </summary>
        IEnumerator movebot()
        {
            // Each name branch rescales the chosen token and reloads t_pos from its saved count. A
            // token at -1 is limited to one step, and its count restarts at 0.
            if (pot.name == "y1")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (y1 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[0] = 0;
                }

                t_pos = t_pos_bot[0];
            }

            if (pot.name == "y2")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (y2 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[1] = 0;
                }

                t_pos = t_pos_bot[1];
            }

            if (pot.name == "y3")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (y3 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[2] = 0;
                }

                t_pos = t_pos_bot[2];
            }

            if (pot.name == "y4")
            {
                pot.transform.localScale = new Vector3(1f, 1f, 1f);
                if (y4 == -1)
                {
                    nmber_of_step = 1;
                    t_pos_bot[3] = 0;
                }

                t_pos = t_pos_bot[3];
            }

            // The squares map the same way as in movestep, with pot in place of this transform.
            for (int i = t_pos; i < t_pos + nmber_of_step; i++)
            {
                // Sound and trigger fire per step, for the token held in pot rather than this
                // object.
                Sound.bmove();
                if (pot.gameObject.name == "y1")
                {
                    Ay1.SetTrigger("y1_move");
                }

                if (pot.gameObject.name == "y2")
                {
                    Ay2.SetTrigger("y2_move");
                }

                if (pot.gameObject.name == "y3")
                {
                    Ay3.SetTrigger("y3_move");
                }

                if (pot.gameObject.name == "y4")
                {
                    Ay4.SetTrigger("y4_move");
                }

                if (i <= 12)
                {
                    while (pot.transform.position !=
                           path_controller1.common_path[i + 39].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                            path_controller1.common_path[i + 39].transform.position, 6.5f);
                        // The slide acts on pot.transform, so this component's own object does not
                        // move.
                        yield return new WaitForSeconds(0.005f);
                    }

                    yield return new WaitForSeconds(0.2f);
                    ct_pos = i + 39;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
                }
                else if (i >= 13 && i <= 50)
                {
                    while (pot.transform.position !=
                           path_controller1.common_path[i - 13].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                            path_controller1.common_path[i - 13].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }

                    yield return new WaitForSeconds(0.2f);
                    ct_pos = i - 13;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    if (i <= 55)
                    {
                        while (pot.transform.position !=
                               path_controller1.yellow_path[i - 51].transform.position)
                        {
                            pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                                path_controller1.yellow_path[i - 51].transform.position, 6.5f);
                            yield return new WaitForSeconds(0.005f);
                        }
                        pot.gameObject.GetComponent<Canvas>().sortingOrder =
                            path_controller1.yellow_path[i - 51].GetComponent<Canvas>().sortingOrder;
                    }
                    else
                    {
                        // A home arrival for the bot token: 50 added to special_dice, the token
                        // resized and placed on its yellow_home slot, hy and chance incremented.
                        Sound.bhome();
                        if (pot.name == "y1")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.yellow_home[0].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.yellow_home[0].GetComponent<Canvas>().sortingOrder;
                            hy++;
                            home.Play();
                        }

                        if (pot.name == "y2")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.yellow_home[1].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.yellow_home[1].GetComponent<Canvas>().sortingOrder;
                            hy++;
                            home.Play();
                        }

                        if (pot.name == "y3")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.yellow_home[2].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.yellow_home[2].GetComponent<Canvas>().sortingOrder;
                            hy++;
                            home.Play();
                        }

                        if (pot.name == "y4")
                        {
                            special_dice += 50;
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Vertical, 46.59f);
                            pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(
                                RectTransform.Axis.Horizontal, 25.71f);
                            pot.transform.position = path_controller1.yellow_home[3].transform.position;
                            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                                path_controller1.yellow_home[3].GetComponent<Canvas>().sortingOrder;
                            hy++;
                            home.Play();
                        }

                        chance++;
                    }

                    yield return new WaitForSeconds(0.2f);
                    ct_pos = i + 1;
                }
            }

            // The final layer goes onto pot. A home arrival at 57 keeps the yellow_home layer.
            if (ct_pos <= 51)
            {
                pot.gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else if (ct_pos <= 56)
            {
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[ct_pos - 52]
                    .GetComponent<Canvas>().sortingOrder;
            }


            if (pot.name == "y1")
            {
                p_pos = y1;
                // movebot never advances t_pos itself, so the new count is stored per token here.
                // For example, a saved 10 plus 5 steps stores 15 for the next bot move of y1.
                t_pos_bot[0] = t_pos + nmber_of_step;
                // As in movestep, pot_bit is called before y1 takes the new square, and p_pos
                // keeps the old one.
                pot_bit(ct_pos, 3);
                y1 = ct_pos;
            }

            if (pot.name == "y2")
            {
                p_pos = y2;
                t_pos_bot[1] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 3);
                y2 = ct_pos;
            }

            if (pot.name == "y3")
            {
                p_pos = y3;
                t_pos_bot[2] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 3);
                y3 = ct_pos;
            }

            if (pot.name == "y4")
            {
                p_pos = y4;
                t_pos_bot[3] = t_pos + nmber_of_step;
                pot_bit(ct_pos, 3);
                y4 = ct_pos;
            }

            if (safe == 1)
            {
                Sound.bsix();
                special_dice += 5;
                safe = 0;
            }

            // Scoring and layout match movestep.
            if (move_back.cut == 1)
            {
                // Only the vacated square is re-laid out, and 25 extra points are added for the
                // cut.
                if (p_pos <= 51)
                {
                    same_Postition_Size.position_update(p_pos);
                }
                py = py + special_dice + nmber_of_step+25;
                score.text = py.ToString();
                move_back.cut = 0;
            }
            else
            {
                // Both the new and the old squares are re-laid out, in the same ranges as in
                // movestep.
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
                    same_Postition_Size.own_position_update((ct_pos),3);
                }
                if (p_pos >= 52 && p_pos <= 56)
                {
                    same_Postition_Size.own_position_update((p_pos),3);
                }
                py = py + special_dice + nmber_of_step;
                score.text = py.ToString();
                move_back.cut = 0;
            }

            // Ends the bot move the same way as movestep, after scoring.
            clear_steps();
        }

}

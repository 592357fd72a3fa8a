/*
 * Moves the four red tokens square by square along the board and adds to the score after each
 * move. move_step animates the object this component sits on, while move_bot first picks one of
 * four objects into the static pot from the string in pot_control.pot_final and animates that one.
 * Both start a coroutine only when nmber_of_step is above zero. Each coroutine turns a running
 * step count into a square in path_controller1.common_path, then red_path, then red_home, and
 * moves with Vector3.MoveTowards. Afterwards it stores the new index in the matching field r1 to
 * r4, calls pot_bit and same_Postition_Size, adds to pr and the score text, and ends with
 * clear_steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class red_pot : parent_pot
{
    /// <summary>
    /// ct_pos is the board index reached by the last step: 0–51 on common_path, 52–56 on red_path,
    /// 57 after reaching home. t_pos is the running step count a move starts from. p_pos holds the
    /// index the token had before the move, so its old square can be passed on afterwards.
    /// </summary>
    int ct_pos = 0, t_pos = 0, p_pos;
    /// <summary>
    /// Each token has its own Animator, and each step fires a trigger named after the token, for
    /// example "r1_move" on Ar1.
    /// </summary>
    public Animator Ar1, Ar2, Ar3, Ar4;
    /// <summary>
    /// move_bot chooses among these four by matching pot_final against "r1" to "r4"; movebot then
    /// tells them apart by object name.
    /// </summary>
    public GameObject r10, r20, r30, r40;
    /// <summary>
    /// Static, so every red_pot instance shares it. movebot reads it again on each pass and after
    /// each yield, so assigning it during a move changes which object the rest of that move acts
    /// on.
    /// </summary>
    public static GameObject pot;
    public ParticleSystem home;
    public Text score;
    void Start()
    {
        // The effect stays stopped until a token reaches home, where home.Play() is called.
        home.Stop();
    }

    /// <summary>
    /// time.skip_count[0] is reset and time.pot_dact_call runs before the step check, so both
    /// happen even when there is nothing to move.
    /// </summary>
    public void move_step()
    {

        time.skip_count[0] = 0;
        time.pot_dact_call();
        // With zero or negative steps no coroutine starts, so nothing moves and the score stays
        // the same.
        if (nmber_of_step > 0)
        {

            dice1.clear_pot();
            StartCoroutine(movestep());
        }

    }

    /// <summary>
    /// Works like move_step, but the object moved is the one named by pot_control.pot_final. If
    /// that string matches none of "r1" to "r4", pot keeps whatever it held before.
    /// </summary>
    public void move_bot()
    {

        time.skip_count[0] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            if (pot_control.pot_final == "r1") pot = r10;
            if (pot_control.pot_final == "r2") pot = r20;
            if (pot_control.pot_final == "r3") pot = r30;
            if (pot_control.pot_final == "r4") pot = r40;
            StartCoroutine(movebot());
        }

    }

    /// <summary>
    /// One step counter per token, slots 0–3 for r1–r4. A single component may drive any of the
    /// four through pot, so one shared t_pos could not keep each token's progress.
    /// </summary>
    int[] t_pos_bot = new int[4];
    IEnumerator movestep()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);

        // A value of -1 in the token's field forces one step from 0. For example, with r1 == -1
        // the loop runs only i = 0, the token lands on common_path[13], ct_pos becomes 13 and r1
        // is set to 13, whatever nmber_of_step was before.
        if (gameObject.name == "r1" && r1 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "r2" && r2 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "r3" && r3 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "r4" && r4 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }



        // Each pass moves one square. Example: t_pos = 36 and nmber_of_step = 4 give i = 36, 37,
        // 38 onto common_path[49], [50], [51], then i = 39 onto common_path[0], leaving ct_pos =
        // 0.
        for (int i = t_pos; i < (t_pos + nmber_of_step); i++)
        {

            Sound.bmove();
            if (gameObject.name == "r1")
            {
                Ar1.SetTrigger("r1_move");
            }

            if (gameObject.name == "r2")
            {
                Ar2.SetTrigger("r2_move");
            }

            if (gameObject.name == "r3")
            {
                Ar3.SetTrigger("r3_move");
            }

            if (gameObject.name == "r4")
            {
                Ar4.SetTrigger("r4_move");
            }

            // Step counts 0–38 map to common_path 13–51, so the walk starts at index 13 rather
            // than 0.
            if (i <= 38)
            {
                // The loop ends when the token stands on the target square. The MoveTowards step of
                // 10.5 units runs every 0.005 s until the target square is reached.
                while (transform.position != path_controller1.common_path[(i + 13)].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[(i + 13)].transform.position, 10.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                // A 0.2 s pause after each square, so consecutive steps are seen as separate
                // moves.
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i + 13);
                // Taking the square's sortingOrder draws the token at the same layer as the square
                // it stands on.
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
        if (i >= 39 && i <= 50)
            {
                // Step counts 39–50 wrap around to common_path 0–11, and the move speed here is
                // 6.5 instead of 10.5.
                while (transform.position != path_controller1.common_path[(i - 39)].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[(i - 39)].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i - 39);
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                // Step counts 51–55 map to red_path 0–4. There is no 0.2 s pause inside this
                // branch; the 0.35 s wait below is used instead.
                if (i <= 55)
                {
                    while (transform.position != path_controller1.red_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path_controller1.red_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // A step count of 56 or more means home. special_dice gets 50, the token is
                    // resized, placed on red_home[0]–[3] by its name, takes that slot's
                    // sortingOrder, hr is incremented and the particle effect plays.
                    Sound.bhome();
                    if (gameObject.name == "r1")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[0].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (gameObject.name == "r2")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[1].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (gameObject.name == "r3")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[2].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (gameObject.name == "r4")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[3].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    // chance is raised each time a token reaches home, which gives another turn.
                    chance++;
                }
                yield return new WaitForSeconds(0.35f);
                // Here ct_pos is i + 1 rather than a path index, so red_path steps give 52–56 and
                // the home step gives 57.
                ct_pos = (i + 1);
            }

        }
        // Index 52–56 maps back to red_path[ct_pos - 52], which is the same square as red_path[i -
        // 51]. At 57 neither branch runs, so the sortingOrder set at home is kept.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }

        // The counter moves forward so the next call starts where this one stopped. In the example
        // above, 36 + 4 gives 40, which maps to common_path[1].
        t_pos = t_pos + nmber_of_step;

        // p_pos is read before the field is overwritten, and pot_bit runs with the new index while
        // r1 still holds the old one.
        if (gameObject.name == "r1")
        {
            p_pos = r1;
            pot_bit(ct_pos,1);
            r1 = ct_pos;
        }
        if (gameObject.name == "r2")
        {
            p_pos = r2;
            pot_bit(ct_pos, 1);
            r2 = ct_pos;
        }
        if (gameObject.name == "r3")
        {
            p_pos = r3;
            pot_bit(ct_pos, 1);
            r3 = ct_pos;
        }
        if (gameObject.name == "r4")
        {
            p_pos = r4;
            pot_bit(ct_pos, 1);
            r4 = ct_pos;
        }

        // safe is set by pot_bit on a safe square. It adds a bonus of 5 and is reset so it counts
        // only once.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // When move_back.cut is 1, only the old square is passed to position_update, and only if
        // it is on common_path. The sum gets an extra 25. Example: special_dice 5 and 4 steps add
        // 34 to pr.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pr = pr + special_dice + nmber_of_step + 25;
            score.text = pr.ToString();
            move_back.cut = 0;
        }
        else
        {
            // Otherwise both the new and the old square are refreshed. Common indexes go to
            // position_update, and red_path indexes 52–56 go to own_position_update with 1. A
            // token at home, index 57, is passed to neither.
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
                same_Postition_Size.own_position_update(ct_pos,1);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos,1);
            }
            // special_dice is added here and not reset in this method; clear_steps resets it.
            pr = pr + special_dice + nmber_of_step;
            score.text = pr.ToString();
            move_back.cut = 0;
        }
        // clear_steps comes last, after the score has used nmber_of_step and special_dice.
        clear_steps();

    }

    /// <summary>
    /// Same steps, mapping and scoring as movestep, but it acts on the static pot and takes each
    /// token's starting count from t_pos_bot instead of keeping it in t_pos.
    /// </summary>
    IEnumerator movebot()
    {

        if (pot.name == "r1")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (r1 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[0] = 0;
            }

            // t_pos is loaded from the token's slot. If pot matches no name, t_pos keeps its last
            // value.
            t_pos = t_pos_bot[0];
        }

        if (pot.name == "r2")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (r2 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[1] = 0;
            }

            t_pos = t_pos_bot[1];
        }

        if (pot.name == "r3")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (r3 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[2] = 0;
            }

            t_pos = t_pos_bot[2];
        }

        if (pot.name == "r4")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (r4 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[3] = 0;
            }

            t_pos = t_pos_bot[3];
        }


        // Runs from the token's saved count, one square per pass, exactly as in movestep.
        for (int i = t_pos; i < (t_pos + nmber_of_step); i++)
        {
            Sound.bmove();
            if (pot.gameObject.name == "r1")
            {
                Ar1.SetTrigger("r1_move");
            }

            if (pot.gameObject.name == "r2")
            {
                Ar2.SetTrigger("r2_move");
            }

            if (pot.gameObject.name == "r3")
            {
                Ar3.SetTrigger("r3_move");
            }

            if (pot.gameObject.name == "r4")
            {
                Ar4.SetTrigger("r4_move");
            }

            // Same index mapping as in movestep: the red start is common_path[13], so 13 is added
            // until the index would pass 51, then 39 is subtracted to wrap back to common_path[0].
            if (i <= 38)
            {

                while (pot.transform.position != path_controller1.common_path[(i + 13)].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[(i + 13)].transform.position, 10.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i + 13);
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }


            else
         if (i >= 39 && i <= 50)
            {
                // Wrap-around branch: step counts 39–50 land on common_path 0–11 at speed 6.5.
                while (pot.transform.position != path_controller1.common_path[(i - 39)].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[(i - 39)].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i - 39);
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                if (i <= 55)
                {
                    while (pot.transform.position != path_controller1.red_path[i - 51].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.red_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }

                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // The home step adds the same 50 to special_dice and uses the same red_home
                    // slots by name as movestep.
                    Sound.bhome();
                    if (pot.name == "r1")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[0].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[0].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (pot.name == "r2")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[1].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[1].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (pot.name == "r3")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[2].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[2].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (pot.name == "r4")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[3].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[3].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    chance++;
                }
                yield return new WaitForSeconds(0.35f);
                // As in movestep, ct_pos becomes i + 1 here, giving 52–56 on red_path and 57 at
                // home.
                ct_pos = (i + 1);
            }
        }

        // Red path indexes map back through ct_pos - 52. Index 57 matches neither branch and keeps
        // the home sortingOrder.
        if (ct_pos <= 51)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }

        else if (ct_pos <= 56)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }


        if (pot.name == "r1")
        {
            p_pos = r1;
            // The token's slot stores the count reached. t_pos is not advanced in movebot, so the
            // next movebot call for this token starts from this stored slot value.
            t_pos_bot[0] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r1 = ct_pos;
        }
        if (pot.name == "r2")
        {
            p_pos = r2;
            t_pos_bot[1] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r2 = ct_pos;
        }
        if (pot.name == "r3")
        {
            p_pos = r3;
            t_pos_bot[2] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r3 = ct_pos;
        }
        if (pot.name == "r4")
        {
            p_pos = r4;
            t_pos_bot[3] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r4 = ct_pos;
        }

        // The safe bonus works as in movestep: 5 is added once and safe is cleared.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // Scoring matches movestep: 25 more when cut is 1, and only the old square is refreshed in
        // that case.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pr = pr + special_dice + nmber_of_step + 25;
            score.text = pr.ToString();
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
                same_Postition_Size.own_position_update(ct_pos, 1);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 1);
            }
            pr = pr + special_dice + nmber_of_step;
            score.text = pr.ToString();
            move_back.cut = 0;
        }
        // Reset only after pr and the score text have used the step and bonus values.
        clear_steps();

    }

}

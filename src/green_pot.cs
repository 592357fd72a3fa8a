/*
 * Moves a green token along the board one square at a time, then books the move. move_step runs on
 * the clicked token's own object; move_bot runs on the token named by pot_control.pot_final, held
 * in the static pot. Both stop the turn timer, disable all token buttons and start a coroutine
 * that walks nmber_of_step squares from the token's step count. A step count maps to a square:
 * common_path from index 26, wrapping to 0, then five green_path squares, then green_home. The
 * coroutine then stores the new square in g1 to g4, adds bonuses to the shared score pg, re-lays
 * out the old and new squares and calls clear_steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class green_pot : parent_pot
{
    /// <summary>
    /// ct_pos is the square reached: 0 to 51 on common_path, 52 to 56 on green_path (index ct_pos -
    /// 52), 57 at home. t_pos counts steps walked from green's start square. p_pos keeps the square
    /// held before the move.
    /// </summary>
    int ct_pos = 0, t_pos = 0, p_pos;
    public Animator Ag1, Ag2, Ag3, Ag4;
    public GameObject g10, g20, g30, g40;
    /// <summary>
    /// Static, so all green_pot instances share it; move_bot sets it before movebot reads it.
    /// </summary>
    public static GameObject pot;
    public ParticleSystem home;
    public Text score;
    void Start()
    {
        // The home particle effect stays off until a token reaches home.
        home.Stop();
    }

    public void move_step()
    {

        // skip_count[1] belongs to seat 2, green, as in type[seat - 1]; a move resets it to 0.
        time.skip_count[1] = 0;
        // Stops the turn timer, as dice.roll does when no move is legal.
        time.pot_dact_call();
        // After dice.pass sets nmber_of_step to 0 a click does nothing. Otherwise clear_pot first
        // disables every token button, so no second token can start moving while this coroutine
        // runs.
        if (nmber_of_step > 0)
        {

            dice1.clear_pot();
            StartCoroutine(movestep());
        }

    }

    public void move_bot()
    {

        time.skip_count[1] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            // pot_final names the token chosen by pot_control.bot_move; pot keeps its old value if
            // the name is none of g1 to g4.
            if (pot_control.pot_final == "g1") pot = g10;
            if (pot_control.pot_final == "g2") pot = g20;
            if (pot_control.pot_final == "g3") pot = g30;
            if (pot_control.pot_final == "g4") pot = g40;
            StartCoroutine(movebot());
        }

    }

    // Progress of g1..g4 for computer moves; one instance moves all four tokens.
    int[] t_pos_bot = new int[4];
    IEnumerator movestep()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);

        // A token in the yard (-1) only steps out onto its start square.
        if (gameObject.name == "g1" && g1 == -1)
        {
            // Forcing the shared step count to 1 also makes t_pos and the score below count one
            // step, whatever was rolled. A roll of 6 only moves the token onto common_path[26].
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g2" && g2 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g3" && g3 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g4" && g4 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }



        // Step i from green's start: i 0..25 is common_path[i+26], i 26..50 wraps to
        // common_path[i-26], i 51..55 walks green_path[i-51], and i 56 lands in green_home.
        for (int i = t_pos; i < (t_pos + nmber_of_step); i++)
        {

            // One move sound and one animation trigger play for each square walked.
            Sound.bmove();
            if (gameObject.name == "g1")
            {
                Ag1.SetTrigger("g1_move");
            }

            if (gameObject.name == "g2")
            {
                Ag2.SetTrigger("g2_move");
            }

            if (gameObject.name == "g3")
            {
                Ag3.SetTrigger("g3_move");
            }

            if (gameObject.name == "g4")
            {
                Ag4.SetTrigger("g4_move");
            }

            // Example: t_pos 24 and a roll of 4 visit common_path[50], [51], [0] and [1], leaving
            // ct_pos 1 and t_pos 28.
            if (i <= 25)
            {
                // The loop ends because Vector3.MoveTowards returns the target exactly once it is
                // within 10.5, so the != test becomes false.
                while (transform.position != path_controller1.common_path[(i + 26)].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[(i + 26)].transform.position, 10.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i + 26);
                // The token takes the square's sorting order, so it draws in that square's layer.
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
        if (i >= 26 && i <= 50)
            {
                while (transform.position != path_controller1.common_path[(i - 26)].transform.position)
                {
                    // After the wrap, and on the lane, the token moves 6.5 per 0.005 s wait
                    // instead of 10.5.
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[(i - 26)].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i - 26);
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                if (i <= 55)
                {
                    // i 51 to 55 map to green_path[0] to [4] and ct_pos becomes i + 1, that is 52
                    // to 56. Lane squares are therefore read back as green_path[ct_pos - 52].
                    while (transform.position != path_controller1.green_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path_controller1.green_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // Step i = 56 reaches home. special_dice gains 50, which the score below adds.
                    // The token is resized and placed on its own green_home slot (g1 at 0 to g4 at
                    // 3), hg counts it and chance is raised by one.
                    Sound.bhome();
                    if (gameObject.name == "g1")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[0].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (gameObject.name == "g2")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[1].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (gameObject.name == "g3")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[2].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (gameObject.name == "g4")
                    {
                        special_dice = special_dice + 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[3].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    chance++;
                }
                yield return new WaitForSeconds(0.35f);
                // i + 1 gives 52 to 56 on the lane and 57 at home.
                ct_pos = (i + 1);
            }

        }
        // ct_pos 57 falls through both branches, so a token at home keeps the order taken from
        // green_home.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }

        // Each token is its own green_pot on a human move, so t_pos keeps its progress.
        t_pos = t_pos + nmber_of_step;

        if (gameObject.name == "g1")
        {
            // p_pos keeps the old square, -1 when the token has just left the yard, for the layout
            // updates below. pot_bit runs while g1 still holds that old square; 2 matches green's
            // seat number.
            p_pos = g1;
            pot_bit(ct_pos, 2);
            g1 = ct_pos;
        }
        if (gameObject.name == "g2")
        {
            p_pos = g2;
            pot_bit(ct_pos, 2);
            g2 = ct_pos;
        }
        if (gameObject.name == "g3")
        {
            p_pos = g3;
            pot_bit(ct_pos, 2);
            g3 = ct_pos;
        }
        if (gameObject.name == "g4")
        {
            p_pos = g4;
            pot_bit(ct_pos, 2);
            g4 = ct_pos;
        }

        // safe is read and reset here, so its bonus of 5 on special_dice applies once per setting.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // When cut is set, the move scores 25 more and only the square left behind is re-laid out.
        // The flag is cleared in both branches, so it cannot carry into the next move.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            // A capture scores 25 on top of the bonus and the steps.
            pg = pg + special_dice + nmber_of_step + 25;
            score.text = pg.ToString();
            move_back.cut = 0;
        }
        else
        {
            // Without a capture both squares are re-laid out. Common squares go by index through
            // position_update; lane squares 52 to 56 go through own_position_update with seat 2;
            // home (57) matches neither test.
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
                same_Postition_Size.own_position_update(ct_pos, 2);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 2);
            }
            // Example: special_dice 0 and a roll of 3 add 3 to pg; the same move with a capture
            // adds 28, and entering home adds 50 more through special_dice.
            pg = pg + special_dice + nmber_of_step;
            score.text = pg.ToString();
            move_back.cut = 0;
        }
        // clear_steps runs last, once nmber_of_step has been used for t_pos and the score.
        clear_steps();

    }

    IEnumerator movebot()
    {

        // Each branch loads the named token's own progress from t_pos_bot into the shared t_pos. A
        // token still in the yard (-1) has its progress reset to 0 and moves one step.
        if (pot.name == "g1")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g1 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[0] = 0;
            }

            // The chosen token's own progress.
            t_pos = t_pos_bot[0];
        }

        if (pot.name == "g2")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g2 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[1] = 0;
            }

            t_pos = t_pos_bot[1];
        }

        if (pot.name == "g3")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g3 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[2] = 0;
            }

            t_pos = t_pos_bot[2];
        }

        if (pot.name == "g4")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g4 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[3] = 0;
            }

            t_pos = t_pos_bot[3];
        }


        // The walk uses the same mapping as movestep, but every move and sorting change acts on
        // pot rather than this object, since one instance moves all four tokens.
        for (int i = t_pos; i < (t_pos + nmber_of_step); i++)
        {
            Sound.bmove();
            if (pot.gameObject.name == "g1")
            {
                Ag1.SetTrigger("g1_move");
            }

            if (pot.gameObject.name == "g2")
            {
                Ag2.SetTrigger("g2_move");
            }

            if (pot.gameObject.name == "g3")
            {
                Ag3.SetTrigger("g3_move");
            }

            if (pot.gameObject.name == "g4")
            {
                Ag4.SetTrigger("g4_move");
            }

            if (i <= 25)
            {

                // Example: g3 in the yard with a roll of 5 walks only i = 0 and reaches
                // common_path[26]; t_pos_bot[2] becomes 1 and g3 becomes 26.
                while (pot.transform.position != path_controller1.common_path[(i + 26)].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[(i + 26)].transform.position, 10.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i + 26);
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }


            else
         if (i >= 26 && i <= 50)
            {
                while (pot.transform.position != path_controller1.common_path[(i - 26)].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[(i - 26)].transform.position, 6.5f);
                    yield return new WaitForSeconds(0.005f);
                }
                yield return new WaitForSeconds(0.2f);
                ct_pos = (i - 26);
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            else
            {
                if (i <= 55)
                {
                    while (pot.transform.position != path_controller1.green_path[i - 51].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.green_path[i - 51].transform.position, 6.5f);
                        yield return new WaitForSeconds(0.005f);
                    }

                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // Home step as in movestep: a bonus of 50, hg and chance raised, and the token
                    // placed on green_home by its number.
                    Sound.bhome();
                    if (pot.name == "g1")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[0].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[0].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (pot.name == "g2")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[1].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[1].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (pot.name == "g3")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[2].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[2].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (pot.name == "g4")
                    {
                        special_dice = special_dice + 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[3].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[3].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    chance++;
                }
                yield return new WaitForSeconds(0.35f);
                ct_pos = (i + 1);
            }
        }

        // At home, ct_pos 57 again skips both branches.
        if (ct_pos <= 51)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }

        else if (ct_pos <= 56)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }


        if (pot.name == "g1")
        {
            p_pos = g1;
            // Progress is written back before pot_bit, so g1's next computer move resumes from
            // t_pos + nmber_of_step.
            t_pos_bot[0] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g1 = ct_pos;
        }
        if (pot.name == "g2")
        {
            p_pos = g2;
            t_pos_bot[1] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g2 = ct_pos;
        }
        if (pot.name == "g3")
        {
            p_pos = g3;
            t_pos_bot[2] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g3 = ct_pos;
        }
        if (pot.name == "g4")
        {
            p_pos = g4;
            t_pos_bot[3] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g4 = ct_pos;
        }

        // Same once-per-setting bonus of 5 as in movestep.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // Capture scoring and layout follow movestep: 25 extra, and only the old square is re-laid
        // out.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pg = pg + special_dice + nmber_of_step + 25;
            score.text = pg.ToString();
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
                same_Postition_Size.own_position_update(ct_pos, 2);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 2);
            }
            pg = pg + special_dice + nmber_of_step;
            score.text = pg.ToString();
            move_back.cut = 0;
        }
        // clear_steps runs last here too.
        clear_steps();

    }

}

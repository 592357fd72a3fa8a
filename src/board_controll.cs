/*
 * Sets up the board's pieces and per-seat objects when the scene loads, using only the static
 * match settings in player_status. Awake first hides every object. It then re-enables the sets for
 * seats in play: all four in a four-player match, and two opposite seats chosen by
 * position_of_player[0] when two players meet with pvt_st at 0. Any seat flagged in
 * private_of_player is also shown for two- or three-player matches. Each ad object also gets a
 * random sprite from the fifteen-sprite pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class board_controll : MonoBehaviour
{
    /// <summary>
    /// Four piece objects of one colour, which Awake turns on and off together. Blue goes with seat
    /// 4, as the private_of_player block shows.
    /// </summary>
    public GameObject b01;
    public GameObject b02;
    public GameObject b03;
    public GameObject b04;

    /// <summary>
    /// Red pieces, paired with seat 1 in both the two-player and the private_of_player branches.
    /// </summary>
    public GameObject r01;
    public GameObject r02;
    public GameObject r03;
    public GameObject r04;

    /// <summary>
    /// Yellow pieces, paired with seat 3.
    /// </summary>
    public GameObject y01;
    public GameObject y02;
    public GameObject y03;
    public GameObject y04;

    /// <summary>
    /// Green pieces, paired with seat 2.
    /// </summary>
    public GameObject g01;
    public GameObject g02;
    public GameObject g03;
    public GameObject g04;

    /// <summary>
    /// One object per seat. The four-player and two-player branches turn these on, but the
    /// private_of_player block never does.
    /// </summary>
    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;

    /// <summary>
    /// Seat objects whose Image component gets a random sprite in Awake, so each of them must carry
    /// an Image for that assignment to work.
    /// </summary>
    public GameObject ad1;
    public GameObject ad2;
    public GameObject ad3;
    public GameObject ad4;

    /// <summary>
    /// Per-seat objects shown together with the matching ad object for each seat in play.
    /// </summary>
    public GameObject pt1;
    public GameObject pt2;
    public GameObject pt3;
    public GameObject pt4;

    /// <summary>
    /// Pool of fifteen sprites. A random draw from 1 to 15 picks the matching aN for each ad
    /// object.
    /// </summary>
    public Sprite a1;
    public Sprite a2;
    public Sprite a3;
    public Sprite a4;
    public Sprite a5;
    public Sprite a6;
    public Sprite a7;
    public Sprite a8;
    public Sprite a9;
    public Sprite a10;
    public Sprite a11;
    public Sprite a12;
    public Sprite a13;
    public Sprite a14;
    public Sprite a15;


    /// <summary>
    /// Reads player_status.num_of_player, pvt_st, position_of_player and private_of_player. The
    /// arrays are allocated in player_status.Start, which must already have run, with four entries
    /// each, for the indexing below to work.
    /// </summary>
    void Awake()
    {
        // Hide everything first, so each branch below only has to turn on what belongs to seats in
        // play. A player count that no branch matches, such as 1, leaves the board empty.
        b01.SetActive(false);
        b02.SetActive(false);
        b03.SetActive(false);
        b04.SetActive(false);

        r01.SetActive(false);
        r02.SetActive(false);
        r03.SetActive(false);
        r04.SetActive(false);
        
        y01.SetActive(false);
        y02.SetActive(false);
        y03.SetActive(false);
        y04.SetActive(false);
        
        g01.SetActive(false);
        g02.SetActive(false);
        g03.SetActive(false);
        g04.SetActive(false);



        p1.SetActive(false);
        p2.SetActive(false);
        p3.SetActive(false);
        p4.SetActive(false);
        
        ad1.SetActive(false);
        ad2.SetActive(false);
        ad3.SetActive(false);
        ad4.SetActive(false);

        pt1.SetActive(false);
        pt2.SetActive(false);
        pt3.SetActive(false);
        pt4.SetActive(false);



        // Four players: every colour group and every seat object is shown.
        if (player_status.num_of_player==4)
        {
            b01.SetActive(true);
            b02.SetActive(true);
            b03.SetActive(true);
            b04.SetActive(true);

            r01.SetActive(true);
            r02.SetActive(true);
            r03.SetActive(true);
            r04.SetActive(true);

            y01.SetActive(true);
            y02.SetActive(true);
            y03.SetActive(true);
            y04.SetActive(true);

            g01.SetActive(true);
            g02.SetActive(true);
            g03.SetActive(true);
            g04.SetActive(true);

            p1.SetActive(true);
            p2.SetActive(true);
            p3.SetActive(true);
            p4.SetActive(true);

            ad1.SetActive(true);
            ad2.SetActive(true);
            ad3.SetActive(true);
            ad4.SetActive(true);


            pt1.SetActive(true);
            pt2.SetActive(true);
            pt3.SetActive(true);
            pt4.SetActive(true);

            // Maps the counter t onto ad1..ad4 and then draws a sprite for that seat.
            for (int t = 1; t <= 4; t++)
            {
                GameObject avatar=null;
                if (t == 1)
                {
                    avatar = ad1;
                }
                if (t == 2)
                {
                    avatar = ad2;
                }
                if (t == 3)
                {
                    avatar = ad3;
                }
                if (t == 4)
                {
                    avatar = ad4;
                }

                // The int overload of Random.Range excludes its upper bound, so sprite_no is 1 to
                // 15 and exactly one check below matches; for example, 7 sets a7. Each seat draws
                // on its own, so two seats can get the same sprite.
                int sprite_no = UnityEngine.Random.Range(1, 16);
                
                if (sprite_no == 1)
                {
                    avatar.GetComponent<Image>().sprite = a1;
                }
                if (sprite_no == 2)
                {
                    avatar.GetComponent<Image>().sprite = a2;
                }
                if (sprite_no == 3)
                {
                    avatar.GetComponent<Image>().sprite = a3;
                }
                if (sprite_no == 4)
                {
                    avatar.GetComponent<Image>().sprite = a4;
                }
                if (sprite_no == 5)
                {
                    avatar.GetComponent<Image>().sprite = a5;
                }
                if (sprite_no == 6)
                {
                    avatar.GetComponent<Image>().sprite = a6;
                }
                if (sprite_no == 7)
                {
                    avatar.GetComponent<Image>().sprite = a7;
                }
                if (sprite_no == 8)
                {
                    avatar.GetComponent<Image>().sprite = a8;
                }
                if (sprite_no == 9)
                {
                    avatar.GetComponent<Image>().sprite = a9;
                }
                if (sprite_no == 10)
                {
                    avatar.GetComponent<Image>().sprite = a10;
                }
                if (sprite_no == 11)
                {
                    avatar.GetComponent<Image>().sprite = a11;
                }
                if (sprite_no == 12)
                {
                    avatar.GetComponent<Image>().sprite = a12;
                }
                if (sprite_no == 13)
                {
                    avatar.GetComponent<Image>().sprite = a13;
                }
                if (sprite_no == 14)
                {
                    avatar.GetComponent<Image>().sprite = a14;
                }
                if (sprite_no == 15)
                {
                    avatar.GetComponent<Image>().sprite = a15;
                }
            }
        }
        // Runs for every player count, even when the ad objects are hidden. In a four-player match
        // it redraws all four seats and replaces the sprites set by the loop above, so this draw
        // is the one that stays.
        for (int t = 1; t <= 4; t++)
        {
            GameObject avatar = null;
            if (t == 1)
            {
                avatar = ad1;
            }
            if (t == 2)
            {
                avatar = ad2;
            }
            if (t == 3)
            {
                avatar = ad3;
            }
            if (t == 4)
            {
                avatar = ad4;
            }

            int sprite_no = UnityEngine.Random.Range(1, 16);

            if (sprite_no == 1)
            {
                avatar.GetComponent<Image>().sprite = a1;
            }
            if (sprite_no == 2)
            {
                avatar.GetComponent<Image>().sprite = a2;
            }
            if (sprite_no == 3)
            {
                avatar.GetComponent<Image>().sprite = a3;
            }
            if (sprite_no == 4)
            {
                avatar.GetComponent<Image>().sprite = a4;
            }
            if (sprite_no == 5)
            {
                avatar.GetComponent<Image>().sprite = a5;
            }
            if (sprite_no == 6)
            {
                avatar.GetComponent<Image>().sprite = a6;
            }
            if (sprite_no == 7)
            {
                avatar.GetComponent<Image>().sprite = a7;
            }
            if (sprite_no == 8)
            {
                avatar.GetComponent<Image>().sprite = a8;
            }
            if (sprite_no == 9)
            {
                avatar.GetComponent<Image>().sprite = a9;
            }
            if (sprite_no == 10)
            {
                avatar.GetComponent<Image>().sprite = a10;
            }
            if (sprite_no == 11)
            {
                avatar.GetComponent<Image>().sprite = a11;
            }
            if (sprite_no == 12)
            {
                avatar.GetComponent<Image>().sprite = a12;
            }
            if (sprite_no == 13)
            {
                avatar.GetComponent<Image>().sprite = a13;
            }
            if (sprite_no == 14)
            {
                avatar.GetComponent<Image>().sprite = a14;
            }
            if (sprite_no == 15)
            {
                avatar.GetComponent<Image>().sprite = a15;
            }
        }
        // With two players and pvt_st at 0, a first position of 1 or 3 shows red and yellow with
        // seats 1 and 3. A first position of 2 or 4 shows blue and green with seats 2 and 4. Any
        // other value leaves this branch with nothing shown.
        if (player_status.num_of_player == 2 && player_status.pvt_st == 0)
        {
            if (player_status.position_of_player[0] == 1 || player_status.position_of_player[0]==3)
            {
                b01.SetActive(false);
                b02.SetActive(false);
                b03.SetActive(false);
                b04.SetActive(false);

                r01.SetActive(true);
                r02.SetActive(true);
                r03.SetActive(true);
                r04.SetActive(true);

                y01.SetActive(true);
                y02.SetActive(true);
                y03.SetActive(true);
                y04.SetActive(true);

                g01.SetActive(false);
                g02.SetActive(false);
                g03.SetActive(false);
                g04.SetActive(false);

                p1.SetActive(true);
                p2.SetActive(false);
                p3.SetActive(true);
                p4.SetActive(false);

                ad1.SetActive(true);
                ad2.SetActive(false);
                ad3.SetActive(true);
                ad4.SetActive(false);

                pt1.SetActive(true);
                pt2.SetActive(false);
                pt3.SetActive(true);
                pt4.SetActive(false);
            }
            if (player_status.position_of_player[0] == 2 || player_status.position_of_player[0] == 4)
            {
                b01.SetActive(true);
                b02.SetActive(true);
                b03.SetActive(true);
                b04.SetActive(true);

                r01.SetActive(false);
                r02.SetActive(false);
                r03.SetActive(false);
                r04.SetActive(false);

                y01.SetActive(false);
                y02.SetActive(false);
                y03.SetActive(false);
                y04.SetActive(false);

                g01.SetActive(true);
                g02.SetActive(true);
                g03.SetActive(true);
                g04.SetActive(true);

                p1.SetActive(false);
                p2.SetActive(true);
                p3.SetActive(false);
                p4.SetActive(true);

                ad1.SetActive(false);
                ad2.SetActive(true);
                ad3.SetActive(false);
                ad4.SetActive(true);

                pt1.SetActive(false);
                pt2.SetActive(true);
                pt3.SetActive(false);
                pt4.SetActive(true);
            }
        }

        // For two or three players, each seat whose private_of_player entry is 1 is shown, along
        // with its colour, ad and pt objects. This block only turns objects on, so it adds to what
        // the two-player branch enabled. Index 0 maps to red and seat 1, 1 to green and seat 2, 2
        // to yellow and seat 3, and 3 to blue and seat 4. For example, flags {1,1,0,1} show red,
        // green and blue with seats 1, 2 and 4, while yellow and seat 3 stay hidden.
        if (player_status.num_of_player == 3||player_status.num_of_player == 2)
        {
            if (player_status.private_of_player[0] == 1)
            {
                r01.SetActive(true);
                r02.SetActive(true);
                r03.SetActive(true);
                r04.SetActive(true);

                ad1.SetActive(true);

                pt1.SetActive(true);
            }
            if (player_status.private_of_player[1] == 1)
            {
                g01.SetActive(true);
                g02.SetActive(true);
                g03.SetActive(true);
                g04.SetActive(true);

                ad2.SetActive(true);

                pt2.SetActive(true);
            }
            if (player_status.private_of_player[2] == 1)
            {
                y01.SetActive(true);
                y02.SetActive(true);
                y03.SetActive(true);
                y04.SetActive(true);

                ad3.SetActive(true);

                pt3.SetActive(true);
            }
            if (player_status.private_of_player[3] == 1)
            {
                b01.SetActive(true);
                b02.SetActive(true);
                b03.SetActive(true);
                b04.SetActive(true);

                ad4.SetActive(true);

                pt4.SetActive(true);
            }
        }
    }
}

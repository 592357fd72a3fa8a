/*
 * Keeps tokens that share a square visible by recomputing that square's layout from parent_pot's
 * positions. Common squares count tokens of every colour; home-column squares count only the given
 * seat's tokens, since every colour numbers its column from 52.
 */
using UnityEngine;

public class same_postition_size : MonoBehaviour
{
    path_controller path_Controller;

    void Awake()
    {
        path_Controller = FindObjectOfType<path_controller>();
    }

    public void position_update(int square)
    {
        // A token leaving its yard calls this with its old square, -1.
        if (square >= 0)
        {
            lay(path_Controller.common_path[square], square, 0);
        }
    }

    /// <summary>
    /// Any seat other than 2, 3 or 4 falls back to red; square must be 52 or more, as 52 maps to
    /// path[0].
    /// </summary>
    public void own_position_update(int square, int seat)
    {
        GameObject[] path = path_Controller.red_path;
        if (seat == 2)
        {
            path = path_Controller.green_path;
        }
        if (seat == 3)
        {
            path = path_Controller.yellow_path;
        }
        if (seat == 4)
        {
            path = path_Controller.blue_path;
        }
        lay(path[square - 52], square, seat);
    }

    // One token sits full size on the square; several are shrunk and set side by side.
    void lay(GameObject place, int square, int seat)
    {
        int[] pos = parent_pot.all_pos();
        int count = 0;
        for (int k = 0; k < parent_pot.pot_name.Length; k++)
        {
            // seat 0 stands for the common track and matches every colour.
            if (pos[k] == square && (seat == 0 || k / 4 + 1 == seat))
            {
                count++;
            }
        }
        int j = 0;
        for (int k = 0; k < parent_pot.pot_name.Length; k++)
        {
            if (pos[k] == square && (seat == 0 || k / 4 + 1 == seat))
            {
                GameObject pot = GameObject.Find(parent_pot.pot_name[k]);
                if (count == 1)
                {
                    pot.transform.localScale = new Vector3(1f, 1f, 1f);
                    pot.transform.position = place.transform.position;
                }
                else
                {
                    pot.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    // Tokens are spread 10 units apart around the square's centre: with count 3, j
                    // = 0, 1, 2 gives offsets -10, 0 and 10; with count 2, -5 and 5.
                    pot.transform.position = place.transform.position + new Vector3((j - (count - 1) / 2f) * 10f, 0f, 0f);
                }
                j++;
            }
        }
    }
}

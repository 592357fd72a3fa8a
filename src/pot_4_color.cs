/*
 * Colors this object's Image once at start from player_status.board_status: 1 red, 2 green, 3
 * yellow, 4 blue. This is pot 1's order shifted by three, completing a rotation where each board
 * setting gives all four pots different colors.
 */
using UnityEngine;
using UnityEngine.UI;
public class pot_4_color : MonoBehaviour
{
    Color blue;
    Color green;
    Color red;
    Color yellow;

    // Start is called before the first frame update
    void Start()
    {

        blue = new Color(0.18431373f, 0.60784316f, 0.8117647f, 1f);
        red = new Color(0.9882353f, 0.2784314f, 0.2784314f, 1f);
        yellow = new Color(1f, 0.87058824f, 0.2627451f, 1f);
        // At most one branch runs; a board status outside 1 to 4 leaves the Image color unchanged.
        if (player_status.board_status == 1)
        {
            this.gameObject.GetComponent<Image>().color = red;
        }
        if (player_status.board_status == 2)
        {
            this.gameObject.GetComponent<Image>().color = Color.green;
        }
        if (player_status.board_status == 3)
        {
            this.gameObject.GetComponent<Image>().color = yellow;
        }
        if (player_status.board_status == 4)
        {
            this.gameObject.GetComponent<Image>().color = blue;
        }
        
    }
}

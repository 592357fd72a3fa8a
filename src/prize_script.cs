/*
 * Fills a results screen. Start reads the two coin balances and the player name from PlayerPrefs
 * and shows them in the Text fields, disconnects from Photon, and puts the saved avatar sprite on
 * ad_st. player then switches to the user scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Photon.Pun;


public class prize_script : MonoBehaviour
{
    public Text coin;
    public Text bonus_coin;
    public Text name_p;
    /// <summary>
    /// Avatar sprites in order: a saved avatar index n is shown as sprite number n + 1.
    /// </summary>
    public Sprite a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13,a14,a15;
    public GameObject ad_st;
    private DateTime timenow;

    void Start()
    {
        int special, bonus;
        // Both coin balances are stored as strings and must parse as integers. Otherwise int.Parse
        // throws, and the rest of Start, including the name, disconnect and avatar steps, does not
        // run.
        special = int.Parse(PlayerPrefs.GetString("player_special_coin"));
        bonus = int.Parse(PlayerPrefs.GetString("player_bonus_coin"));
        coin.text = special.ToString();
        bonus_coin.text = bonus.ToString();
        name_p.text = PlayerPrefs.GetString("player_name");
        // Leaves the Photon session as soon as this screen opens.
        PhotonNetwork.Disconnect();
        int avatar_no = PlayerPrefs.GetInt("avatar", 0);
        // The saved index is zero-based and defaults to 0, so adding 1 lines it up with the sprite
        // numbering: 0 shows a1 and 14 shows a15. Any saved value outside 0 to 14 matches no
        // branch below, and ad_st keeps whatever sprite it already had.
        avatar_no = avatar_no + 1;
        if (avatar_no == 1)
        {
            ad_st.GetComponent<Image>().sprite = a1;
        }

        if (avatar_no == 2)
        {
            ad_st.GetComponent<Image>().sprite = a2;
        }

        if (avatar_no == 3)
        {
            ad_st.GetComponent<Image>().sprite = a3;
        }

        if (avatar_no == 4)
        {
            ad_st.GetComponent<Image>().sprite = a4;
        }

        if (avatar_no == 5)
        {
            ad_st.GetComponent<Image>().sprite = a5;
        }

        if (avatar_no == 6)
        {
            ad_st.GetComponent<Image>().sprite = a6;
        }

        if (avatar_no == 7)
        {
            ad_st.GetComponent<Image>().sprite = a7;
        }

        if (avatar_no == 8)
        {
            ad_st.GetComponent<Image>().sprite = a8;
        }

        if (avatar_no == 9)
        {
            ad_st.GetComponent<Image>().sprite = a9;
        }

        if (avatar_no == 10)
        {
            ad_st.GetComponent<Image>().sprite = a10;
        }
        
        if (avatar_no == 11)
        {
            ad_st.GetComponent<Image>().sprite = a11;
        }
        
        if (avatar_no == 12)
        {
            ad_st.GetComponent<Image>().sprite = a12;
        }
        
        if (avatar_no == 13)
        {
            ad_st.GetComponent<Image>().sprite = a13;
        }
        
        if (avatar_no == 14)
        {
            ad_st.GetComponent<Image>().sprite = a14;
        }
        
        if (avatar_no == 15)
        {
            ad_st.GetComponent<Image>().sprite = a15;
        }
    }

    /// <summary>
    /// Loads the scene named user in place of the current one.
    /// </summary>
    public void player()
    {
        SceneManager.LoadScene("user");
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Photon.Pun;


/// <summary>
/// Shows saved coins, name and avatar, and disconnects from Photon when the screen opens.
/// </summary>
public class prize_script : MonoBehaviour
{
    public Text coin;
    public Text bonus_coin;
    public Text name_p;
    public Sprite a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13,a14,a15;
    public GameObject ad_st;
    private DateTime timenow;

    void Start()
    {
        int a, b;
        // int.Parse throws if either saved string is missing or not numeric, which stops the rest
        // of Start.
        a = int.Parse(PlayerPrefs.GetString("player_special_coin"));
        b = int.Parse(PlayerPrefs.GetString("player_bonus_coin"));
        coin.text = a.ToString();
        bonus_coin.text = b.ToString();
        name_p.text = PlayerPrefs.GetString("player_name");
        // Photon is disconnected on entering this screen, so any room session ends here.
        PhotonNetwork.Disconnect();
        // The saved avatar is 0-based and defaults to 0; after +1 it picks a1..a15, and a value
        // outside 1..15 leaves the sprite unchanged.
        int k = PlayerPrefs.GetInt("avatar", 0);
        k = k + 1;
        if (k == 1)
        {
            ad_st.GetComponent<Image>().sprite = a1;
        }

        if (k == 2)
        {
            ad_st.GetComponent<Image>().sprite = a2;
        }

        if (k == 3)
        {
            ad_st.GetComponent<Image>().sprite = a3;
        }

        if (k == 4)
        {
            ad_st.GetComponent<Image>().sprite = a4;
        }

        if (k == 5)
        {
            ad_st.GetComponent<Image>().sprite = a5;
        }

        if (k == 6)
        {
            ad_st.GetComponent<Image>().sprite = a6;
        }

        if (k == 7)
        {
            ad_st.GetComponent<Image>().sprite = a7;
        }

        if (k == 8)
        {
            ad_st.GetComponent<Image>().sprite = a8;
        }

        if (k == 9)
        {
            ad_st.GetComponent<Image>().sprite = a9;
        }

        if (k == 10)
        {
            ad_st.GetComponent<Image>().sprite = a10;
        }
        
        if (k == 11)
        {
            ad_st.GetComponent<Image>().sprite = a11;
        }
        
        if (k == 12)
        {
            ad_st.GetComponent<Image>().sprite = a12;
        }
        
        if (k == 13)
        {
            ad_st.GetComponent<Image>().sprite = a13;
        }
        
        if (k == 14)
        {
            ad_st.GetComponent<Image>().sprite = a14;
        }
        
        if (k == 15)
        {
            ad_st.GetComponent<Image>().sprite = a15;
        }
    }

    public void player()
    {
        SceneManager.LoadScene("user");
    }
}

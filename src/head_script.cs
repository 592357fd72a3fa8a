/*
 * Header bar that, on start, shows the player's balances, name and avatar from the static
 * player_data. Its buttons either load other scenes or open a message popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class head_script : MonoBehaviour
{
    public Text win_coin, coin, name, pop_msg;
    public Sprite[] avatar;
    public Image avatar_img;
    public GameObject pop;
    void Start()
    {
        win_coin.text = player_data.player_special_coin.ToString();
        // The coin label shows bonus plus coupon coins. Special coins are shown separately in
        // win_coin.
        coin.text = (player_data.player_bonus_coin + player_data.player_coupon_coin).ToString();
        name.text = player_data.player_name;
        int avatar_no = PlayerPrefs.GetInt("avatar", 0);
        // The saved index must fall inside the avatar array or this line throws. Login stores a
        // value from 0 to 12.
        avatar_img.sprite = avatar[avatar_no];


    }

    public void btn_win_coin()
    {
        SceneManager.LoadScene("coin_out_choose");
    }

    public void btn_coin()
    {
        // Only an ads value of exactly 1 opens the web scene. Any other value shows the popup
        // instead.
        if (player_data.ads == 1)
        {
            SceneManager.LoadScene("web");

        }
        else
        {
            pop_msg.text = "No Ads Available";
            pop.SetActive(true);
        }

       
    }

    public void btn_profile()
    {
        SceneManager.LoadScene("user");
    }


    // cross pop 
    public void btn_cross()
    {
        pop.SetActive(false);
    }




}

/*
 * Registers a new account. registeradd checks that every field except the referral code is filled
 * and that the two passwords match, then uploading posts the details. The server's reply code
 * chooses between an error message and success. On success the profile, zero coin balances, five
 * distinct random values win1 to win5, a match count of 10 and default settings are saved in both
 * player_data and PlayerPrefs before the prize_open scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class register : MonoBehaviour
{
    public InputField nametxt,mobile,password,confirm_password,email,refer_code;
    public GameObject loading,pop;
    public Text pop_text;
    string url=btn_script.base_url+"application/user_insert.php";
    /// <summary>
    /// user_id and reffer_id are set in registeradd and read by uploading, so uploading depends on
    /// registeradd running first.
    /// </summary>
    string user_id,reffer_id,ret;
    
    void Start()
    {
        
        pop.SetActive(false);
        loading.SetActive(false);
    }   
    public void back()
    {
        SceneManager.LoadScene("first_page");
    }  
    
    public void login()
    {
        SceneManager.LoadScene("login");
    }  
    
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    
    public void registeradd()
    {
        // refer_code is not among the required fields, so an empty code is sent as it is.
        if(nametxt.text=="" || mobile.text=="" || password.text=="" || confirm_password.text=="" || email.text=="")
        {
             pop.SetActive(true);
            pop_text.text="All Fields are Required";
        }
        else
        {
            // The account id is the mobile text with a fixed prefix, so mobile 9876 gives
            // USER9876.
            user_id="USER"+mobile.text;
            reffer_id="Restart Game";
            // The comparison is exact, so passwords that differ only in case or spacing are
            // rejected.
            if(password.text==confirm_password.text)
            { 
                StartCoroutine(uploading()); 
            }
            else
            {
                pop.SetActive(true);
                pop_text.text="Password not Match";
            }
        }
    }
    
    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", user_id);
        form.AddField("username", nametxt.text);
        form.AddField("phone", mobile.text);
        form.AddField("password", password.text);
        form.AddField("email", email.text);
        form.AddField("referral_id", reffer_id);
        form.AddField("referral_code", refer_code.text);
        // A new account is created with zero bonus and special coins, matching the zeros saved
        // locally on success.
        form.AddField("bonus_coin", 0);
        form.AddField("special_coin", 0);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text="Check Your Internet Connection";
        }
        else
        {
            ret=www.downloadHandler.text;
            // The reply is split on ':' and only field 1 is checked: "0" mobile taken, "1"
            // failure, "3" email taken, "4" bad referral code, "2" success. Any other value shows
            // the generic failure.
            string[] new_=ret.Split(':');
            if(new_[1]=="0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Mobile Number Already Exist";
            }
            else if(new_[1]=="1")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Failed: Try again later";
            }
            else if(new_[1]=="3")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Email ID Already exist";
            }
            else if(new_[1]=="4")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Invalid Refferal Code";
            }
            else if(new_[1]=="2")
            {
                // This branch leaves the loading overlay up, because the scene changes at its end.
                player_data.player_name=nametxt.text;
                player_data.player_id=user_id;
                player_data.mobile=mobile.text;
                player_data.reffer_id=reffer_id;
                
                player_data.player_special_coin=0;
                player_data.player_bonus_coin=0;
                player_data.player_coupon_coin=0;
                
                player_data.email=email.text;
                player_data.password=password.text;
                
                
                
                // Random.Range with int arguments excludes the upper bound, so each draw is 1 to
                // 10. Each later draw repeats until it differs from all earlier ones: if one=4 and
                // two first comes out as 4, two is redrawn until it is not 4.
                int one=Random.Range(1,11);
                player_data.win1=one;
                int two=Random.Range(1,11);
                while(one==two)
                {
                   two=Random.Range(1,11); 
                }
                player_data.win2=two;
                int three=Random.Range(1,11);
                while(one==three || three==two)
                {
                    three=Random.Range(1,11); 
                }
                player_data.win3=three;
               
                int four=Random.Range(1,11);
                while(one==four || four==two || four==three)
                {
                     four=Random.Range(1,11);
                }
                player_data.win4=four;
              
                int five=Random.Range(1,11);
                while(one==five || five==two || five==three || five==four)
                {
                    five=Random.Range(1,11);  
                }
                player_data.win5=five;
               
                
                
        
                player_data.match=10;
               
                
                PlayerPrefs.SetString("player_name",nametxt.text);
                PlayerPrefs.SetString("player_id",user_id);
                PlayerPrefs.SetString("mobile",mobile.text);
                PlayerPrefs.SetString("reffer_id",reffer_id);
                PlayerPrefs.SetString("password",password.text);
                
                PlayerPrefs.SetString("player_special_coin","0");
                PlayerPrefs.SetString("player_bonus_coin","0");
                PlayerPrefs.SetString("player_coupon_coin","0");
                
                PlayerPrefs.SetString("win1",one.ToString());
                PlayerPrefs.SetString("win2",two.ToString());
                PlayerPrefs.SetString("win3",three.ToString());
                PlayerPrefs.SetString("win4",four.ToString());
                PlayerPrefs.SetString("win5",five.ToString());
                
                PlayerPrefs.SetString("match","10");
                PlayerPrefs.SetString("email",email.text);
                // The login and reg flags and default sound and music settings of "1" are stored
                // with the profile. player_data.sound and music are set too, so the settings
                // screen shows both as on.
                PlayerPrefs.SetString("login","yes");
                PlayerPrefs.SetString("sound","1");
                PlayerPrefs.SetString("music","1");
                PlayerPrefs.SetString("reg","1");
                player_data.sound="1";
                player_data.music="1";
                // The avatar index is drawn from 0 to 12, with the upper bound again excluded.
                PlayerPrefs.SetInt("avatar",Random.Range(0,13));
                SceneManager.LoadScene("prize_open");
            }else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text="Failed: Try again later";
            }
        }
    }
    
    
    
}

/*
 * Password reset by one-time code. A six-digit code is made when the scene starts, and it is sent
 * by SMS only after the server confirms the mobile number is registered. The code the player types
 * is compared on the device, and a match unlocks posting a new password for that number. The
 * static opt holds the code until the scene starts again. Panels are switched on and off to walk
 * the player from number entry to code entry, then to the new password step and the confirm panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
public class otp : MonoBehaviour
{
    private string url;
    private string url1 = btn_script.base_url + "application/mobile_number.php";
    public static int opt;
    private string url2 = btn_script.base_url + "application/mobile_number_update.php";
    private string url3 = btn_script.base_url + "application/otpsend.php";
    public GameObject loading, done, mobile_g, pop, invalid_otp, otp_in, new_p, con, confirm, submit, chng_btn;
    public Text pop_text;
    public InputField mobile, otp_input, new_password, confirm_password;
    string ret, ret1, key, senderID, ret2;
    // Start is called before the first frame update
    void Start()
    {
        using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            // Four random bytes become an unsigned integer. Modulo 888888 gives 0 to 888887, and
            // adding 111111 gives a code from 111111 to 999998, so the code always has six digits.
            opt = 111111 + (int)(BitConverter.ToUInt32(bytes, 0) % 888888u);
        }
        // A number already known from login is filled in and locked, so the reset applies to that
        // account.
        if (player_data.mobile != null)
        {
            mobile.text = player_data.mobile;
            mobile.readOnly = true;
        }
    }

    public void send_otp()
    {
         if (mobile.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Mobile Number";
            return;
        }
        // The SMS request url is built here, with the number escaped for a query string and the
        // code placed in the message text. chk sends it only after the number check passes.
        url = "http://sms.pearlsms.com/public/sms/send?sender=RLKing&smstype=TRANS&numbers=" + UnityWebRequest.EscapeURL(mobile.text) + "&apikey=YOUR_SMS_API_KEY&message=Your+REAL+LUDO+KING+One+Time+Password(OTP)+is-" + opt + "+Dont%27t+share+it+with+anyone.";

        StartCoroutine(chk());
    }

    public void back()
    {
        SceneManager.LoadScene("login");
    }

    // cross pop 
    public void cross_pop()
    {
        pop.SetActive(false);
    }

    // check mobile number exist or not
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("phone", mobile.text);
        using UnityWebRequest www1 = UnityWebRequest.Post(url1, form);
        yield return www1.SendWebRequest();  /// chk number existence 

        if (www1.isNetworkError || www1.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";

        }
        else
        {
            ret = www1.downloadHandler.text;

            // Same '*' reply format as the other server calls. A second segment of "0" means the
            // number is not registered, and no SMS is sent.
            string[] substrings = ret.Split('*');
            // if mobile number dont found
            if (substrings[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Mobile Number not Found";

            }

            // if mobile number exit
            else
            {
                using UnityWebRequest www = UnityWebRequest.Get(url);   // sent otp 
                yield return www.SendWebRequest();
                // if server not responding
                if (www.isNetworkError || www.isHttpError)
                {

                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Check Your Internet Connection1";

                }
                else  // when otp is send
                {
                    loading.SetActive(false);
                    // Showing the code input and done button while hiding submit moves the player
                    // to the code entry step.
                    otp_in.SetActive(true);
                    submit.SetActive(false);
                    done.SetActive(true);
                }


            }
        }
    }
    public void done_btn()
    {
        // opt check
        if (opt.ToString() == otp_input.text.ToString())
        {
            // On a match the number and code panels are hidden and the new password fields and
            // change button are shown. A wrong code only shows invalid_otp, and the player can
            // retry against the same code.
            mobile_g.SetActive(false);
            otp_in.SetActive(false);

            new_p.SetActive(true);
            con.SetActive(true);
            done.SetActive(false);
            chng_btn.SetActive(true);
            invalid_otp.SetActive(false);
        }
        else
        {
            invalid_otp.SetActive(true);
        }
    }

    public void chng_pass()
    {
        // chk password
        if (new_password.text == "" || confirm_password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter new Password";
            return;
        }

        // Both fields must be non-empty and exactly equal, with no trimming, before anything is
        // sent.
        if (new_password.text == confirm_password.text)
        {
            StartCoroutine(chk1());
        }
        else
        {
            pop.SetActive(true);
            pop_text.text = "Password not Match";
        }
    }


    public void close()
    {
        SceneManager.LoadScene("login");
    }

    IEnumerator chk1()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        // The phone sent is the field's current text, which is read-only when it was prefilled
        // from player_data.
        form.AddField("phone", mobile.text);
        form.AddField("password", new_password.text);

        using UnityWebRequest www1 = UnityWebRequest.Post(url2, form);
        yield return www1.SendWebRequest();

        if (www1.isNetworkError || www1.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";

        }
        else
        {
            loading.SetActive(false);
            ret1 = www1.downloadHandler.text;
            string[] substrings = ret1.Split('*');
            // if password update failed
            if (substrings[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Try Again";

            }
            else
            {
                // Any reply whose second '*' segment is not "0" counts as success and shows the
                // confirm panel. close then returns to login.
                confirm.SetActive(true);
            }
        }
    }
}

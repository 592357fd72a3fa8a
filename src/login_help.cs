/*
 * Help form that requires a mobile number or an email plus a message, posts all three to a
 * feedback script and reports the outcome in a popup. croos_pop_st is shared by the handlers. It
 * is false after a validation error, so closing the popup leaves the player on the form to fix it.
 * It is true after any finished request, so closing the popup returns to prize_open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class login_help : MonoBehaviour
{
    private string url = btn_script.base_url + "application/msg_feedback.php";
    public GameObject loading, pop;
    public Text pop_text;
    public InputField mobile, email, msg;
    private string ret;
    private bool croos_pop_st;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        croos_pop_st = false;
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
        if (croos_pop_st)
        {
            SceneManager.LoadScene("prize_open");

        }
    }
    public void Submit()
    {
        // Only one of mobile and email is required, but both are always sent, even when one is
        // empty.
        if(mobile.text == "" && email.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Mobile or Email";
            croos_pop_st = false;
            return;
        }
        if(msg.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Your Message Here";
            croos_pop_st = false;
            return;
        }
        StartCoroutine(uploading());
    }
    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("phone", mobile.text);
        form.AddField("email", email.text);
        form.AddField("msg", msg.text);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
            croos_pop_st = true;
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] substrings = ret.Split('*');
            // A second '*' segment of "0" shows the same connection text as a network error, and
            // any other value counts as success. A reply with no '*' throws on the index.
            if (substrings[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
                croos_pop_st = true;
            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Your Message Submit Successfully";
                croos_pop_st = true;
            }
            
             


        }
    }
}

/*
 * Profile screen. Start fills the fields from PlayerPrefs, edit unlocks the name field, and save
 * posts the name, the email, the stored phone and the stored password to update_user. The reply is
 * split on ':', and "1" in the second piece stores the new name and email in player_data and
 * PlayerPrefs and returns to prize_open. Any other answer, or a network error, shows the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class user : MonoBehaviour
{
    string url = btn_script.base_url + "application/update_user.php";
    public Text id;
    public Text number;
    public Text code;
    public InputField nameim;
    public InputField email;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string ret;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);

        loading.SetActive(false);
        nameim.text = PlayerPrefs.GetString("player_name");
        // An empty stored email is shown as the placeholder "Email (None)", which uploading turns
        // back into an empty string.
        if (PlayerPrefs.GetString("email") == "")
        {
            email.text = "Email (None)";
        }
        else
        {
            email.text = PlayerPrefs.GetString("email");
        }
        id.text = PlayerPrefs.GetString("player_id");
        number.text = PlayerPrefs.GetString("mobile");
        code.text = PlayerPrefs.GetString("reffer_id");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    
    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }
    public void player2_hist()
    {
        SceneManager.LoadScene("game_hist_2player");
    }
    public void player4_hist()
    {
        SceneManager.LoadScene("game_hist_4players");
    }
    public void forgot_pwd()
    {

        SceneManager.LoadScene("reset_password");


    }
    public void edit()
    {
        nameim.readOnly = false;
    }
    public void save()
    {
        // Only empty fields are rejected. The placeholder counts as filled, so a user without an
        // email can still save.
        if (nameim.text == "" || email.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
            return;
        }
        StartCoroutine(uploading());
    }
    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        string mail = email.text == "Email (None)" ? "" : email.text;
        form.AddField("username", nameim.text);
        form.AddField("email", mail);
        // Phone and password are taken from PlayerPrefs, not from the screen.
        form.AddField("phone", PlayerPrefs.GetString("mobile"));  
        form.AddField("password", PlayerPrefs.GetString("password"));

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            // Example: the reply "status:1" gives data[1] = "1", which is the success case.
            string[] data = ret.Split(':');

            Debug.Log(data[0]);
            if (data[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
            else if (data[1] == "1")
            {
                // Both the runtime copy and PlayerPrefs are updated, so the next Start shows the
                // new values.
                player_data.player_name = nameim.text;
                player_data.email = mail;
                PlayerPrefs.SetString("player_name", nameim.text);
                PlayerPrefs.SetString("email", mail);
                SceneManager.LoadScene("prize_open");

            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
        }
    }
}

/*
 * Session check that starts as soon as the scene loads. It posts the stored phone and token, and
 * if the server rejects them it clears PlayerPrefs and shows a popup. Closing that popup always
 * sends the player to first_page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class login_chk : MonoBehaviour
{
    private string url = btn_script.base_url + "application/token.php";
    public Text pop_text;
    public GameObject pop;
    private string ret;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(uploading());
    }

    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("first_page");
    }
    IEnumerator uploading()
    {
        
        WWWForm form = new WWWForm();
        form.AddField("phone", player_data.mobile);
        form.AddField("token", player_data.token);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // On a network or HTTP error this branch is empty, so the player stays on the current
        // scene and sees no message.
        if (www.isNetworkError || www.isHttpError)
        {
            
           
        }
        else
        {
            ret = www.downloadHandler.text;

            string[] substrings = ret.Split('*');
            
            // A rejection comes in one of two forms: a second '*' segment of "0", or a '|' record
            // whose field 0 is "0". In the second form, field 1 holds the message to show.
            if (substrings[1] == "0")
            {
                PlayerPrefs.DeleteAll();
                pop_text.text = "Multiple user login from same ID";
                pop.SetActive(true);

            }


            else
            {
                string[] data = substrings[1].Split('|');
                
                if(data[0] == "0")
                {
                    PlayerPrefs.DeleteAll();
                    pop_text.text = data[1];
                    pop.SetActive(true);
                }
               
            }
        }
    }
}

/*
 * When the scene starts, posts the stored phone number and password and copies three fields from
 * the reply into player_data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class set_token : MonoBehaviour
{

    string url = btn_script.base_url + "application/set_token.php";
    string ret;

    void Start()
    {
        StartCoroutine(uploading());
    }
    IEnumerator uploading()
    {

        WWWForm form = new WWWForm();
        form.AddField("phone", player_data.mobile);
        form.AddField("password", player_data.password);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (!(www.isNetworkError || www.isHttpError))
        {
            ret = www.downloadHandler.text;
            // The reply is split on '*'. Index 1 is either "0" or a '|'-separated record whose
            // fields 8, 9 and 10 become status, msg4user and token. A network or HTTP error leaves
            // player_data unchanged.
            string[] subStrings = ret.Split('*');
            if (subStrings[1] != "0")
            {
                string[] temp = subStrings[1].Split('|');
                player_data.status = int.Parse(temp[8]);
                player_data.msg4user = temp[9];
                player_data.token = temp[10];
            }

        }


    }
}

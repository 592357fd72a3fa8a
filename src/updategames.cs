/*
 * Checks at start whether a newer build exists. It gets versiondata, takes the second
 * '*'-separated piece as an integer, and compares it with Application.version parsed as an
 * integer. Only a strictly greater server number shows the update popup; an error or an equal or
 * lower number keeps it hidden. The update handler opens the download page in the browser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class updategames : MonoBehaviour
{
    string url = btn_script.base_url + "application/versiondata.php";
    public Text msg;
    public GameObject pop;
    string ret;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        StartCoroutine(chk());
    }
    public void update()
    {
        Application.OpenURL("http://game-updates.example/update");
    }
    IEnumerator chk()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {

            pop.SetActive(false);

        }
        else
        {
            ret = www.downloadHandler.text;
            Debug.Log(Application.version);
            int version = int.Parse(Application.version);
            if (int.Parse(ret.Split('*')[1]) > version)
            {
                msg.text = "You are using an outdated version of REAL LUDO KING. Please install Latest version.";
                pop.SetActive(true);
            }
            else
            {
                pop.SetActive(false);
            }

        }
    }

}

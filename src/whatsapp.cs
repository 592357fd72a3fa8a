/*
 * Lists group links. A GET to the whatsapp endpoint returns '*'-separated "link|title" entries.
 * The first entry is written into prefabButton, and each further entry becomes a new instance of
 * it under mRect, which grows 160 units per row. In each row, the whatsapp_holder on child 0
 * receives the link and child 1 shows the title. A "0" reply or a failure shows the popup, whose
 * close loads the tournament scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;


public class whatsapp : MonoBehaviour
{
    string url = btn_script.base_url + "application/whatsapp.php";
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string ret;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");
    }
    public void whatsapp_back()
    {
        SceneManager.LoadScene("prize_open");
    }
    IEnumerator chk()
    {
        loading.SetActive(true);
        
        using UnityWebRequest www = UnityWebRequest.Get(url);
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
            string[] data = ret.Split('*');
            // A "0" second piece means there are no groups to list.
            if (data[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Whatsapp Group Available";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(data.Length);


                // Clones are made before prefabButton is written, so entries from data[2] onward
                // start from the prefab's earlier state. Example: "a*l1|t1*l2|t2" makes one clone
                // for l2 and then fills the prefab with l1.
                if (data.Length > 2)
                {
                    for (int i = 2; i <= data.Length - 1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 160);
                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1, 1, 1);

                        string[] sp = data[i].Split('|');
                         GameObject group = newButton.transform.GetChild(0).gameObject;
                         GameObject text = newButton.transform.GetChild(1).gameObject;
                        group.GetComponent<whatsapp_holder>().link = sp[0];
                        text.GetComponent<Text>().text = sp[1];
                    }
                }
                // data[1] is written into prefabButton itself rather than into a clone.
                if (data.Length >= 2)
                {
                    string[] sp = data[1].Split('|');

                    GameObject group = prefabButton.transform.GetChild(0).gameObject;
                    GameObject text = prefabButton.transform.GetChild(1).gameObject;
                    group.GetComponent<whatsapp_holder>().link = sp[0];
                    text.GetComponent<Text>().text = sp[1];
                }

            }

        }
    }

}

/*
 * Builds a tournament leaderboard. It posts the user and tournament ids to the score endpoint and
 * splits the '*'-separated reply into "name|rank|score" rows. The first row is written into
 * prefabButton itself. Each further row is a new instance of it parented to mRect, which grows by
 * 112 units per added row. An error or an "x" reply shows the popup, whose close handler returns
 * to the tournament scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class score : MonoBehaviour
{
    string url = btn_script.base_url + "application/score_t.php";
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
    public void back()
    {
        SceneManager.LoadScene("tournament");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");

    }
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);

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
            Debug.Log(ret);
            string[] data = ret.Split('*');
            // The "x" marker shows the same connection message as a network failure.
            if (data[1] == "x")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(data.Length);
               

                // Rows from index 2 onward are cloned before prefabButton is edited below, so the
                // clones start from the prefab's earlier content and colour. Example: a reply with
                // four pieces yields two clones, for data[2] and data[3].
                if (data.Length > 2)
                {
                    for (int i = 2; i <= data.Length - 1; i++)
                    {
                        // Each clone adds 112 to the container height so that mRect grows with the
                        // number of rows.
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 112);
                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1, 1, 1);

                        // The fields are name|rank|score, while children 2, 3 and 4 of a row hold
                        // the rank, name and score text.
                        string[] sp = data[i].Split('|');
                        GameObject rank = newButton.transform.GetChild(2).gameObject;
                        GameObject name = newButton.transform.GetChild(3).gameObject;
                        GameObject score = newButton.transform.GetChild(4).gameObject;
                        rank.GetComponent<Text>().text = sp[1];
                        name.GetComponent<Text>().text = sp[0];
                        score.GetComponent<Text>().text = sp[2];
                    }
                }
                // data[1] fills prefabButton itself and turns its child 0 background white, which
                // the clones made above do not get.
                if (data.Length >= 2)
                {
                    string[] sp = data[1].Split('|');
                    GameObject rank = prefabButton.transform.GetChild(2).gameObject;
                    GameObject bg = prefabButton.transform.GetChild(0).gameObject;
                    GameObject name = prefabButton.transform.GetChild(3). gameObject;
                    GameObject score = prefabButton.transform.GetChild(4).gameObject;
                    bg.GetComponent<Image>().color = Color.white;
                    rank.GetComponent<Text>().text = sp[1];
                    name.GetComponent<Text>().text = sp[0];
                    score.GetComponent<Text>().text = sp[2];
                }




             
            }




        }
    }

}

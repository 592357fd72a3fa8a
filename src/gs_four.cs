/*
 * Fetches the player's four-player game history once, when the scene starts, and fills a scrolling
 * list with one row per game. Start hides the popup and loading overlay, then runs chk, which
 * posts the player id, waits for the reply and either shows a popup message or builds rows. back
 * and cross_pop both return to the user scene; cross_pop hides the popup first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class gs_four : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string ret;

    string url = btn_script.base_url + "application/gs_4.php";
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }
    public void back()
    {
        SceneManager.LoadScene("user");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("user");
    }

    /// <summary>
    /// Runs as a coroutine; the using declaration disposes the request when the coroutine finishes.
    /// </summary>
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);

        yield return www.SendWebRequest();
        // Network failures and HTTP error statuses share one message; every branch hides the
        // loading overlay.
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] split = ret.Split('*');

            // The reply is split on '*'; field 0 is never read, and field 1 equal to "0" means
            // there is no history to show.
            if (split[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Game History";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(split.Length);
                if (split.Length > 2)
                {
                    // Records from index 2 onward each get a cloned row, and the content rect
                    // grows 300 units per row so it can scroll. For "h*1|a|b*0|c|d", one row gets
                    // c in child 3, d in child 1 and "Loose" in child 2.
                    for (int i = 2; i <= split.Length - 1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300);

                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        // Parenting with world position kept can change the scale, so it is reset
                        // to 1.
                        newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                        string[] split2 = split[i].Split('|');


                        GameObject th = newButton.transform.GetChild(3).gameObject;
                        GameObject date = newButton.transform.GetChild(1).gameObject;
                        GameObject win_loo = newButton.transform.GetChild(2).gameObject;

                        th.GetComponent<Text>().text = split2[1];
                        date.GetComponent<Text>().text = split2[2];

                        // An outcome code other than "0" or "1" leaves the row's existing label.
                        if (split2[0] == "0")
                        {
                            win_loo.GetComponent<Text>().text = "Loose";
                        }
                        if (split2[0] == "1")
                        {
                            win_loo.GetComponent<Text>().text = "Win";
                        }
                    }
                }
                if (split.Length >= 2)
                {
                    

                        // Record 1 is written into prefabButton's own children, not into a clone,
                        // and this happens after the loop has cloned it.
                        string[] split2 = split[1].Split('|');

                        GameObject th = prefabButton.transform.GetChild(3).gameObject;
                        GameObject date = prefabButton.transform.GetChild(1).gameObject;
                        GameObject win_loo = prefabButton.transform.GetChild(2).gameObject;

                        th.GetComponent<Text>().text = split2[1];
                        date.GetComponent<Text>().text = split2[2];

                        if (split2[0] == "0")
                        {
                            win_loo.GetComponent<Text>().text = "Loose";
                        }
                        if (split2[0] == "1")
                        {
                            win_loo.GetComponent<Text>().text = "Win";
                        }
                }

            }
        }  
    }
}

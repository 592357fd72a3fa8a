/*
 * Fetches the player's two-player game history once, on scene start, and turns it into a scrolling
 * list of result rows. Start hides the popup and loading overlay and launches chk, which posts the
 * player id, waits for the reply, then shows a popup or builds rows. back and cross_pop both
 * return to the user scene, with cross_pop hiding the popup first.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.SceneManagement; using UnityEngine.UI; using UnityEngine.Networking;

public class gs_two : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    string ret;

    string url = btn_script.base_url + "application/gs_2.php";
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
    /// Coroutine; the request is disposed when it ends through the using declaration.
    /// </summary>
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);

        yield return www.SendWebRequest();
        // Both transport failures and HTTP error codes land here with the same connection message.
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

            // Reply fields are separated by '*'; field 0 is ignored, and a field 1 of "0" means
            // there are no games.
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
                if(split.Length > 2)
                {
                    // Every record from index 2 on is cloned from the prefab, and each clone adds
                    // 300 units to the content height. Given "h*0|a|b*1|c|d", the single clone
                    // shows c in child 3, d in child 1 and "Win" in child 2.
                    for (int i = 2; i <= split.Length - 1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300);

                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        // World-position-preserving parenting can rescale the clone, so its scale
                        // is set back to 1.
                        newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                        string[] split2 = split[i].Split('|');


                        GameObject th = newButton.transform.GetChild(3).gameObject;
                        GameObject date = newButton.transform.GetChild(1).gameObject;
                        GameObject win_loo = newButton.transform.GetChild(2).gameObject;

                        th.GetComponent<Text>().text = split2[1];
                        date.GetComponent<Text>().text = split2[2];

                        if (split2[0] == "0")
                        {
                            win_loo.GetComponent<Text>().text = "Loose";
                        }
                        // Codes other than "0" and "1" leave the row's label as it was.
                        if (split2[0] == "1")
                        {
                            win_loo.GetComponent<Text>().text = "Win";
                        }
                    }
                }
                if(split.Length >= 2)
                {
                    // Record 1 fills prefabButton's own child texts rather than a clone, and the
                    // loop above has already made its clones by this point.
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

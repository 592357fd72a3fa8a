/*
 * Fetches the list of active tournaments and fills a scrolling list with one card per tournament.
 * The reply is split on '*'. Field 1 is either "0", which shows a no-tournament message, or the
 * first tournament. Each later field is another tournament, whose '|'-separated values fill a card
 * and the matching slot of the shared tournament_details arrays. Each card carries its slot number
 * in two hidden texts, which the join and details buttons later parse to find the tournament.
 * Closing the message popup or going back both return to the tournament scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class btn_tournament : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading,pop;
    public Text pop_text;
    string ret;
    string url=btn_script.base_url+"application/act_tournament.php";
    void Start()
    {
        // Both panels start hidden, and chk turns the loading overlay on again at once.
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");
    }
    public void back()
    {
        SceneManager.LoadScene("tournament");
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
                pop_text.text="Check Your Internet Connection";
            }
            else
            {
                ret=www.downloadHandler.text;
                // As an example, the reply "x*A*B*C" splits into four fields. Field 0 is ignored,
                // A fills the prefab itself as entry 0, and B and C become cloned cards 1 and 2.
                string[] s_=ret.Split('*');
                if(s_[1]=="0")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text="NO Active Tournament";
                }
                else
                {
                    loading.SetActive(false);
                    Debug.Log(s_.Length);
                    // Clones are only needed when the reply holds more than one tournament, which
                    // means at least three '*' fields.
                    if(s_.Length>2)
                    {
                        for(int i=2;i<=s_.Length-1;i++)
                        {
                            // Each clone makes the scroll content 600 units taller, so three
                            // clones add 1800 to its height.
                            mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y+600);
                
                            GameObject newButton = Instantiate(prefabButton);
                            // Passing true keeps the clone's world position while reparenting. The
                            // scale is reset right after to undo any change that comes from the
                            // parent's scale.
                            newButton.transform.SetParent(mRect, true);
                
                            newButton.transform.localScale = new Vector3 (1, 1, 1);
                            string[] s1=s_[i].Split('|');
                            // These indices depend on the card prefab's child order, and
                            // reordering its children would send values to the wrong fields.
                            GameObject entry_fee=newButton.transform.GetChild(7).gameObject;
                            GameObject last_date=newButton.transform.GetChild(5).gameObject;
                            GameObject name=newButton.transform.GetChild(3).gameObject;
                            GameObject price=newButton.transform.GetChild(4).gameObject;
                            GameObject entry_type=newButton.transform.GetChild(8).gameObject;
                            GameObject tournament_type=newButton.transform.GetChild(6).gameObject;
                            GameObject total_match=newButton.transform.GetChild(1).gameObject;
                            GameObject total_entry=newButton.transform.GetChild(2).gameObject;
                            GameObject progress=newButton.transform.GetChild(10).gameObject;
                            GameObject code_match=total_match.transform.GetChild(0).gameObject;
                            GameObject code_entry=total_entry.transform.GetChild(0).gameObject;
                            entry_fee.GetComponent<Text>().text="Entry Coin : "+s1[4];
                            last_date.GetComponent<Text>().text="Joining last date: "+s1[5];
                            price.GetComponent<Text>().text="Total Prize : "+s1[6];
                            tournament_type.GetComponent<Text>().text=s1[10];
                            name.GetComponent<Text>().text=s1[1];
                            entry_type.GetComponent<Text>().text="Total Players : "+s1[3];
                            // Field 11 is read as a percentage, so 45 gives a fill of 0.45. The
                            // same value is also stored as total_entry below.
                            progress.GetComponent<Image>().fillAmount=((int.Parse(s1[11]))/100f);
                            // Slot i-1 is written into both hidden code texts, matching the
                            // tournament_details index filled below, so each card's buttons find
                            // that card's own data.
                            code_match.GetComponent<Text>().text=(i-1).ToString();
                            code_entry.GetComponent<Text>().text=(i-1).ToString();
                
                            // Record fields map to slots in order: 0 id, 1 name, 2 match count, 3
                            // team size, 4 entry coin, 5 last join date, 6 prize, 7 start, 8
                            // close, 9 details, 10 type, 11 entries. Fields 2, 3, 4 and 11 must be
                            // integer text or int.Parse throws.
                            tournament_details.id[i-1]=s1[0];
                            tournament_details.name[i-1]=s1[1];
                            tournament_details.no_of_match[i-1]=int.Parse(s1[2]);
                            tournament_details.team_size[i-1]=int.Parse(s1[3]);
                            tournament_details.coin[i-1]=int.Parse(s1[4]);
                            tournament_details.last_date[i-1]=s1[5];
                            tournament_details.total_prize[i-1]=s1[6];
                            tournament_details.start_date[i-1]=s1[7];
                            tournament_details.close_date[i-1]=s1[8];
                            tournament_details.details[i-1]=s1[9];
                            tournament_details.type[i-1]=s1[10];
                            tournament_details.total_entry[i-1]=int.Parse(s1[11]);
                
                        }
                    }
                    // The first tournament is written onto prefabButton itself rather than a
                    // clone, using slot 0. This runs after the loop, so the clones were copied
                    // from the template before it changed, and every field copied that way was
                    // already overwritten.
                    if(s_.Length>=2)
                    {
                        string[] s1=s_[1].Split('|');
                        GameObject entry_fee=prefabButton.transform.GetChild(7).gameObject;
                        GameObject last_date=prefabButton.transform.GetChild(5).gameObject;
                        GameObject name=prefabButton.transform.GetChild(3).gameObject;
                        GameObject price=prefabButton.transform.GetChild(4).gameObject;
                        GameObject entry_type=prefabButton.transform.GetChild(8).gameObject;
                        GameObject tournament_type=prefabButton.transform.GetChild(6).gameObject;
                        GameObject total_match=prefabButton.transform.GetChild(1).gameObject;
                        GameObject total_entry=prefabButton.transform.GetChild(2).gameObject;
                        GameObject progress=prefabButton.transform.GetChild(10).gameObject;
                        GameObject code_match=total_match.transform.GetChild(0).gameObject;
                        GameObject code_entry=total_entry.transform.GetChild(0).gameObject;
                        entry_fee.GetComponent<Text>().text="Entry Coin : "+s1[4];
                        last_date.GetComponent<Text>().text="Joining last date: "+s1[5];
                        price.GetComponent<Text>().text="Total Prize : "+s1[6];
                        tournament_type.GetComponent<Text>().text=s1[10];
                        name.GetComponent<Text>().text=s1[1];
                        entry_type.GetComponent<Text>().text="Total Players : "+s1[3];
                        progress.GetComponent<Image>().fillAmount=((int.Parse(s1[11]))/100f);
                        code_match.GetComponent<Text>().text="0";
                        code_entry.GetComponent<Text>().text="0";
                        
                        tournament_details.id[0]=s1[0];
                        tournament_details.name[0]=s1[1];
                        tournament_details.no_of_match[0]=int.Parse(s1[2]);
                        tournament_details.team_size[0]=int.Parse(s1[3]);
                        tournament_details.coin[0]=int.Parse(s1[4]);
                        tournament_details.last_date[0]=s1[5];
                        tournament_details.total_prize[0]=s1[6];
                        tournament_details.start_date[0]=s1[7];
                        tournament_details.close_date[0]=s1[8];
                        tournament_details.details[0]=s1[9];
                        tournament_details.type[0]=s1[10];
                        tournament_details.total_entry[0]=int.Parse(s1[11]);
                    }
                }
                
            }
     }
}

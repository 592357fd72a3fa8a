/*
 * Coin purchase screen. done checks the typed amount against player_data.buy, then builds a
 * payment URL in the static url and calls done on the UniWebView found in the scene. The close
 * button appears only after a valid amount.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class web : MonoBehaviour
{
    public static string url;
    public InputField coin;
    private UniWebView webview;
    public GameObject close;
    public GameObject pop;
    public Text pop_text;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        webview = FindObjectOfType<UniWebView>();
        close.SetActive(false);  
    }
    public void back1()
    {
        SceneManager.LoadScene("prize_open");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void done()
    {
        // Text that is not a number, or an amount below player_data.buy, shows the minimum and
        // stops.
        if(!int.TryParse(coin.text, out int amount) || amount < player_data.buy)
        {
            pop.SetActive(true);
            pop_text.text = "Minimum Buy Coin Amount is "+player_data.buy;
            return; 
        }
        close.SetActive(true);
        // The user_id parameter packs a timestamp, the mobile number and the bonus coins joined by
        // '|'.
        url = btn_script.base_url + "application/cointest.php?user_id=" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + "|" + player_data.mobile+ "|"+player_data.player_bonus_coin + "&cc=" + coin.text.ToString() + "&name=" + player_data.player_name + "&mobile=" + player_data.mobile;
        webview.done();
    }

}

/*
 * Parses the index held in code_txt into view_more.code, then loads the view_more scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class act_btn : MonoBehaviour
{
    public Text code_txt;
    public void view_more_open()
    {
        view_more.code=int.Parse(code_txt.text);
        SceneManager.LoadScene("view_more");
    }
}

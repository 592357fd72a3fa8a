/*
 * Hides the chat and emoji panels at Start. emoji_btn and chat_btn each show one panel without
 * hiding the other, and cross hides both together.
 */
using UnityEngine;

public class chat_n_brd : MonoBehaviour
{
    [SerializeField] private GameObject chat_system;
    [SerializeField] private GameObject emoji_system;
    void Start()
    {
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
    }
    
    public void emoji_btn()
    {
        emoji_system.SetActive(true);
    }

    public void chat_btn()
    {
        chat_system.SetActive(true);
    }

    public void cross()
    {
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        
    }
}

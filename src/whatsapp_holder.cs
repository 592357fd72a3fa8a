/*
 * Stores one group link per row and opens it through Application.OpenURL when the row's button is
 * pressed.
 */
using UnityEngine;

public class whatsapp_holder : MonoBehaviour
{
    public string link;
    public void btn_group()
    {
        Application.OpenURL(link);
    }
    
}

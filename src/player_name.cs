using UnityEngine;
using UnityEngine.UI;

public class player_name : MonoBehaviour
{
    public Text pt1;
    public Text pt2;
    public Text pt3;
    public Text pt4;

    // Start is called before the first frame update
    void Start()
    {
       // name1 must hold at least four entries, as allocated in player_status.Start. Otherwise
       // these lines throw.
       pt1.text= player_status.name1[0];
       pt2.text= player_status.name1[1];
       pt3.text= player_status.name1[2];
       pt4.text= player_status.name1[3];
    }

    

  
}

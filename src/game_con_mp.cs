/*
 * Applies Photon room events raised by the other player to local state: a board cell marked with
 * "O", the opponent's name stored in player_status with play type "pvt", and a call into photon_mp
 * or free_chose_color. OnEnable and OnDisable pair the EventReceived subscription. OnEvent tests
 * each code it knows and ignores the others.
 */
using UnityEngine;
using Photon.Realtime;
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class game_con_mp : MonoBehaviour
{
    private free_chose_color Free_Chose_Color;
    private photon_mp photon_Mp;
    public static int master;

    void Awake()
    {
        Free_Chose_Color = FindObjectOfType<free_chose_color>();
        photon_Mp = FindObjectOfType<photon_mp>();
    }

    public void OnEvent(EventData photonEvent)
    {
        byte eventCode = photonEvent.Code;

        if (eventCode == 1)
        {
            // The payload's first element names the cell's GameObject. GameObject.Find sees only
            // active objects and returns null when none match, so an unmatched name throws on the
            // next line.
            GameObject chosen_btn = GameObject.Find(((object[])photonEvent.CustomData)[0].ToString());
            chosen_btn.GetComponentInChildren<Text>().text = "O";
            Debug.Log("OnJoinedRoom1");
            chosen_btn.GetComponent<Button>().enabled = false;
        }

        if (eventCode == 2)
        {
            player_status.game_play_type = "pvt";
            object[] data = (object[])photonEvent.CustomData;
            player_status.name1[1] = data[0].ToString();                
        }

        // Same as code 2, then calls photon_Mp.wait().
        if (eventCode == 3)
        {
            player_status.game_play_type = "pvt";
            object[] data = (object[])photonEvent.CustomData;
            player_status.name1[1] = data[0].ToString();
            photon_Mp.wait();
        }

        if (eventCode == 6)
        {
            if(((object[])photonEvent.CustomData)[0].ToString() == "1")
            {
                Free_Chose_Color.real_ass();
            }
            
        }
    }

    public void OnEnable()
    {
        PhotonNetwork.AddCallbackTarget(this);
        PhotonNetwork.NetworkingClient.EventReceived += OnEvent;
    }

    public void OnDisable()
    {
        PhotonNetwork.RemoveCallbackTarget(this);
        PhotonNetwork.NetworkingClient.EventReceived -= OnEvent;
    }
}

/*
 * Handles Photon room events: marking a cell, recording the other player's name and id, exchanging
 * coin amounts and enabling the start button. Codes 2 and 3 both compare the received id with
 * player_data.player_id and show sameidpop on a match. Only code 3 goes on to
 * photon_Conn.coin_send, and only when the ids differ. Code 4 stores the received coin amount and
 * calls photon_Conn.coin_chk, and code 6 with payload "1" calls Free_Chose_Color.play.
 */
using UnityEngine;
using Photon.Realtime;
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class game_controller : MonoBehaviour
{
    public Text player2, jplayer2, pop_text;
    public GameObject pop, start_btn, sameidpop;
    private free_chose_color Free_Chose_Color;
    private photon_conn photon_Conn;
    private parent_pot parent_Pot;
    public static int master;

    void Awake()
    {
        Free_Chose_Color = FindObjectOfType<free_chose_color>();
        parent_Pot = FindObjectOfType<parent_pot>();
        photon_Conn = FindObjectOfType<photon_conn>();
    }

    void Start()
    {
        // Stays hidden until an event 5 with payload "1" arrives.
        start_btn.SetActive(false);
    }

    public void OnEvent(EventData photonEvent)
    {
        byte eventCode = photonEvent.Code;

        if (eventCode == 1)
        {
            GameObject chosen_btn = GameObject.Find(((object[])photonEvent.CustomData)[0].ToString());
            chosen_btn.GetComponentInChildren<Text>().text = "O";
            Debug.Log("OnJoinedRoom1");
            chosen_btn.GetComponent<Button>().enabled = false;
        }

        if (eventCode == 2)
        {
            // The payload holds the name at index 0 and the player id at index 1. All three id
            // fields in free_chose_color receive that same id.
            object[] data = (object[])photonEvent.CustomData;
            player_status.name1[1] = data[0].ToString();
            free_chose_color.p1id = data[1].ToString();
            free_chose_color.p2id = data[1].ToString();
            free_chose_color.p3id = data[1].ToString();
            if (data[1].ToString() == player_data.player_id)
            {
                sameidpop.SetActive(true);               
            }
            jplayer2.text = data[0].ToString();
        }

        if (eventCode == 3)
        {
            object[] data = (object[])photonEvent.CustomData;
            player_status.name1[1] = data[0].ToString();
            free_chose_color.p1id = data[1].ToString();
            free_chose_color.p2id = data[1].ToString();
            free_chose_color.p3id = data[1].ToString();
            player2.text = data[0].ToString();
            if (data[1].ToString() == player_data.player_id)
            {
                sameidpop.SetActive(true);
            }
            else
            {
                photon_Conn.coin_send();
            }
        }

        if (eventCode == 4)
        {
            // The amount must be an integer string, because int.Parse throws otherwise, before
            // coin_chk runs.
            player_status.coin = int.Parse(((object[])photonEvent.CustomData)[0].ToString());
            photon_Conn.coin_chk();
        }

        if (eventCode == 5)
        {
            if(((object[])photonEvent.CustomData)[0].ToString() == "1")
            {
                start_btn.SetActive(true);
            }
        }

        if (eventCode == 6)
        {
            if (((object[])photonEvent.CustomData)[0].ToString() == "1")
            {
                Free_Chose_Color.play();
            }

        }

    }

    public void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled component stops receiving
        // events.
        PhotonNetwork.AddCallbackTarget(this);
        PhotonNetwork.NetworkingClient.EventReceived += OnEvent;
    }

    public void OnDisable()
    {
        PhotonNetwork.RemoveCallbackTarget(this);
        PhotonNetwork.NetworkingClient.EventReceived -= OnEvent;
    }
}

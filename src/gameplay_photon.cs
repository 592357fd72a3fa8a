/*
 * Receives in-game Photon events and passes each one to the board, piece or chat component found
 * in Awake. Code 7 carries a dice value for pvt_bot_control, and code 8 with "1" sets
 * parent_pot.dice_number to 3 and chance to 0, then clears steps. Code 9 passes a move string to
 * pot_control, and code 10 with "1" calls gameover_win. Codes 15 and 16 carry the chat message and
 * emoji that chat_p_brd sends. Any other player leaving the room also calls gameover_win.
 */
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

public class gameplay_photon : MonoBehaviourPunCallbacks {
    private parent_pot parent_Pot;
    /// <summary>
    /// Static, so every instance shares it and the last Awake to run sets it.
    /// </summary>
    private static pot_control pot_Control;
    public static int dice_number;
    private chat_p_brd chat_P_Brd;

    private void Awake () {
        parent_Pot = FindObjectOfType<parent_pot> ();
        pot_Control = FindObjectOfType<pot_control> ();
        chat_P_Brd = FindObjectOfType<chat_p_brd>();
    }

    public void OnEvent (EventData photonEvent) {
        byte eventCode = photonEvent.Code;
        if (eventCode == 7) {
            Debug.Log ("7 code rcv");
            // The value is stored in the static dice_number before pvt_bot_control is called, and
            // a non-integer payload makes int.Parse throw first.
            dice_number = int.Parse (((object[]) photonEvent.CustomData) [0].ToString ());
            parent_Pot.pvt_bot_control ();

        }

        if (eventCode == 8) {
            Debug.Log ("8 code rcv");
            if (((object[]) photonEvent.CustomData) [0].ToString () == "1") {
                parent_pot.dice_number = 3;
                parent_pot.chance = 0;
                parent_Pot.clear_steps ();
            }

        }

        if (eventCode == 9) {
            Debug.Log ("9 code rcv");
            object[] data = (object[]) photonEvent.CustomData;

            // The first payload element goes to pvt_move unparsed, as a string.
            pot_Control.pvt_move (data[0].ToString ());

        }

        if (eventCode == 10) {
            Debug.Log ("10 code rcv");
            // Code 10 with "1" is what min_time_loose raises when this device was away for over
            // 1000 seconds.
            if (((object[]) photonEvent.CustomData) [0].ToString () == "1") {
                parent_Pot.gameover_win ();
            }
        }

        if (eventCode == 15) {
            Debug.Log ("10 code rcv");
            object[] data = (object[]) photonEvent.CustomData;
            chat_P_Brd.msg_rcv(data[0].ToString());
        }

        if (eventCode == 16) {
            Debug.Log ("10 code rcv");
            object[] data = (object[]) photonEvent.CustomData;
            chat_P_Brd.emoji_rcv(data[0].ToString());
        }

    }

    /// <summary>
    /// Fires for any other player leaving, whatever the game state.
    /// </summary>
    public override void OnPlayerLeftRoom (Player otherPlayer) {
        parent_Pot.gameover_win();
    }

    public void OnEnable () {
        PhotonNetwork.AddCallbackTarget (this);
        PhotonNetwork.NetworkingClient.EventReceived += OnEvent;
    }

    public void OnDisable () {
        PhotonNetwork.RemoveCallbackTarget (this);
        PhotonNetwork.NetworkingClient.EventReceived -= OnEvent;
    }

     private void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            Debug.Log ("pause");
        } else {
            Debug.Log ("not pause");
        }
    }

}

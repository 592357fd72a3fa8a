/*
 * Sends chat text and numbered emoji to the other players in the Photon room, and shows what they
 * send back. Buttons open the chat and emoji panels. msg_send raises event 15 with the typed text,
 * and each send_emojiN raises event 16 with the number N as a string; both are sent reliably to
 * the other players only, and then the panels close. On the receiving side gameplay_photon passes
 * those events to msg_rcv and emoji_rcv. These play a sound, fill in a text or a sprite, and start
 * a five-second coroutine that hides it again. The Coroutine fields keep each display's timer so
 * that a newer arrival can restart it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Photon.Realtime;
using ExitGames.Client.Photon;
using Photon.Pun;

public class chat_p_brd : MonoBehaviour {
    /// <summary>
    /// chat_system and emoji_system are the sending panels. msg_holder shows received text,
    /// rcv_emoji_msg shows emoji 1 to 18 and rcv_emoji shows emoji 19 to 24; the last two must
    /// carry an Image, because emoji_rcv sets its sprite.
    /// </summary>
    [SerializeField] private GameObject chat_system, emoji_system, msg_holder,rcv_emoji_msg,rcv_emoji;
    /// <summary>
    /// Indexed by emoji number minus one, so emoji 1 is emoji[0], and numbers up to 24 need at
    /// least 24 sprites.
    /// </summary>
    [SerializeField] private Sprite[] emoji;
    [SerializeField] private InputField msg;
    [SerializeField] private Text msg_txt;
    /// <summary>
    /// Found once in Start. msg_rcv and emoji_rcv call it with no null check, so a sound component
    /// must be in the scene before anything arrives.
    /// </summary>
    private sound Sound;
    /// <summary>
    /// One running hide-timer per display. Each is null until the first arrival of its kind and is
    /// kept so the next arrival can stop it.
    /// </summary>
    private Coroutine msg_shown, emoji_msg_shown, emoji_shown;

    /// <summary>
    /// Hides both panels and all three displays so nothing is visible until a button is pressed or
    /// something is received.
    /// </summary>
    void Start () {
        Sound = FindObjectOfType<sound>();
        chat_system.SetActive (false);
        emoji_system.SetActive (false);
        rcv_emoji.SetActive (false);
        rcv_emoji_msg.SetActive (false);
        msg_holder.SetActive (false);
    }

    public void emoji_btn () {
        emoji_system.SetActive (true);
    }

    public void chat_btn () {
        chat_system.SetActive (true);
    }

    /// <summary>
    /// Closes both sending panels without sending anything.
    /// </summary>
    public void cross () {
        chat_system.SetActive (false);
        emoji_system.SetActive (false);
    }

    /// <summary>
    /// Empty input only closes the panels. Otherwise the text goes out as event 15 to the other
    /// players only, so the sender never sees its own message in msg_holder. The panels close after
    /// the send in either case.
    /// </summary>
    public void msg_send () {
        if (msg.text == "") {
            chat_system.SetActive (false);
            emoji_system.SetActive (false);

        } else {
            // gameplay_photon matches code 15 to route the content to msg_rcv.
            byte evCode = 15;
            // The payload is a one-element array, and the receiver reads element 0 as a string.
            object[] content = new object[] {
                msg.text,
            };
            RaiseEventOptions rc = new RaiseEventOptions ();
            rc.Receivers = ReceiverGroup.Others;
            SendOptions so = new SendOptions ();
            so.Reliability = true;
            PhotonNetwork.RaiseEvent (evCode, content, rc, so);
            chat_system.SetActive (false);
            emoji_system.SetActive (false);
        }
    }

    /// <summary>
    /// Sends emoji 1 as event 16, with the number as a string. gameplay_photon passes it to
    /// emoji_rcv, where numbers 1 to 18 appear on rcv_emoji_msg. Like msg_send, it targets only the
    /// other players and closes both panels.
    /// </summary>
    public void send_emoji1 () {
        // Code 16 routes to emoji_rcv on the receiving clients, where the string must parse as an
        // integer.
        byte evCode = 16;
        object[] content = new object[] {
            "1"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 2, shown on rcv_emoji_msg using emoji[1].
    /// </summary>
    public void send_emoji2 () {
        byte evCode = 16;
        object[] content = new object[] {
            "2"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 3, shown on rcv_emoji_msg using emoji[2].
    /// </summary>
    public void send_emoji3 () {
        byte evCode = 16;
        object[] content = new object[] {
            "3"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 4, shown on rcv_emoji_msg using emoji[3].
    /// </summary>
    public void send_emoji4 () {
        byte evCode = 16;
        object[] content = new object[] {
            "4"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 5, shown on rcv_emoji_msg using emoji[4].
    /// </summary>
    public void send_emoji5 () {
        byte evCode = 16;
        object[] content = new object[] {
            "5"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 6, shown on rcv_emoji_msg using emoji[5].
    /// </summary>
    public void send_emoji6 () {
        byte evCode = 16;
        object[] content = new object[] {
            "6"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 7, shown on rcv_emoji_msg using emoji[6].
    /// </summary>
    public void send_emoji7 () {
        byte evCode = 16;
        object[] content = new object[] {
            "7"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 8, shown on rcv_emoji_msg using emoji[7].
    /// </summary>
    public void send_emoji8 () {
        byte evCode = 16;
        object[] content = new object[] {
            "8"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 9, shown on rcv_emoji_msg using emoji[8].
    /// </summary>
    public void send_emoji9 () {
        byte evCode = 16;
        object[] content = new object[] {
            "9"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Emoji 10, shown on rcv_emoji_msg using emoji[9]; the receiver parses the two-character
    /// string "10" as one integer.
    /// </summary>
    public void send_emoji10 () {
        byte evCode = 16;
        object[] content = new object[] {
            "10"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 11, shown on rcv_emoji_msg using emoji[10].
     /// </summary>
     public void send_emoji11 () {
        byte evCode = 16;
        object[] content = new object[] {
            "11"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 12, shown on rcv_emoji_msg using emoji[11].
     /// </summary>
     public void send_emoji12 () {
        byte evCode = 16;
        object[] content = new object[] {
            "12"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 13, shown on rcv_emoji_msg using emoji[12].
     /// </summary>
     public void send_emoji13 () {
        byte evCode = 16;
        object[] content = new object[] {
            "13"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 14, shown on rcv_emoji_msg using emoji[13].
     /// </summary>
     public void send_emoji14 () {
        byte evCode = 16;
        object[] content = new object[] {
            "14"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 15, shown on rcv_emoji_msg using emoji[14].
     /// </summary>
     public void send_emoji15 () {
        byte evCode = 16;
        object[] content = new object[] {
            "15"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 16, shown on rcv_emoji_msg using emoji[15].
     /// </summary>
     public void send_emoji16 () {
        byte evCode = 16;
        object[] content = new object[] {
            "16"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 17, shown on rcv_emoji_msg using emoji[16].
     /// </summary>
     public void send_emoji17 () {
        byte evCode = 16;
        object[] content = new object[] {
            "17"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 18, the last number shown on rcv_emoji_msg, using emoji[17].
     /// </summary>
     public void send_emoji18 () {
        byte evCode = 16;
        object[] content = new object[] {
            "18"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 19, the first number that emoji_rcv sends to rcv_emoji instead, using emoji[18].
     /// rcv_emoji has its own timer, so it can show alongside an emoji from 1 to 18.
     /// </summary>
     public void send_emoji19 () {
        byte evCode = 16;
        object[] content = new object[] {
            "19"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 20, shown on rcv_emoji using emoji[19].
     /// </summary>
     public void send_emoji20 () {
        byte evCode = 16;
        object[] content = new object[] {
            "20"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 21, shown on rcv_emoji using emoji[20].
     /// </summary>
     public void send_emoji21 () {
        byte evCode = 16;
        object[] content = new object[] {
            "21"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 22, shown on rcv_emoji using emoji[21].
     /// </summary>
     public void send_emoji22 () {
        byte evCode = 16;
        object[] content = new object[] {
            "22"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 23, shown on rcv_emoji using emoji[22].
     /// </summary>
     public void send_emoji23 () {
        byte evCode = 16;
        object[] content = new object[] {
            "23"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

     /// <summary>
     /// Emoji 24, the highest number emoji_rcv accepts, shown on rcv_emoji using emoji[23].
     /// </summary>
     public void send_emoji24 () {
        byte evCode = 16;
        object[] content = new object[] {
            "24"
        };
        RaiseEventOptions rc = new RaiseEventOptions ();
        rc.Receivers = ReceiverGroup.Others;
        SendOptions so = new SendOptions ();
        so.Reliability = true;
        PhotonNetwork.RaiseEvent (evCode, content, rc, so);
        chat_system.SetActive (false);
        emoji_system.SetActive (false);

    }

    /// <summary>
    /// Called with the text of an event 15. Stopping the previous timer before starting a new one
    /// keeps a newer message up for a full five seconds. With messages at 0 s and 3 s, the old
    /// timer would otherwise hide the panel at 5 s, only 2 s after the second message arrived; with
    /// the stop, the panel hides at 8 s.
    /// </summary>
    public void msg_rcv (string received) {
        Sound.bpop_up();
        msg_txt.text = received;
        if (msg_shown != null) StopCoroutine (msg_shown);
        msg_shown = StartCoroutine (show_msg ());
    }

    /// <summary>
    /// Called with the string of an event 16. The sound plays before parsing, so a number outside 1
    /// to 24 still makes a sound but shows nothing, and a non-integer string makes int.Parse throw
    /// after the sound. For example, "7" sets rcv_emoji_msg to emoji[6], and "21" sets rcv_emoji to
    /// emoji[20].
    /// </summary>
    public void emoji_rcv (string received) {
        Sound.bpop_up();
        int emoji_no = int.Parse (received);
        // Numbers 1 to 18 go to rcv_emoji_msg, and its own timer restarts the same way as in
        // msg_rcv.
        if (emoji_no > 0 && emoji_no <= 18) {
            rcv_emoji_msg.GetComponent<Image> ().sprite = emoji[emoji_no - 1];
            if (emoji_msg_shown != null) StopCoroutine (emoji_msg_shown);
            emoji_msg_shown = StartCoroutine (show_msg_emoji ());
        }
         // Numbers 19 to 24 go to rcv_emoji. The two ranges don't overlap, so at most one branch
         // runs.
         if (emoji_no > 18 && emoji_no <= 24) {
            rcv_emoji.GetComponent<Image> ().sprite = emoji[emoji_no - 1];
            if (emoji_shown != null) StopCoroutine (emoji_shown);
            emoji_shown = StartCoroutine (show_emoji ());
        }
    }

    /// <summary>
    /// Shows msg_holder, waits five seconds of scaled game time, then hides it. A stopped run
    /// leaves the panel active until the run that replaced it hides it.
    /// </summary>
    IEnumerator show_msg () {
        msg_holder.SetActive (true);
        yield return new WaitForSeconds (5);
        msg_holder.SetActive (false);
    }

    /// <summary>
    /// Same five-second show and hide for the emoji display used by numbers 1 to 18.
    /// </summary>
    IEnumerator show_msg_emoji () {
        rcv_emoji_msg.SetActive (true);
        yield return new WaitForSeconds (5);
        rcv_emoji_msg.SetActive (false);
    }

     /// <summary>
     /// Same five-second show and hide for the emoji display used by numbers 19 to 24.
     /// </summary>
     IEnumerator show_emoji () {
        rcv_emoji.SetActive (true);
        yield return new WaitForSeconds (5);
        rcv_emoji.SetActive (false);
    }

}

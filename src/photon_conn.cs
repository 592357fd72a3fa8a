/*
 * Runs the private two-player room flow on Photon. Start connects, then create_room or join_submit
 * puts the player in a room, and OnJoinedRoom picks the creator or joiner path from join_status.
 * The creator's room name is a random code shown on screen and shareable through the Android share
 * sheet, and the joiner types that code in. Once both players are in, the two sides exchange
 * names, ids and later game signals as Photon events with numeric codes, each sent reliably to the
 * other players only. The other player leaving, closing the game or going back all return to the
 * prize_open scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class photon_conn : MonoBehaviourPunCallbacks
{

    public GameObject loading;
    public GameObject pop;
    public GameObject create_pop_up;
    public GameObject join_final_pop_up;
    public Text room_code;
    public Text pop_text;
    public Text player1;
    public Text player2;
    public Text jplayer1;
    public InputField enter_room_code;

    /// <summary>
    /// This is the room name chosen by create_room. It stays 0 until create_room runs, and that 0
    /// is what the share text would show.
    /// </summary>
    private int code_room;
    /// <summary>
    /// Chooses the OnJoinedRoom branch: true means joiner, false means creator. Start seeds it from
    /// c_j_s.joinstatus, OnConnectedToMaster sets it true, and create_room and OnJoinRandomFailed
    /// set it false, so whichever of these runs last before a room is entered decides.
    /// </summary>
    private bool join_status;

    free_chose_color Free_Chose_Color;
    /// <summary>
    /// Finds the scene's free_chose_color so game_start can call play on it. If the scene has none,
    /// the field stays null.
    /// </summary>
    private void Awake()
    {
        Free_Chose_Color = FindObjectOfType<free_chose_color>();
    }
    // Start the connection to the photon server
    void Start()
    {
        join_status = c_j_s.joinstatus;
        create_pop_up.SetActive(false);
        join_final_pop_up.SetActive(false);
        player1.text = player_data.player_name;
        jplayer1.text = player_data.player_name;
        // Pins the server region in the shared Photon settings and then connects. The loading
        // overlay stays up until OnConnectedToMaster hides it.
        PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = "in";
        PhotonNetwork.ConnectUsingSettings();
        loading.SetActive(true);
    }

    public override void OnJoinedRoom()
    {



        Debug.Log(PhotonNetwork.CountOfPlayersInRooms);
        // On the joiner path, game_controller.master becomes 0 and event 3 carries this player's
        // name and id to the creator. On the creator path, master becomes 1 and the room code is
        // shown while waiting for the other player.
        if (join_status == true)
        {

            game_controller.master = 0;
            loading.SetActive(false);
            join_final_pop_up.SetActive(true);
            object[] origValues = new object[] { player_data.player_name, player_data.player_id };
            byte eventCode = 3;
            RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
            SendOptions sendOptions = new SendOptions { Reliability = true };
            PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
        }
        else
        {
            game_controller.master = 1;
            loading.SetActive(false);
            player2.text = "Waiting For Other Player";
            create_pop_up.SetActive(true);

            room_code.text = code_room.ToString();
        }



    }
    // Function to create room with 2 players
    public void create_room()
    {


        // Adds the two coin balances stored as strings in PlayerPrefs and compares the sum with
        // the stake in player_status.coin. For example, 30 special plus 20 bonus allows a stake of
        // 50 but not 60. int.Parse throws if either stored value is not a whole number.
        if (((int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_bonus_coin")))) >= player_status.coin)
        {
            loading.SetActive(true);
            join_status = false;
            // Random.Range with int bounds excludes the upper bound, so codes run from 1000000 to
            // 9999998 and always have seven digits.
            code_room = Random.Range(1000000, 9999999);
            RoomOptions room_option = new RoomOptions { IsVisible = true, MaxPlayers = 2, CustomRoomPropertiesForLobby = new string[] { "coin", "ai" } };
            // The stake is published as the room property "coin" and listed for the lobby together
            // with "ai", which is not given a value here.
            room_option.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "coin", player_status.coin } };
            PhotonNetwork.CreateRoom(code_room.ToString(), room_option, TypedLobby.Default, null);
        }
        else
        {
            pop_text.text = "You Don't Enough coin";
            pop.SetActive(true);
        }
    }
    // Function to join room
    public void join_room()
    {
        // Only marks the next room entered as a join; the join itself happens in join_submit with
        // the typed code.
        join_status = true;
    }


    // Joining the room by using room code
    public void join_submit()
    {
        loading.SetActive(true);
        Debug.Log(enter_room_code.text);
        // The typed text is used unchanged as the room name. A name that matches no open room ends
        // in OnJoinRoomFailed.
        PhotonNetwork.JoinRoom(enter_room_code.text);

    }
    public override void OnJoinRoomFailed(short returnCode, string message)
    {
        loading.SetActive(false);
        pop.SetActive(true);
        pop_text.text = "Something Went Wrong Please try again later";
    }
    public override void OnConnectedToMaster()
    {
        loading.SetActive(false);
        // Every connection to the master server sets join_status back to true, overriding the
        // value Start read. create_room therefore has to set it to false again before creating a
        // room.
        join_status = true;
    }
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        // Setting join_status to false makes the room created here take the creator branch of
        // OnJoinedRoom. The room gets a fixed name and a "map" property of 1.
        join_status = false;
        RoomOptions room_option = new RoomOptions { IsVisible = true, MaxPlayers = 2, CustomRoomPropertiesForLobby = new string[] { "map", "ai" } };
        room_option.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "map", 1 } };
        PhotonNetwork.CreateRoom("ghfgh", room_option, TypedLobby.Default, null);
    }
    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        loading.SetActive(false);
        pop.SetActive(true);
        pop_text.text = "Something Went Wrong Please try again later";

    }
    /// <summary>
    /// Photon calls this on players already in the room when someone new enters. The creator
    /// therefore answers the joiner's event 3 with event 2, carrying its own name and id.
    /// </summary>
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        object[] origValues = new object[] { player_data.player_name, player_data.player_id };
        byte eventCode = 2;
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);

    }
    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        // The other player leaving ends the session for this player as well.
        SceneManager.LoadScene("prize_open");
    }

    /// <summary>
    /// Sends event 6 to the other side and then starts play locally through free_chose_color.
    /// </summary>
    public void game_start()
    {
        byte eventCode = 6;
        object[] origValues = new object[] { "1" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
        Free_Chose_Color.play();
    }

    // Function to close the game
    public void game_close()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("prize_open");
    }


    /// <summary>
    /// Sends this player's stake to the others as event 4.
    /// </summary>
    public void coin_send()
    {


        byte eventCode = 4;
        object[] origValues = new object[] { player_status.coin };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
    }

    public void coin_verify()
    {
        byte eventCode = 5;
        object[] origValues = new object[] { "1" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
    }

    public void back()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("prize_open");
    }
    public void coin_chk()
    {
        // Uses the same balance test as create_room; event 5 is sent only when the test passes.
        if (((int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_bonus_coin")))) >= player_status.coin)
        {

            coin_verify();

        }
        else
        {
            pop_text.text = "You Don't Enough coin";
            pop.SetActive(true);
        }
    }

    /// <summary>
    /// The rolled number travels as a string under event 7, so the receiving side gets text rather
    /// than an int.
    /// </summary>
    public void dice_number_send(int number)
    {
        byte eventCode = 7;
        object[] origValues = new object[] { number.ToString() };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
    }

    public void send_turn()
    {

        byte eventCode = 8;
        object[] origValues = new object[] { "1" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
    }
    public void share()
    {
        StartCoroutine(ShareTextInAnroid());
    }

    /// <summary>
    /// OnApplicationFocus keeps this flag current, and ShareTextInAnroid waits until it is true
    /// again after the share sheet closes.
    /// </summary>
    bool isFocus = false;
    bool isProcessing = false;

    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }

    public IEnumerator ShareTextInAnroid()
    {

        string Subject = "Your friend " + player_data.player_name + " have invited you";
        // The message includes the stake and code_room, so sharing before create_room has run
        // sends the code 0.
        string Content = "Your friend " + player_data.player_name + " have invited you to play Ludo in a private room on REAL LUDO KING.\n Bet COIN " + player_status.coin + ". Please enter this code " + code_room + " to join yourfriend at REAL LUDO KING";
        isProcessing = true;
        // The intent is built only outside the editor; in the editor the coroutine only waits for
        // focus.
        if (!Application.isEditor)
        {
            //create intent
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Content);

            //start Activity
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // createChooser wraps the ACTION_SEND intent so the user picks the receiving app, and
            // the string given is the chooser's title.
            AndroidJavaObject JavaObject = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "JOIN PRIVATE ROOM");
            currentActivity.Call("startActivity", JavaObject);
        }

        // Holds the coroutine until the app is focused again, then clears isProcessing.
        yield return new WaitUntil(() => isFocus);
        isProcessing = false;
    }

}

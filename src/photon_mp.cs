/*
 * Pairs the player into a random two-player Photon room by stake and falls back to a bot game when
 * no opponent turns up. After Start connects, OnConnectedToMaster unlocks join_room. Update calls
 * join_room every frame while the static callfrom flag is set. join_room asks for a room whose
 * "lvl" equals player_status.coin, and if none is found this player creates one. The creator waits
 * about five seconds for an opponent before disconnecting and calling bot_assign, and a failed
 * create calls bot_assign at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class photon_mp : MonoBehaviourPunCallbacks
{
	bool join_status;
	free_chose_color Free_Chose_Color;
	private void Awake ()
	{
		Free_Chose_Color = FindObjectOfType<free_chose_color> ();

	}
	void Start () 
	{
		PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = "in";
		PhotonNetwork.ConnectUsingSettings ();
	}

	public override void OnJoinedRoom()
	{
		Debug.Log(PhotonNetwork.CountOfPlayersInRooms);
		if (join_status == true) {

			byte eventCode = 3;
			object[] origValues = new object[] { player_data.player_name};
			RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
			SendOptions sendOptions = new SendOptions { Reliability = true };
			PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);

		} else {
			game_controller.master = 1;

			StartCoroutine (wait_for_other ());
		} 
	}

	public override void OnConnectedToMaster()
	{
		// Clearing this flag is what lets join_room proceed; until the first connection it is true
		// and join_room does nothing.
		master_connection_status = false;

	}
	/// <summary>
	/// Set from outside this class. Update keeps calling join_room until join_room actually runs
	/// and clears the flag, so a request made before the connection is ready waits for it.
	/// </summary>
	public static bool callfrom;
	void Update ()
	{
		if (callfrom)
		{
			join_room ();
		}
	}
	bool master_connection_status=true;
	public void join_room()
	{

		if (master_connection_status == false) {
			callfrom = false;
			join_status = true;
			ExitGames.Client.Photon.Hashtable custom = new ExitGames.Client.Photon.Hashtable {{"lvl", player_status.coin}};
			// The second argument limits matches to rooms with a maximum of 2 players.
			PhotonNetwork.JoinRandomRoom(custom, 2);
		}
	}


	public override void OnJoinRandomFailed(short returnCode, string message)
	{
		join_status = false;
		RoomOptions room_option = new RoomOptions { IsVisible = true, MaxPlayers = 2, CustomRoomPropertiesForLobby= new string[] { "lvl", "ai" } };
		room_option.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "lvl", player_status.coin} };
		// The room name is a random number from 0 to 9998, so two creators can pick the same name.
		// That case ends in OnCreateRoomFailed and a bot game.
		PhotonNetwork.CreateRoom (UnityEngine.Random.Range(0,9999).ToString(), room_option,TypedLobby.Default, null);
	}

	public override void OnCreateRoomFailed(short returnCode, string message)
	{
		Free_Chose_Color.bot_assign ();
	}

	public override void OnPlayerEnteredRoom(Player newPlayer)
	{
		// Stopping the coroutines cancels wait_for_other, so the bot fallback does not fire once a
		// real opponent has arrived.
		StopAllCoroutines ();
		byte eventCode = 2;
		object[] origValues = new object[] { player_data.player_name};
		RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
		SendOptions sendOptions = new SendOptions { Reliability = true };
		PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);

	}

	public override void OnPlayerLeftRoom(Player otherPlayer)
	{
		SceneManager.LoadScene ("prize_open");
	}


	IEnumerator wait_for_other()
	{

		yield return new WaitForSeconds (5.15f);
		// Disconnects first so the bot game runs without the open room.
		PhotonNetwork.Disconnect ();
		Free_Chose_Color.bot_assign ();

	}
	public void wait()
	{

		StartCoroutine (wait_for_start ());
	}
	IEnumerator wait_for_start()
	{
		yield return new WaitForSeconds (4.15f);

		byte eventCode = 6;
		object[] origValues = new object[] { "1"};
		// Unlike in photon_conn, event 6 here goes to all receivers including the sender, and only
		// after a 4.15-second delay.
		RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.All};
		SendOptions sendOptions = new SendOptions { Reliability = true };
		PhotonNetwork.RaiseEvent(eventCode, origValues, raiseEventOptions, sendOptions);
	}

}

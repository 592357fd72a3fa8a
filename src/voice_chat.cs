/*
 * Spawns sound_prefab over the Photon network at the camera position when the scene starts. It
 * also switches all game audio between full volume and mute, showing the matching on or off icon.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;


public class voice_chat : MonoBehaviour {

	public GameObject sound_prefab,camera;
	public GameObject sound_on, sound_off;
	// Use this for initialization
	void Start () 
	{
		sound_off.SetActive (false);
		sound_on.SetActive (true);
		AudioListener.volume=1;
		// PhotonNetwork.Instantiate loads the prefab by its name, so sound_prefab has to be
		// findable under that name in a Resources folder.
		PhotonNetwork.Instantiate(sound_prefab.name,camera.transform.position,Quaternion.identity,0);


	}
	public void s_onn ()
	{
		sound_off.SetActive (false);
		sound_on.SetActive (true);
		AudioListener.volume = 1;

	}
	public void s_off()
	{
		sound_off.SetActive (true);
		sound_on.SetActive (false);
		AudioListener.volume = 0;

	}

}

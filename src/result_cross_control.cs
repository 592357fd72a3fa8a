/*
 * Hides the cross object when the scene starts and shows it after seven seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class result_cross_control : MonoBehaviour {
	public GameObject cross;
	void Start ()
	{
		cross.SetActive (false);
		StartCoroutine (wait());
	}
	IEnumerator wait ()
	{
		yield return new WaitForSeconds (7f);
		cross.SetActive (true);




	}
}

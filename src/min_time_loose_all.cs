/*
 * Uses the same focus timing as min_time_loose and shares its "min_time" PlayerPrefs key, but with
 * a 30-second limit and no network event. Past the limit, only this device shows game over, and
 * the result scene loads after four seconds.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class min_time_loose_all : MonoBehaviour
{
    [SerializeField]
    private GameObject crossvv,game_over,loading;

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            var left_at = Convert.ToDateTime(PlayerPrefs.GetString("min_time", DateTime.Now.ToString()));
            var now = DateTime.Now;

            long now_seconds = now.Ticks / TimeSpan.TicksPerSecond;
            long left_seconds = left_at.Ticks / TimeSpan.TicksPerSecond;

            // For example, being away 31 s ends the match, and 30 s does not.
            if (now_seconds - left_seconds > 30)
            {

                crossvv.SetActive(false);
                game_over.SetActive(true);
                StartCoroutine(wait());
            }
            else
            {

                Debug.Log("that's ok");
            }
        }
        else
        {
            PlayerPrefs.SetString("min_time", DateTime.Now.ToString());
        }
    }

    IEnumerator wait()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(4f);
        parent_pot.win_safe = 1;
        parent_pot.player_win = 0;
        SceneManager.LoadScene("result");
    }
}

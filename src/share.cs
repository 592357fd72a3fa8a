/*
 * Opens the Android share sheet with a referral invitation that carries the player's referral
 * code. Further shares are blocked until the app has focus again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class share : MonoBehaviour
{
    bool isFocus = false;
    /// <summary>
    /// True while a share is pending; ShareText ignores calls until the coroutine clears it.
    /// </summary>
    bool isProcessing = false;

    // Use this for initialization
    void Start()
    {


    }
    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }

    public void ShareText()
    {
        if (!isProcessing)
        {

            StartCoroutine(ShareTextInAnroid());

        }
    }

    public IEnumerator ShareTextInAnroid()
    {
        string Subject = "Play Real Ludo King Game and earn 1000 - 5000 rupees daily";

        // The referral code appears twice in the message, once in the middle and once at the end.
        string Content = "Hi, I am using Real Ludo King gaming APP and earning 1000 - 5000 rupees daily by playing online LUDO game.\n\n\n" +
            "Join Real Ludo King using my Referral Code - " + player_data.reffer_id +
            "\n\n\nand Earn 5 Rupees per each Successful Referral,and also win fabulous gifts and Prizes by Referring more and more friends to Real Ludo King." +
            "\n\n\nDownload Real Ludo King APP - http://game-download.example" +
            "\n\n\nDon't forget to enter my Referral code-" + player_data.reffer_id + "";

        isProcessing = true;

        // Outside the editor the intent is built and launched. In the editor it is skipped, but
        // isProcessing still clears once the app has focus.
        if (!Application.isEditor)
        {
            //create intent
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), Subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), Content);

            //launch Activity
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // createChooser lets the user pick the receiving app, and the second argument is the
            // chooser's title.
            AndroidJavaObject JavaObject = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your high score");
            currentActivity.Call("startActivity", JavaObject);
        }

        // OnApplicationFocus sets isFocus to true when the app returns from the share sheet. Until
        // then, any further ShareText calls are ignored.
        yield return new WaitUntil(() => isFocus);
        isProcessing = false;
    }



}

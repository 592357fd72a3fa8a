// Stand-in for the in-app browser plug-in (component UniWebView): done() loads the game's web.url
// with a plain GET (through the same proxy as every web request) and keeps the URL and the page it
// got; both are shown through Runtime.output ("web view: <url>", then the page's text once it has
// arrived).
using System;
using UnityEngine;
using UnityEngine.Networking;

public class UniWebView : MonoBehaviour
{
    public string url;
    public string page;
    UnityWebRequest request;
    UnityWebRequestAsyncOperation loading;

    public void done()
    {
        url = (string)Type.GetType("web, Game")?.GetField("url")?.GetValue(null);
        page = null;
        Runtime.output("web view: " + url);
        request = UnityWebRequest.Get(url);
        loading = request.SendWebRequest();
    }

    // The request runs in the background (counted as pending); its page is taken on a later frame.
    void Update()
    {
        if (loading == null || !loading.isDone) return;
        loading = null;
        page = request.error == null ? request.downloadHandler.text : "";
        Runtime.output(request.error == null ? page : "web view error: " + request.error);
    }
}

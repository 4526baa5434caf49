using System;
using System.Collections;
using Common.Base;
using UnityEngine;

/// <summary>What a GET brought back: Result is the body, or null when the request failed.</summary>
public class HttpPackage
{
    public string Url;
    public string Result;
}

/// <summary>The game's small HTTP helper: a GET whose answer reaches the callback on the main loop.
/// Requests go to the game server's host (GlobalConfig.LoginServerIpv4, from Config/GameConfig.txt), never to the host the url names.</summary>
public class HttpRequest : MonoSingleton<HttpRequest>
{
    public void HttpGetStr(string url, Callback<HttpPackage> callback)
    {
        StartCoroutine(Get(url, callback));
    }

    private IEnumerator Get(string url, Callback<HttpPackage> callback)
    {
        UriBuilder local = new UriBuilder(url) { Host = Singleton<GlobalConfig>.GetInstance().LoginServerIpv4 };
        WWW www = new WWW(local.Uri.ToString());
        yield return www;
        callback(new HttpPackage { Url = url, Result = string.IsNullOrEmpty(www.error) ? www.text : null });
    }
}

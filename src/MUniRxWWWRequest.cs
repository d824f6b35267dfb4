using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Text requests to the game's server, kept across scenes; the answer comes back on the main thread.
/// </summary>
public class MUniRxWWWRequest : MonoBehaviour
{
    public static MUniRxWWWRequest Instance { get; private set; }

    public static void AutoInit()
    {
        if (Instance != null)
        {
            return;
        }
        GameObject go = new GameObject("MUniRxWWWRequest");
        DontDestroyOnLoad(go);
        Instance = go.AddComponent<MUniRxWWWRequest>();
    }

    /// <summary>
    /// Calls back with the body and true, or with the error and false.
    /// </summary>
    public void GetWWW(string url, Action<string, bool> callback)
    {
        StartCoroutine(Get(url, callback));
    }

    private IEnumerator Get(string url, Action<string, bool> callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        if (request.isHttpError || request.isNetworkError)
        {
            callback(request.error, false);
        }
        else
        {
            callback(request.downloadHandler.text, true);
        }
    }
}

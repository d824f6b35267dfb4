/*
 * Fades the splash image in and then loads the Main scene. Start hides the image and text, Invoke
 * starts StartAnim half a second later, and the image fade's completion calls LoadMain, which
 * loads the scene one second later. Get is a separate coroutine that downloads JSON into
 * SplashInfo and stores its paramValue in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    public Image image;
    public Text text;

    private bool isShowText = false;
    public float time = 2;

    public void Start()
    {
        image.color = new Color(1, 1, 1, 0);
        text.color = Color.clear;

        // Invoke looks methods up by string name, so renaming StartAnim or LoadScene silently
        // stops the chain. With time at 2, the scene loads about 3.5 seconds after Start.
        Invoke("StartAnim",0.5f);
    }
    public void StartAnim()
    {
        image.DOColor(Color.white, time).OnComplete(LoadMain);
        text.DOColor(Color.black, time);
        if (isShowText)
        {
            text.gameObject.SetActive(true);
        }
        else
        {
            text.gameObject.SetActive(false);
        }
    }

    public void LoadMain()
    {
        Invoke("LoadScene",1);
    }

    public void LoadScene()
    {
        SceneManager.Instance.LoadScene("Main");
    }
    IEnumerator Get()
    {
        // The coroutine waits on the request, logs HTTP or network errors, and otherwise parses
        // the body. A body that does not map to SplashInfo is caught and logged, and PlayerPrefs
        // is then left unchanged.
        string url = Url.CheckUrl;
        UnityWebRequest webRequest= UnityWebRequest.Get(url);

        // Wait for the request to complete.
        yield return  webRequest.SendWebRequest();

        // Check for errors.
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            string text = webRequest.downloadHandler.text;
            try
            {
                SplashInfo sp = JsonMapper.ToObject<SplashInfo>(text);
                PlayerPrefs.SetString("SplashKey",sp.paramValue);
            }
            catch
            {
                Debug.Log("获取链接参数出错");
            }
        }
    }
}

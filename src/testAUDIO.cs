/*
 * Speaks every string in vs through RTVoice with the "cn" culture voice, starting one string every
 * two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Demo;
using Crosstales.RTVoice.Model;
using UnityEngine;
using UnityEngine.UI;

public class testAUDIO : MonoBehaviour
{
    public Voice SpeakerVoice;
    public AudioSource Audio;
    public Button button;
    public List<string> vs = new List<string>();
    void Start()
    {
        button.onClick.AddListener(readvoice);
    }
    public void readvoice()
    {
        // Each click starts its own coroutine, so clicking again while reading runs a second pass
        // alongside the first.
        StartCoroutine(enumerator());
    }

    IEnumerator enumerator()
    {
        for (int i = 0; i < vs.Count; i++)
        {
            Speaker.Speak(vs[i], Audio, Speaker.VoiceForCulture("cn"), true, rate: 1, volume: GUISpeech.Volume, pitch: 1);
            yield return new WaitForSeconds(2);
        }
        
    }
}

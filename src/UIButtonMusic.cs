/*
 * Plays the button click sound on each click of the Button on the same GameObject, if there is
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonMusic : MonoBehaviour
{
    private void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(PlayMusic);
        }
    }

    public void PlayMusic()
    {
        AudioController.Play("功能按钮点击");

        
    }
}

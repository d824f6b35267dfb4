using UniRx;
using UnityEngine;

/// <summary>
/// Tells whether the game runs in the foreground; it stops while the application is paused.
/// </summary>
public class ListenGameRunState : MonoBehaviour
{
    public static ReactiveProperty<bool> GameStatue_RunForward = new ReactiveProperty<bool>(true);

    private static ListenGameRunState instance;

    public static void AutoInit()
    {
        if (instance != null)
        {
            return;
        }
        GameObject go = new GameObject("ListenGameRunState");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<ListenGameRunState>();
    }

    private void OnApplicationPause(bool pause)
    {
        GameStatue_RunForward.Value = !pause;
    }
}

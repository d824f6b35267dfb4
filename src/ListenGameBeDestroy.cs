using UniRx;
using UnityEngine;

/// <summary>
/// Tells when the game is going away: the application quits or the listener is destroyed.
/// </summary>
public class ListenGameBeDestroy : MonoBehaviour
{
    public static ReactiveProperty<bool> GameIsBeDestroy = new ReactiveProperty<bool>(false);

    private static ListenGameBeDestroy instance;

    public static void AutoInit()
    {
        if (instance != null)
        {
            return;
        }
        GameObject go = new GameObject("ListenGameBeDestroy");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<ListenGameBeDestroy>();
    }

    private void OnApplicationQuit()
    {
        GameIsBeDestroy.Value = true;
    }

    private void OnDestroy()
    {
        GameIsBeDestroy.Value = true;
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Opens, finds and refreshes the panels. Each panel is the prefab Resources/UI/{class name}, made once
/// under the UI root and kept: GetBase makes it hidden, Show brings it to the front and shows it.
/// </summary>
public class UIManager
{
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    private readonly Dictionary<Type, UIBase> panels = new Dictionary<Type, UIBase>();
    private Transform root;

    public T GetBase<T>() where T : UIBase
    {
        UIBase panel;
        if (panels.TryGetValue(typeof(T), out panel) && panel != null)
        {
            return (T)panel;
        }
        // The UI root belongs to the scene, so a new scene gets new panels.
        if (root == null)
        {
            root = new GameObject("Canvas").transform;
        }
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("UI/" + typeof(T).Name), root);
        go.name = typeof(T).Name;
        go.SetActive(false);
        T created = go.GetComponent<T>();
        panels[typeof(T)] = created;
        return created;
    }

    public void Show<T>() where T : UIBase
    {
        T panel = GetBase<T>();
        panel.transform.SetAsLastSibling();
        panel.Show();
    }

    /// <summary>
    /// Refreshes the panel if it has been made; a panel never opened has nothing to refresh.
    /// </summary>
    public void Refresh<T>() where T : UIBase
    {
        UIBase panel;
        if (panels.TryGetValue(typeof(T), out panel) && panel != null)
        {
            panel.Refresh();
        }
    }

    /// <summary>
    /// Every button under the panel plays the click sound.
    /// </summary>
    public void ButtonAddSound(Transform panel)
    {
        foreach (Button button in panel.GetComponentsInChildren<Button>(true))
        {
            if (button.GetComponents<UIButtonMusic>().Length == 0)
            {
                button.gameObject.AddComponent<UIButtonMusic>();
            }
        }
    }
}

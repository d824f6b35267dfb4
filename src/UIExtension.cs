using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shortcuts for the UI parts of a node.
/// </summary>
public static class UIExtension
{
    /// <summary>
    /// Shows the node through its CanvasGroup: visible and clickable.
    /// </summary>
    public static void ShowCanvasGroup(this Transform trans)
    {
        CanvasGroup group = trans.GetComponent<CanvasGroup>();
        group.alpha = 1;
        group.interactable = true;
        group.blocksRaycasts = true;
    }

    /// <summary>
    /// Hides the node through its CanvasGroup, keeping it active.
    /// </summary>
    public static void HideCanvasGroup(this Transform trans)
    {
        CanvasGroup group = trans.GetComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    public static Text GetText(this Transform trans)
    {
        return trans.GetComponent<Text>();
    }

    public static Image GetImage(this Transform trans)
    {
        return trans.GetComponent<Image>();
    }

    public static Button GetButton(this Transform trans)
    {
        return trans.GetComponent<Button>();
    }

    public static void SetImage(this Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }
}

/*
 * Base panel that the UI manager shows and hides. Pop-up panels, and any object named
 * ZeroLotteryPanel, play Open or Close on their first child's Animator. Every Hide also refreshes
 * the MainPanel.
 */
using UnityEngine;
using DG.Tweening;
public class UIBase : MonoBehaviour
{
    public UIType type;
    public virtual void Show()
    {
        gameObject.SetActive(true);
        if (type == UIType.PopUp|| gameObject.transform.name == "ZeroLotteryPanel")
        {
            // This assumes the first child has an Animator with an Open state.
            gameObject.transform.GetChild(0).GetComponent<Animator>().Play("Open");
        }
    }

    public virtual void Refresh()
    {
        
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        if (type == UIType.PopUp || gameObject.transform.name == "ZeroLotteryPanel")
        {
            gameObject.transform.GetChild(0).GetComponent<Animator>().Play("Close");
        }
        // Refreshing MainPanel after any panel hides lets it pick up changes made while the other
        // panel was open.
        UIManager.Instance.Refresh<MainPanel>();
    }
}

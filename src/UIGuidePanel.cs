/*
 * New-player guide overlay: a GuideView highlight over a target rect, plus a finger that moves
 * back and forth in a loop. ShowGuideView and ShowGuideViewLeftUp show the panel and activate the
 * view, and CloseGuideView hides both. The finger is controlled separately by StartFingerAnim and
 * CloseFingerAnim, so callers have to close both.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导界面
/// </summary>
public class UIGuidePanel : UIBase
{
    public GuideView guideView;
    public Image finger;
    public Tween tween;
    public Text tipTF;
    public Button bgBtn;

    public void Awake()
    {
        // Passing true finds the GuideView even while it is inactive.
        guideView = GetComponentInChildren<GuideView>(true);
        bgBtn.gameObject.SetActive(false);
    }

    public void ShowGuideView(RectTransform rect, string p,Vector2 num )
    {


        Show();
        guideView.gameObject.SetActive(true);
        guideView.SetTargetRect(rect);

        // num is the tip text's anchored position relative to its anchors, not a screen position.
        tipTF.GetComponent<RectTransform>().anchoredPosition =num;
        
        tipTF.text = p;
    }

    public void ShowGuideViewLeftUp(RectTransform rect)
    {
        Show();

        guideView.gameObject.SetActive(true);
        guideView.SetTargetRectLeftUp(rect);
    }
    /// <summary>
    /// 关闭引导界面
    /// </summary>
    public void CloseGuideView()
    {
        Hide();

        guideView.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放手指动画
    /// </summary>
    public void StartFingerAnim(Transform transform, Vector3 offset = default)
    {
        StartFingerAnim(transform.position, offset);
    }

    /// <summary>
    /// 播放手指动画
    /// </summary>
    public void StartFingerAnim(Vector3 pos, Vector3 offset = default)
    {
        finger.gameObject.SetActive(true);

        finger.transform.position = pos + offset;

        // The old tween is killed first, otherwise two endless loops would fight over the finger's
        // position.
        if (tween != null)
        {
            tween.Kill();
        }
        // Moves 0.2 right and 0.2 down in world units over 0.5 seconds. A loop count of -1 with
        // Yoyo bounces it forever.
        tween = finger.transform.DOMove(finger.transform.position + new Vector3(0.2f, -0.2f), 0.5f).SetLoops(-1, LoopType.Yoyo);

    }

    /// <summary>
    /// 关闭手指动作
    /// </summary>
    public void CloseFingerAnim()
    {
        // Returns early if the finger is already hidden, which leaves any tween untouched.
        if (!finger.gameObject.activeSelf)
        {
            return;
        }

        finger.gameObject.SetActive(false);
        if (tween != null)
        {
            tween.Kill();
        }


    }
}

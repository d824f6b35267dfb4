/*
 * Drives a guide overlay whose material cuts a rectangular hole around a target control, with a
 * blinking frame on top. The raycast filter lets clicks through only inside the target, so the
 * guided control stays usable while the rest is blocked.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;


public class GuideView : MonoBehaviour, ICanvasRaycastFilter
{
    public Image im;
    public RectTransform rect;
    public Image flash;

    public void Awake()
    {
        im = GetComponent<Image>();
        flash.DOColor(new Color(1, 1, 1, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void SetPos(Vector2 center)
    {
        im.material.SetVector("_Center", center);

        flash.transform.localPosition = new Vector2(center.x, center.y);
    }

    public void SetSize(Vector2 size)
    {
        im.material.SetVector("_RectangleSize", new Vector4(Screen.width, Screen.height, 0, 0));
        // The hole starts at screen size and shrinks over 0.5 s to half the target size, as the
        // shader takes half extents; SetUpdate(true) keeps it running at timeScale 0. A 200×100
        // target ends at (100, 50) with a 234×134 frame.
        im.material.DOVector(new Vector4(size.x / 2, size.y / 2, 0, 0), "_RectangleSize", 0.5f).SetUpdate(true);

        flash.rectTransform.sizeDelta = new Vector2(size.x + 34, size.y + 34);
    }

    public void SetTargetRect(RectTransform rect)
    {
        this.rect = rect;
        SetPos(UIRoot.WorldToUGUI(rect.transform.position));
        SetSize(rect.sizeDelta);
    }
    public void SetTargetRectLeftUp(RectTransform rect)
    {
        this.rect = rect;
        SetPos(UIRoot.WorldToUGUI(rect.transform.position)-new Vector2(0,rect.rect.height/2));
        SetSize(rect.sizeDelta);
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (null == rect)
        {
            return true;
        }
        // Returning false inside the target lets the click reach the control beneath; with no
        // target every point is caught by the overlay.
        return !RectTransformUtility.RectangleContainsScreenPoint(rect, sp, eventCamera);
    }

}

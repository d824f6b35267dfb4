using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The turntable's spin: six slots of 60 degrees, slot 0 at the top.
/// </summary>
public static class TurntableExtension
{
    private const int SlotCount = 6;
    private const int Rounds = 5;

    /// <summary>
    /// After the delay, turns the wheel for the given seconds, several full rounds and then on to the
    /// chosen slot, and calls back when it stops.
    /// </summary>
    public static void StartTurn(this RectTransform turntable, float delay, float duration, bool clockwise, int selectIndex, Action onComplete)
    {
        float angle = 360f * Rounds + selectIndex * 360f / SlotCount;
        turntable.DORotate(new Vector3(0, 0, clockwise ? -angle : angle), duration, RotateMode.FastBeyond360)
            .SetDelay(delay)
            .SetEase(Ease.OutQuad)
            .OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            });
    }
}

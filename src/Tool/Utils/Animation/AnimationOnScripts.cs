/*
 * Animates a list of UI transforms as coins that burst out from a start point and fly to an end
 * point. It uses DOTween for the movement and a UniRx timer to stagger each coin's start. Both
 * overloads use the same static timings: a coin is placed at the start, moves to a random scatter
 * point, then moves to the end, where its scale is restored and the per-coin callback runs. The
 * completion callback runs once, when the coin with the highest index lands. The second overload
 * also spins each coin, can pause between the two legs, and reports the expected delay and total
 * duration through out parameters.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Tool.Utils.Animation
{
    public static class AnimationOnScripts
    {
        /// <summary>
        /// Duration in seconds of the first leg, from the start point to the scatter point.
        /// </summary>
        private static float OneMove=0.3f;
        /// <summary>
        /// Pause between the two legs in the second overload; at zero or below, the second leg
        /// follows at once. It is public and static, so a change affects every later call.
        /// </summary>
        public static float DelayTime = 0.5f;
        /// <summary>
        /// Duration in seconds of the second leg, from the scatter point to the end point.
        /// </summary>
        private static float TwoMove=.75f;
        /// <summary>
        /// Stagger between coins: coin i starts i × 0.03 seconds after the call, so 10 coins start
        /// over 0.27 seconds.
        /// </summary>
        private static float EveyrTimeDis =.03f;
        /// <summary>
        /// Target angle for the second overload's spin; with FastBeyond360 and a one-second tween
        /// this is one full turn about the Y axis per loop.
        /// </summary>
        private static Vector3 mrotation = new Vector3(0, -360);

        /// <summary>
        /// 飞金币动画,飞Sprite
        /// </summary>
        public static void CoinFlyAni_UI(List<Transform> mlist,Vector3 startPos, Vector3 endPos,Action<Transform> mtranCallback,Action onComplete) {
            for (int i = 0; i < mlist.Count; i++)
            {
                // Copies the loop index so each closure keeps its own coin's index for the
                // last-coin check; closures capturing i directly would share one variable.
                int j = i;
                Transform uicoin=mlist[j];
                // The scale is read when the call is made, before any tween, so it can be put back
                // when the coin lands.
                var defualtScale = uicoin.localScale;
                // Scatter point is chosen once per coin at call time, using integer ranges that
                // exclude the upper bound: -200 to 199 horizontally and -100 to 99 vertically
                // around the start.
                Vector3 pos = startPos + new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-100, 100), 0);
                Observable.Timer(TimeSpan.FromSeconds(i * EveyrTimeDis)).Subscribe(_ =>
                {
                    // The coin is snapped to the start only when its timer fires, so until then it
                    // stays where it was.
                    uicoin.position = startPos;
                    uicoin.DOMove(pos, OneMove).OnComplete(() =>
                    {
                        uicoin.DOMove(endPos, TwoMove).SetEase(Ease.InBack).OnComplete(()=> {
                            //在执行回调之前先重置动画
                            uicoin.localScale = defualtScale;
                            mtranCallback(uicoin);
                            // Only the last coin in the list triggers onComplete. All coins share
                            // the same timings and this one starts last, so it also lands last.
                            if (j== mlist.Count-1)
                            {
                                if (onComplete!=null)
                                {
                                    onComplete();
                                }
                            }
                        });
                    });
                });

            }
        }
        /// <summary>
        /// 飞金币动画，可以设置角度角度,飞Sprite
        /// </summary>
        public static void CoinFlyAni_UI(List<Transform> mlist, Vector3 startPos, Vector3 endPos,out float delayTime,out float durationTime,Action<Transform> mtranCallback,Action onComplete) {
            // Time until the first coin lands: 0.3 + 0.75 + 0.5 = 1.55 seconds with the default
            // timings, which is the two legs plus the pause.
            delayTime = OneMove + TwoMove + DelayTime;
            // The last coin leaves (count - 1) × 0.03 seconds after the first: with 10 coins
            // 1.55 + 9 × 0.03 = 1.82.
            durationTime = delayTime + (mlist.Count - 1) * EveyrTimeDis;
            
            for (int i = 0; i < mlist.Count; i++)
            {
                int j = i;
                Transform uicoin = mlist[j];
                var defualtScale = uicoin.localScale;

                // A much tighter scatter than the first overload: integers -12 to 11 horizontally
                // and floats from -10 to 10 vertically.
                Vector3 pos =startPos+new Vector3(UnityEngine.Random.Range(-12,12),UnityEngine.Random.Range(-10f,10f),0);
                Observable.Timer(TimeSpan.FromSeconds(i * EveyrTimeDis)).Subscribe(_ =>
                {
                    uicoin.position = startPos;
                    // Starts an endlessly repeating linear spin (SetLoops(-1)) that runs alongside
                    // both legs.
                    uicoin.DORotate(mrotation, 1, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
                    uicoin.DOMove(pos, OneMove).OnComplete(()=> {

                        // With a positive DelayTime, the second leg waits on a UniRx timer and the
                        // return skips the immediate second leg below; otherwise the coin moves on
                        // straight away. Both branches finish the same way.
                        if (DelayTime>0)
                        {
                            Observable.Timer(TimeSpan.FromSeconds(DelayTime)).Subscribe(_1 => {
                                uicoin.DOMove(endPos, TwoMove).SetEase(Ease.Linear).OnComplete(() => {
                                    //在执行回调之前先重置动画
                                    uicoin.localScale = defualtScale;
                                    mtranCallback(uicoin);
                                    if (j == mlist.Count - 1)
                                    {
                                        if (onComplete != null)
                                        {
                                            onComplete();
                                        }
                                    }
                                });
                            });
                            return;
                        }
                        uicoin.DOMove(endPos, TwoMove).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            //在执行回调之前先重置动画
                            uicoin.localScale = defualtScale;
                            mtranCallback(uicoin);
                            if (j == mlist.Count - 1)
                            {
                                if (onComplete != null)
                                {
                                    onComplete();
                                }
                            }
                        });
                    });
                });

            }
        }
    }
}

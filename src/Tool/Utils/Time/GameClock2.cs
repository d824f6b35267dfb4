/*
 * Holds a single lazily created timestamp-based game clock and forces its creation at startup
 * through Unity's RuntimeInitializeOnLoadMethod hook, so the clock starts working before anything
 * asks for it.
 */
using BayatGames.SaveGamePro;
using DG.Tweening;
using UniRx;
using UnityEngine;


namespace Tool.Utils.Time
{
    public class GameClock2
    {
        static IGameClockOnTimestamp mGameClock;

        //在启动时就实例化即可
        [RuntimeInitializeOnLoadMethod]
        public static void AutoRun() {
            var clock = GameClock;
        }
        public static IGameClockOnTimestamp GameClock {
            get
            {
                if (mGameClock == null)
                {
                    mGameClock = new GameClockOnTimeStamp();
                }
                return mGameClock;
            }
        }
    }
}

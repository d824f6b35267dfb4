/*
 * Counts the seconds the game spends running forward today and keeps the total in SaveGamePro
 * storage. The static record is loaded when an instance is created and reset if its saved date is
 * not the same day as the game clock. It is then incremented once a second while
 * ListenGameRunState reports the game running forward; each new count is pushed to the second and
 * minute properties and saved. The record is saved again when ListenGameBeDestroy reports
 * destruction.
 */
using System;
using BayatGames.SaveGamePro;
using UniRx;
using UnityEngine;

namespace Tool.Utils.Time
{
    public class RunTimeAttribute{
        /// <summary>
        /// 记录使用时间时的日期数据
        /// </summary>
        public DateTime NowTime;
        /// <summary>
        /// Seconds counted on the day recorded in NowTime.
        /// </summary>
        public int Seconds;
    }
    /// <summary>
    /// 游戏运行时计时器,可以记录游戏运行的总时长，当离线时数据不会进行更新
    /// 
    /// 每秒记录一次数据,游戏销毁时记录一次
    /// 
    /// 需要在游戏开始时进行自动化实例化 ，否则将会没办法记录游戏运行时间
    /// </summary>
    public class ReckonTime
    {
        static RunTimeAttribute RunTime;
        public static UniRx.ReactiveProperty<int> RunTime_Minute = new UniRx.ReactiveProperty<int>();
        public static UniRx.ReactiveProperty<int> RunTime_Second= new UniRx.ReactiveProperty<int>();
        /// <summary>
        /// 0 until LoadData has run.
        /// </summary>
        public static int GetRunTime_Second { get {
                if (RunTime==null)
                {
                    return 0;
                }
                return RunTime.Seconds;
            } 
        }

        static string DataKey = "Utils_ReckonTime";
        public ReckonTime() {
            Init();
        }

        public static void AutoRun() {
            ReckonTime mReckon = new ReckonTime();
        }
        private void Init() {
            LoadData();
            CheckGameRunForward();
        }

        void CheckGameRunForward() {
            UniRx.Observable.Interval(System.TimeSpan.FromSeconds(1)).Subscribe(_ => {
                if (ListenGameRunState.GameStatue_RunForward.Value)
                {
                    RunTime.Seconds++;
                    RunTime_Second.Value = RunTime.Seconds;
                    // Whole minutes: 125 seconds give 2.
                    RunTime_Minute.Value = RunTime.Seconds / 60;
                    SaveData();
                }
            });
            ListenGameBeDestroy.GameIsBeDestroy.Subscribe(value => {
                if (value)
                {
                    SaveData();
                }
            });
        }

        static void LoadData() {//每次加载时数据进行判断，是否是同一天。如果不是重置当天游玩时长
            RunTime = SaveGame.Load<RunTimeAttribute>(DataKey);
            if (RunTime== null)
            {
                RunTime = new RunTimeAttribute();
                RunTime.NowTime = GameClock.GetGameTime;
                // A new record is saved at once, then checked against today like a loaded one.
                SaveData();
            }
            var now = GameClock.GetGameTime;
            // The count restarts at 0 on a new day, so the total covers only the current day. The
            // check runs only at load, not when the day changes while the game keeps running.
            if (!RunTime.NowTime.IsSameDay(now))
            {
                RunTime.Seconds=0;
                RunTime.NowTime = now;
                SaveData();
            }
        }
        static void SaveData() {
            if (RunTime==null)
            {
                return;
            }
            SaveGame.Save<RunTimeAttribute>(DataKey, RunTime);
        }

    }
}

/*
 * A game clock that holds the current time as a millisecond timestamp and advances it on a
 * background thread. At construction it picks a base time: by default the local system time,
 * otherwise one fetched from a web endpoint and retried every second until it succeeds. It
 * publishes that base time through reactive properties. A successful base time starts the thread,
 * which adds the measured elapsed time each second and pushes the new timestamp to
 * Unrix_NowTimeStamp.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Tool.Utils.Time
{
    public class GameClockOnTimeStamp : IGameClockOnTimestamp
    {
        /// <summary>
        /// 获取当前服务器时间
        /// </summary>
        public DateTime NowTime { get {
                // Computed on each read from NowTimeStamp, which stays 0 until StartAutoReckon
                // sets it.
                return NowTimeStamp.TimestampToDateTimeOnMillisecons();
            } }
        /// <summary>
        /// In milliseconds, advanced by the clock thread once a second.
        /// </summary>
        public double NowTimeStamp { get; set; }
        
        public System.Threading.Thread mClockThread { get; set; }
        /// <summary>
        /// Set from the clock thread, so its subscribers are notified on that thread rather than on
        /// Unity's main thread.
        /// </summary>
        public ReactiveProperty<double> Unrix_NowTimeStamp { get; set; }= new ReactiveProperty<double>();

        public ReactiveProperty<DateTime> ServerDateTime { get; set; }= new ReactiveProperty<DateTime>();
        /// <summary>
        /// 从服务器请求数据是否成功
        /// </summary>
        public ReactiveProperty<bool> ServerDataSuccess { get; set; } = new ReactiveProperty<bool>(false);
        public ReactiveProperty<bool> ServerDataFaild { get; set; } = new ReactiveProperty<bool>();

        public bool IsUseSystemTime { get; set; } = true;

        public GameClockOnTimeStamp() {
            Init();
        }

        public void Init() {
            // Subscribed before any value is set, so the switch to true below, or one from a later
            // fetch, starts the clock. ReactiveProperty delivers its current false at once, and
            // that value is ignored.
            ServerDataSuccess.Subscribe(value => {
                if (value)
                {
                    StartAutoReckon();
                }
            });
            if (IsUseSystemTime)
            {
                double nowtimestamp = DateTime.Now.DateTimeToTimeStampOnMillisecons();
                ServerDateTime.Value = nowtimestamp.TimestampToDateTimeOnMillisecons();
                ServerDataSuccess.Value = true;
                ServerDataFaild.Value = false;
                return;
            }
            GetDataFromServer();
        }

        public void GetDataFromServer() {
            Debug.Log("从服务器请求数据");
            // Reset to false before fetching, because ReactiveProperty notifies only on a change;
            // a later true then reaches the subscriber.
            ServerDataSuccess.Value = false;
            MUniRxWWWRequest.AutoInit();
            MUniRxWWWRequest.Instance.GetWWW("http://game.example/api/apps/game/timestamp.action", (time,isSuccess) =>
            {
                if (isSuccess)
                {
                    // The response text is parsed as a millisecond timestamp before being turned
                    // into a DateTime.
                    double nowtimestamp = time.AutoCheckString().TryParseDouble();
                    ServerDateTime.Value = nowtimestamp.TimestampToDateTimeOnMillisecons();
                    ServerDataSuccess.Value = true;
                    ServerDataFaild.Value = false;
                }
                else
                {
                    ServerDataSuccess.Value = false;
                    ServerDataFaild.Value = true;

                    ServerDataSuccess.Value = false;
                    ServerDataFaild.Value = false;
                    // On failure the request is repeated one second later, and this keeps
                    // repeating until a request succeeds.
                    Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
                    {
                        GetDataFromServer();
                    });
                }
            });
        }
        /// <summary>
        /// Sets the clock to the fetched time; the thread is started once and goes on ticking it.
        /// </summary>
        public void StartAutoReckon() {
            // Each call resets the running timestamp to the latest base time, even while the
            // thread is already running and advancing it.
            NowTimeStamp = ServerDateTime.Value.DateTimeToTimeStampOnMillisecons();
            if (mClockThread != null) return;
            // A background thread, so it does not keep the process alive when the application
            // quits.
            mClockThread = new System.Threading.Thread(AutoRunTime) { IsBackground = true };
            mClockThread.Start();
        }

        void AutoRunTime() {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // last starts at 0, so the first tick adds the full time since the stopwatch started,
            // about 1000 ms.
            long last = 0;
            while (true)
            {
                // Adds the time that really passed since the last tick, so the sleep's overshoot and
                // the loop's own time are counted and the clock does not fall behind.
                System.Threading.Thread.Sleep(1000);
                long now = watch.ElapsedMilliseconds;
                NowTimeStamp += now - last;
                last = now;
                Unrix_NowTimeStamp.Value = NowTimeStamp;
            }
        }
    }

}

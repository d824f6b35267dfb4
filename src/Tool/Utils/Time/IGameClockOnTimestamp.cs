/*
 * Clock contract that holds the current time as a DateTime and as a double timestamp. It exposes
 * UniRx reactive properties for the timestamp, the server time, and server fetch success or
 * failure. Init, the server fetch and auto-reckon are separate calls.
 */
using System;
using System.Threading;
using UniRx;

namespace Tool.Utils.Time
{
    public interface IGameClockOnTimestamp
    {
        DateTime NowTime{get;}

        bool IsUseSystemTime{get;set;}
        Thread mClockThread{get;set;}

        double NowTimeStamp { get; set; }
        ReactiveProperty<double> Unrix_NowTimeStamp { get; set; }
        ReactiveProperty<DateTime> ServerDateTime { get; set; }
 
        void Init();
        ReactiveProperty<bool> ServerDataSuccess { get; set; }
        ReactiveProperty<bool> ServerDataFaild { get; set; }

        void GetDataFromServer();

        void StartAutoReckon(); 
    }

}

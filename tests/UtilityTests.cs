/*
 * Exercises the utility layer directly: the clock against a local HTTP server, the saved playtime
 * counter, countdowns, sign-in and its items, speech, coin and gold animations, a switch, a pulse,
 * vibration and scene loading. Game time moves only through Player.Step and Player.Wait, which run
 * frames, while Debug.Lines collects the log and Speaker.Spoken the spoken text. Tests that save
 * call FreshFolder first so they start from an empty folder. xUnit runs tests of one collection
 * one at a time, which matters because they share game statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BayatGames.SaveGamePro;
using Crosstales.RTVoice;
using Tool.Utils;
using Tool.Utils.Animation;
using Tool.Utils.CountDown;
using Tool.Utils.Sign;
using Tool.Utils.Time;
using UniRx;
using UnityEngine;
using Xunit;

/// <summary>The clock, timers, sign-in, speech and widgets, called directly and run on frames.</summary>
[Collection("game statics")]
public class UtilityTests
{
    /// <summary>
    /// A new unique temp directory per call means no save from an earlier test can be loaded.
    /// </summary>
    static void FreshFolder()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "quiz-util-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    /// <summary>
    /// Matches a whole log line, prefix included, such as "[warning] ..."; the lock guards the
    /// shared list while it is read.
    /// </summary>
    static bool Logged(string line) { lock (Debug.Lines) return Debug.Lines.Contains(line); }

    [Fact]
    public void TheClockFollowsTheSystemOrAsksTheServerEverySecondUntilItAnswers()
    {
        // With no server asked, GetGameTime stays within two seconds of the system clock.
        Assert.InRange((GameClock.GetGameTime - DateTime.Now).TotalSeconds, -2, 2);

        // Binding to port 0 lets the OS choose a free port, which is released at once so
        // HttpListener can take it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        var asked = new List<(string Path, float At)>();
        // The server answers three requests in turn: a 500 with a non-numeric body, then two 200s
        // with millisecond timestamps, recording the game time of each request.
        Task.Run(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                HttpListenerContext c = server.GetContext();
                lock (asked) asked.Add((c.Request.Url.AbsolutePath, Time.time));
                c.Response.StatusCode = i == 0 ? 500 : 200;
                byte[] body = System.Text.Encoding.UTF8.GetBytes(new[] { "busy", "1600000000000", "1700000000000" }[i]);
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        });
        // WEB_HOSTS maps the host the clock asks to the local server; it is cleared in finally so
        // later tests see no mapping.
        Environment.SetEnvironmentVariable("WEB_HOSTS", $"game.example=http://127.0.0.1:{port}");
        try
        {
            // The constructor starts it on the system clock; the server is asked by the public call.
            var clock = new GameClockOnTimeStamp { IsUseSystemTime = false };
            int failures = 0;
            // Only true values count, so failures is the number of failed requests.
            clock.ServerDataFaild.Subscribe(failed => failures += failed ? 1 : 0);
            clock.GetDataFromServer();
            // Runs frames until the server's year appears, giving up after ten wall-clock seconds
            // so a missing retry fails the asserts instead of hanging.
            void AwaitServer(int year)
            {
                for (var wall = System.Diagnostics.Stopwatch.StartNew(); clock.ServerDateTime.Value.Year != year && wall.Elapsed.TotalSeconds < 10;)
                {
                    Player.Step();
                    System.Threading.Thread.Sleep(1);
                }
            }
            // 1600000000000 ms after the epoch is 2020-09-13 12:26:40 UTC, so year 2020 means the
            // second answer was used: the 500 counted as exactly one failure and the retry came at
            // least one game second later.
            AwaitServer(2020);
            Assert.Equal(1, failures);
            Assert.Equal(2, asked.Count);
            Assert.All(asked, a => Assert.Equal("/api/apps/game/timestamp.action", a.Path));
            Assert.True(asked[1].At - asked[0].At >= 1f);
            Assert.InRange((clock.NowTime - new DateTime(2020, 9, 13, 12, 26, 40, DateTimeKind.Utc).ToLocalTime()).TotalSeconds, 0, 2);
            // NowTimeStamp is in milliseconds and keeps running from the server time: three
            // seconds of sleep must add about 3000.
            double before = clock.NowTimeStamp;
            System.Threading.Thread.Sleep(3000);
            Assert.InRange(clock.NowTimeStamp - before, 2000, 4000);

            // A server that answers at once sets the clock too.
            clock.GetDataFromServer();
            // The third answer, 1700000000000 ms, is 2023-11-14 22:13:20 UTC.
            AwaitServer(2023);
            Assert.InRange((clock.NowTime - new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc).ToLocalTime()).TotalSeconds, 0, 2);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WEB_HOSTS", null);
            server.Stop();
        }
    }

    [Fact]
    public void PlaytimeCountsSecondsAndMinutesWhileTheGameRunsAndSaves()
    {
        FreshFolder();
        // AutoRunInit picks up the saved 118 seconds, so two waited seconds give 120, that is 2
        // whole minutes, and the total is saved back.
        SaveGame.Save("Utils_ReckonTime", new RunTimeAttribute { NowTime = GameClock.GetGameTime, Seconds = 118 });
        UtilsInit.AutoRunInit();
        Player.Wait(2);
        Assert.Equal(120, ReckonTime.RunTime_Second.Value);
        Assert.Equal(2, ReckonTime.RunTime_Minute.Value);
        Assert.Equal(120, SaveGame.Load<RunTimeAttribute>("Utils_ReckonTime").Seconds);

        // While GameStatue_RunForward is false the counter stops, so two more seconds leave it at
        // 120.
        ListenGameRunState.GameStatue_RunForward.Value = false;
        Player.Wait(2);
        ListenGameRunState.GameStatue_RunForward.Value = true;
        Assert.Equal(120, ReckonTime.GetRunTime_Second);
    }

    [Fact]
    public void CountdownsKeepTimeLeftAndCountOnAfterARestart()
    {
        FreshFolder();
        CountDown timers = new CountDownMgr().mCountDown;
        timers.Active(CountDownType.AttackFull, 60);
        timers.Active(CountDownType.AttackFull, 10);
        timers.AddTime(CountDownType.AttackFull, 30);
        // RemainSlider is the time left over the total passed in, here 90 / 90 = 1.
        CountDown.RemainInfo left = timers.RemainTime(CountDownType.AttackFull, 90);
        Assert.Equal((90, "01:30", 1f), (left.RemainSecons, left.RemainTime, left.RemainSlider));
        // A stopped timer reports zero left and an empty slider, even after time was added.
        timers.AddTime(CountDownType.AutoMerge, 5);
        timers.Stop(CountDownType.AutoMerge);
        left = timers.RemainTime(CountDownType.AutoMerge, 5);
        Assert.Equal((0, "00:00", 0f), (left.RemainSecons, left.RemainTime, left.RemainSlider));

        Player.Wait(1.1f);
        // A new CountDownMgr reloads the saved timers, and only AttackFull is among them after
        // AutoMerge was stopped.
        CountDown restarted = new CountDownMgr().mCountDown;
        Assert.Equal(new[] { CountDownType.AttackFull }, restarted.mDic_Type_Seconds.Keys);
        // Moving ActiveTime 80 seconds back leaves 90 - 80 = 10 seconds, shown as 00:10, and a
        // slider of 10 / 90 = 1/9.
        restarted.mDic_Type_Seconds[CountDownType.AttackFull].ActiveTime = GameClock.GetGameTime.AddSeconds(-80);
        left = restarted.RemainTime(CountDownType.AttackFull, 90);
        Assert.Equal((10, "00:10"), (left.RemainSecons, left.RemainTime));
        Assert.Equal(1 / 9f, left.RemainSlider, 3);
        // Once 91 seconds have passed the first query reports -1 and the next one 0.
        restarted.mDic_Type_Seconds[CountDownType.AttackFull].ActiveTime = GameClock.GetGameTime.AddSeconds(-91);
        Assert.Equal(-1, restarted.RemainTimeSeconds(CountDownType.AttackFull, 90));
        Assert.Equal(0, restarted.RemainTimeSeconds(CountDownType.AttackFull, 90));
    }

    [Fact]
    public void SignInInOrderSkipAndMonthModesWithTheItemsFollowing()
    {
        FreshFolder();
        DateTime today = GameClock.GetGameTime.Date;
        var sign = new SignIn(true, 7);
        sign.StartSignIn();
        // Moving the shared clock back six days makes ReStartSignIn begin the cycle then, so day 1
        // is six days ago and today is day 7 in skip mode.
        GameClock2.GameClock.NowTimeStamp -= 6 * 86400000.0;
        sign.ReStartSignIn();
        GameClock2.GameClock.NowTimeStamp += 6 * 86400000.0;
        // Back on today, the dates six and four days ago can be signed, while signing today this
        // way is refused with a warning.
        sign.Retroactive(today.AddDays(-6));
        sign.Retroactive(today.AddDays(-4));
        sign.Retroactive(today);
        Assert.True(Logged("[warning] 补签失败:补签日期大于当前日期"));

        // Items for days 2 to 4 log their state on their first frame; day 3 is next in order mode,
        // so SignToday signs it once and a second call returns false.
        var items = new[] { 2, 3, 4 }.Select(i => { var item = new GameObject("day" + i).AddComponent<SignIn_Item>(); item.Index = i; return item; }).ToList();
        Player.Step();
        Assert.True(Logged("[error] 第2天:已签到") && Logged("[error] 第3天:未签到") && Logged("[error] 第4天:未签到"));
        Assert.True(SignInItemMgr.Instance.SignToday());
        Assert.False(SignInItemMgr.Instance.SignToday());
        Assert.True(Logged("[error] 第3天:已签到"));
        Assert.Equal(3, SignInItemMgr.Instance.TodaySignIndex);
        // Clicking the day 3 item publishes its Index through ClickIndex.
        items[1].ClickBtn.onClick.Invoke();
        Assert.Equal(3, SignInItemMgr.Instance.ClickIndex.Value);
        items.ForEach(i => UnityEngine.Object.Destroy(i.gameObject));

        // Order mode counts signs, so three signs give index 3; skip mode maps days to dates from
        // the cycle start, so days 2, 4, 5 and 6 are missed and today is day 7.
        SignInfo order = sign.GetSignInfo_order();
        Assert.Equal((3, true, false), (order.SigninIndex, order.IsHadSingin, order.IsCompleteOnceLoop));
        SignInfo skip = sign.GetSignInfo_Skip(out List<int> missed);
        Assert.Equal(new[] { 2, 4, 5, 6 }, missed);
        Assert.Equal((7, true, false), (skip.SigninIndex, skip.IsHadSingin, skip.IsCompleteOnceLoop));
        // The map holds one entry per day of this month, true only for signed dates in this month,
        // which is why the expected list drops dates from the previous month.
        Dictionary<int, bool> month = sign.GetSignInfo_Month(out int day);
        Assert.Equal(today.Day, day);
        Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month), month.Count);
        Assert.Equal(new[] { 0, 4, 6 }.Select(d => today.AddDays(-d)).Where(d => d.Month == today.Month).Select(d => d.Day).OrderBy(d => d),
            month.Where(kv => kv.Value).Select(kv => kv.Key));

        // Filling the four missed dates completes the order cycle with seven signs, while skip
        // mode still reports it not ended.
        foreach (int d in new[] { 1, 2, 3, 5 }) sign.Retroactive(today.AddDays(-d));
        Assert.True(sign.IsEndSignIn(SignInType.Order));
        Assert.Equal(7, sign.GetSignInfo_order().SigninIndex);
        Assert.False(sign.IsEndSignIn(SignInType.Skip));
    }

    [Fact]
    public void TheQuestionNumberAndTestLinesAreReadAloud()
    {
        // Unity calls no Update on a disabled component, so only ReadQuesTion acts, speaking the
        // questionIndex text as it stands.
        var panel = new GameObject("GamePanel").AddComponent<GamePanel>();
        panel.enabled = false;
        panel.questionIndex.text = "第7题";
        panel.ReadQuesTion();
        Assert.Equal("第7题", Speaker.Spoken.Last());

        var test = new GameObject("testAUDIO").AddComponent<testAUDIO>();
        test.vs.AddRange(new[] { "一", "二" });
        Player.Step();
        int before = Speaker.Spoken.Count;
        // One click queues both lines: the first is spoken before 1.9 s, the second only by 2.1 s,
        // and each is also logged with a [voice] prefix.
        test.button.onClick.Invoke();
        Player.Wait(1.9f);
        Assert.Equal(new[] { "一" }, Speaker.Spoken.Skip(before));
        Player.Wait(0.2f);
        Assert.Equal(new[] { "一", "二" }, Speaker.Spoken.Skip(before));
        Assert.True(Logged("[log] [voice] 二"));
        UnityEngine.Object.Destroy(panel.gameObject);
        UnityEngine.Object.Destroy(test.gameObject);
    }

    [Fact]
    public void CoinsFlyAndCallBackOncePerCoinThenOnce()
    {
        var coins = Enumerable.Range(0, 3).Select(i => new GameObject("coin" + i).transform).ToList();
        var arrived = new List<Transform>();
        int done = 0;
        // Each coin calls arrived as it lands and done runs once after the last; nothing has
        // finished at 1.0 s, all has by 1.2 s, and every coin ends on the target.
        AnimationOnScripts.CoinFlyAni_UI(coins, Vector3.zero, new Vector3(500, 800, 0), arrived.Add, () => done++);
        Player.Wait(1.0f);
        Assert.Equal(0, done);
        Player.Wait(0.2f);
        Assert.Equal(coins, arrived);
        Assert.Equal(1, done);
        Assert.All(coins, c => Assert.Equal(new Vector3(500, 800, 0), c.position));

        arrived.Clear();
        // This overload reports its timing: delay 1.55 and duration 1.55 plus 0.03 for each coin
        // after the first, 1.61 for three coins.
        AnimationOnScripts.CoinFlyAni_UI(coins, Vector3.zero, new Vector3(-500, 0, 0), out float delay, out float duration, arrived.Add, () => done++);
        Assert.Equal((1.55f, 1.55f + 2 * 0.03f), (delay, duration));
        Player.Wait(duration + 0.1f);
        Assert.Equal(coins, arrived);
        Assert.Equal(2, done);
        coins.ForEach(c => UnityEngine.Object.Destroy(c.gameObject));

        var gold = new GameObject("GoldAni").AddComponent<GoldAni>();
        bool paid = false;
        // DoAnim spawns coins as children of GoldAni; the callback runs between 0.4 and 0.6 s, and
        // two seconds later only one child remains.
        gold.DoAnim(4, new GameObject("start"), () => paid = true);
        Player.Wait(0.4f);
        Assert.False(paid);
        Assert.InRange(gold.transform.childCount, 3, 5);
        Player.Wait(0.2f);
        Assert.True(paid);
        Player.Wait(2f);
        Assert.Equal(1, gold.transform.childCount);
        UnityEngine.Object.Destroy(gold.gameObject);
    }

    [Fact]
    public void TheSwitchSlidesThePulseBreathesTheShakeVibratesAndScenesLoad()
    {
        var toggle = new GameObject("switch").AddComponent<SwitchSlider_H>();
        RectTransform knob = toggle.Slider.GetComponent<RectTransform>();
        // The knob starts at RightPos; each click slides it to the other end within 0.3 s and logs
        // the new state as a warning.
        Assert.Equal(toggle.RightPos, (Vector3)knob.anchoredPosition);
        toggle.ClickBtn.onClick.Invoke();
        Player.Wait(0.3f);
        Assert.Equal(toggle.LeftPos, (Vector3)knob.anchoredPosition);
        Assert.True(Logged("[warning] 关闭状态"));
        toggle.ClickBtn.onClick.Invoke();
        Player.Wait(0.3f);
        Assert.Equal(toggle.RightPos, (Vector3)knob.anchoredPosition);
        Assert.True(Logged("[warning] 打开状态"));

        var pulse = new GameObject("pulse").AddComponent<HuxiScript>();
        var scales = new List<float>();
        // Over 75 frames the scale peaks at 1.1 around frame 32 to 35, falls back to 1 and is
        // rising again by the end.
        for (int frame = 0; frame < 75; frame++, Player.Step()) scales.Add(pulse.transform.localScale.x);
        int top = scales.IndexOf(scales.Max());
        Assert.Equal(1.1f, scales[top], 3);
        Assert.InRange(top, 32, 35);
        Assert.Equal(1f, scales.Skip(top).Min(), 3);
        Assert.True(scales.Last() > 1f);

        // SetShake hands the Android bridge a pattern of no delay then 200 ms with repeat -1,
        // meaning no repeat, seen here in the log.
        Shake.SetShake("Main", 200);
        Assert.True(Logged("[log] [android] com.example.mylibrary.Test2Unity.GetInstance.SetVibrator([0, 200], -1)"));

        GameObject built = null;
        Player.RegisterScene("UtilityScene", () => built = new GameObject("built"));
        // The registered builder runs on the next frame and objects of the old scene are
        // destroyed, so Unity's null check reports the pulse gone.
        SceneManager.Instance.LoadScene("UtilityScene");
        Player.Step();
        Assert.True(pulse == null);
        Assert.True(built != null);
    }
}

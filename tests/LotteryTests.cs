/*
 * Plays the zero-cost lottery through Play and reads its looks, its log and the saved
 * GAME_CommodityMgr_Localkey.json. Draws fall at 12:00 and 20:00: NextDraw and PrevDraw walk that
 * schedule, and Day formats a date as the panels print it. WithCodes edits a copy of the
 * past-guide save so that a play starts with codes already held in chosen rounds. LotteryRuleTests
 * run in process and move GameClock2's timestamp around a draw. Each shift must be undone in
 * finally, because the other "game statics" tests read the same clock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BayatGames.SaveGamePro;
using Newtonsoft.Json.Linq;
using Tool.Utils.Time;
using UIFrame.ZeroLottery;
using UnityEngine;
using Xunit;

/// <summary>The zero-cost lottery, played from the first scene.</summary>
public class LotteryTests
{
    /// <summary>
    /// Every script in this class begins with Open: four seconds for the first scene, then the
    /// lottery button.
    /// </summary>
    const string Open = "wait 4;click zeroLotteryBtn;wait 1;";
    /// <summary>
    /// The list order, so that Prizes[id - 1] is the prize that WithCodes and the rows address by
    /// ID.
    /// </summary>
    static readonly string[] Prizes = { "iphone12 pro max", "华为Mate30", "小米电视", "300元现金", "100元京东卡" };

    /// <summary>The next draw after a time: 12:00 or 20:00.</summary>
    static DateTime NextDraw(DateTime t) => t.Hour < 12 ? t.Date.AddHours(12) : t.Hour < 20 ? t.Date.AddHours(20) : t.Date.AddHours(36);
    /// <summary>
    /// From a 12:00 draw, Date - 4 h is 20:00 of the day before; from a 20:00 draw it is noon of
    /// the same day. Any hour other than 12 lands on noon.
    /// </summary>
    static DateTime PrevDraw(DateTime draw) => draw.Hour == 12 ? draw.Date.AddHours(-4) : draw.Date.AddHours(12);
    /// <summary>
    /// Only the day is padded, so the 5th prints as .05 while the month stays unpadded.
    /// </summary>
    static string Day(DateTime t) => $"{t.Year}.{t.Month}.{t.Day:00}";

    /// <summary>The past-guide save with codes on prizes of rounds (1 the oldest, 3 the current).</summary>
    static string WithCodes(params (int Round, int Id, string[] Codes)[] codes)
    {
        // Works on a copy, so Saves.PastGuide itself is never edited.
        string data = Saves.Copy(Saves.PastGuide);
        string path = Path.Combine(data, "GAME_CommodityMgr_Localkey.json");
        JObject save = JObject.Parse(File.ReadAllText(path));
        // mDic is keyed by round number as a string, and each round is a list indexed by prize ID
        // - 1. The given codes replace that prize's mCodeList outright.
        foreach (var (round, id, list) in codes) save["mDic"][round.ToString()][id - 1]["mCodeList"] = new JArray(list);
        File.WriteAllText(path, save.ToString());
        return data;
    }

    [Fact]
    public void TheOpenDrawsTabListsTheRoundAndAnAdGivesACodeThatOpensThePrize()
    {
        // Three looks: the open-draws list, the panel after the claim button of item 0, and the
        // info panel opened from that panel.
        Play play = Play.Run(Open + "look;click ListItem(Clone)[0]/ui/ClickLotteryBtn/ClickLotteryBtn;wait 0.5;look;"
                             + "click ZerolotteryRewardPanel/ui/Clickbtn/Clickbtn;wait 0.5;look", Saves.Copy(Saves.PastGuide));
        string list = play.Look(0);
        for (int i = 0; i < 5; i++) Assert.Contains($"LotteryingContent/ListItem(Clone)[{i}] [button]\n  ui/Icon[0]/Icon image=ZeroLottery/Sprites/Icon/img_choujiang_jianping_0{i + 1}\n  ui/Name/Name \"{Prizes[i]}\"\n  ui/HaveInfo/HaveInfo \"已有抽奖码:0/6张\"", list);
        // The countdown is read at look time but checked after the play ends. The true time left
        // can therefore be up to 15 s shorter than the text shows, and at most 1 s longer for
        // rounding.
        TimeSpan left = TimeSpan.Parse(Regex.Match(list, "XinyuanArea/Text \\(2\\) \"(.*)\"").Groups[1].Value);
        Assert.InRange((NextDraw(DateTime.Now) - DateTime.Now - left).TotalSeconds, -15, 1);

        string got = play.Look(1);
        // The eight-digit code from the panel must be the only entry saved in the first prize's
        // mCodeList, and the list row now counts 1/6.
        string code = Regex.Match(got, "ZerolotteryRewardPanel/ui/CodeText/CodeText \"(\\d{8})\"").Groups[1].Value;
        Assert.Contains("ListItem(Clone)[0] [button]\n  ui/Icon[0]/Icon image=ZeroLottery/Sprites/Icon/img_choujiang_jianping_01\n  ui/Name/Name \"iphone12 pro max\"\n  ui/HaveInfo/HaveInfo \"已有抽奖码:1/6张\"", got);
        Assert.Matches("ZerolotteryRewardPanel/ui/CountTime/CountTime \"\\d\\d:\\d\\d:\\d\\d后开奖\"", got);
        Assert.Contains("[umeng] iphone 1/6", play.Log);
        Assert.Contains($"\"mCodeList\":[\"{code}\"]", File.ReadAllText(Path.Combine(play.Data, "GAME_CommodityMgr_Localkey.json")));

        string info = play.Look(2);
        Assert.DoesNotContain("ZerolotteryRewardPanel/ui/CodeText", info);
        Assert.Contains("CommodityDir \"领取奖励,赢iphone12 pro max\"", info);
        // The info panel lists the held code in slot 0 and leaves slot 1 empty.
        Assert.Contains($"CodeShowArea/Item[0] image=RewardCodeBgSprites\n  Text \"{code}\"", info);
        Assert.Contains("CodeShowArea/Item[1] image=RewardCodeBgSprites\n  Text \"\"", info);
    }

    [Fact]
    public void TheInfoPanelShowsCodesTheIssuedCountTheCountdownOrTheWinningCodeAndTheTickets()
    {
        // Taken before the play starts: Left(before) bounds the minutes from above and
        // Left(DateTime.Now) from below.
        DateTime before = DateTime.Now;
        // Round 2 is the one before the current round, so its info panel shows codes and a drawn
        // winning code instead of a countdown.
        string data = WithCodes((2, 1, new[] { "12121212", "34343434" }));
        Play play = Play.Run(Open + "click LotteryingContent/ListItem(Clone)[0];wait 0.5;look;wait 61;look;click MyLotteryBtn;wait 0.5;"
                             + "click MyLotteryContet/ListItem(Clone)[5];wait 0.5;look;click CommodityInfoPanel/ui/signBtn/signBtn;wait 0.5;look",
            Saves.Copy(data, ("iphoneSign", new[] { "11112222", "33334444" }), ("iphoneTurn", new[] { "55556666" })));
        string open = play.Look(0);
        Assert.Matches("CountDownTime/CountDownTime \"\\d\\d:\\d\\d:\\d\\d\"", open);
        Assert.Contains("RewardCode/RewardCode \"待公布\"", open);
        Assert.Contains("CommodityInfoPanel/ui/signBtn/signBtn [button]", open);
        Assert.Contains("CommodityInfoPanel/ui/turnBtn/turnBtn [button]", open);
        // Issued on a fresh folder: each minute left until 20:00 adds 100-199 (at most 100800) from 12:00, each minute
        // left until 12:00 or midnight 75-104 (at most 96000) otherwise; a later look never shows fewer.
        int Issued(string look) => int.Parse(Regex.Match(look, "已发出(\\d+)张奖卷").Groups[1].Value);
        // End is the close of the current issuing window: noon, 20:00 or midnight, with 20:00 and
        // later running to midnight.
        static DateTime End(DateTime t) => t.Hour < 12 ? t.Date.AddHours(12) : t.Hour < 20 ? t.Date.AddHours(20) : t.Date.AddDays(1);
        // The minutes left are rounded up. For example, starting at 19:00:00 and reading at
        // 19:00:30 gives ceil(59.5) = 60, so the count must lie between 100·60 = 6000 and
        // min(199·60, 100800) = 11940.
        int Left(DateTime t) => (int)Math.Ceiling((End(before) - t).TotalMinutes);
        (int lo, int hi, int max) = End(before).Hour == 20 ? (100, 199, 100800) : (75, 104, 96000);
        Assert.InRange(Issued(open), lo * Left(DateTime.Now), Math.Min(hi * Left(before), max));
        // Look 1 comes 61 s later, and the issued count may only grow.
        Assert.True(Issued(play.Look(1)) >= Issued(open));

        string past = play.Look(2);
        Assert.Contains("CodeShowArea/Item[0] image=RewardCodeBgSprites\n  Text \"12121212\"", past);
        Assert.Contains("CodeShowArea/Item[1] image=RewardCodeBgSprites\n  Text \"34343434\"", past);
        Assert.Contains("CountDownTime/CountDownTime \"\"", past);
        Assert.Matches("RewardCode/RewardCode \"\\d{8}\"", past);

        string tickets = play.Look(3);
        // The tickets view lists only the iphoneSign codes, in saved order; the iphoneTurn code is
        // not among them.
        Assert.Contains("paperInfo \"签到获得了2张抽奖券\"", tickets);
        Assert.Contains("awardPaper(Clone)[0]/ui/num/num \"11112222\"", tickets);
        Assert.Contains("awardPaper(Clone)[1]/ui/num/num \"33334444\"", tickets);
    }

    [Fact]
    public void TheMyDrawsTabListsThePrizesWithCodesOfTheLastThreeRoundsWithTheirDates()
    {
        // The newest round has codes on prize 1, the middle round on prize 2 and the oldest round
        // on prize 3.
        string data = WithCodes((3, 1, new[] { "10101010" }), (2, 2, new[] { "12121212", "34343434" }), (1, 3, new[] { "56565656" }));
        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(data, "GAME_CommodityMgr_Localkey.json")));
        string mine = Play.Run(Open + "click MyLotteryBtn;wait 0.5;look", data).Look();
        // Each tuple gives the list row, the round, the prize ID and the shown count. The rows
        // step by 6 from one round to the next.
        var rows = new[] { (0, 3, 1, "1/6"), (6, 2, 2, "2/6"), (12, 1, 3, "1/6") };
        foreach (var (row, round, id, count) in rows)
        {
            // The row's date is the Time of the round's first prize, in Day format.
            string date = Day(DateTime.Parse((string)save["mDic"][round.ToString()][0]["Time"]));
            Assert.Matches($"MyLotteryContet/ListItem\\(Clone\\)\\[{row}\\] \\[button\\]\n.*\n  ui/Name/Name \"{Regex.Escape(Prizes[id - 1])}\"\n"
                           + $"  ui/HaveInfo/HaveInfo \"已有抽奖码:{count}张\"\n(.*\n)*?  ui/TimeBG/TimeBG/Text \"{date}\"", mine);
        }
        // Exactly three rows: prizes without codes are not listed.
        Assert.Equal(3, Regex.Matches(mine, "MyLotteryContet/ListItem").Count);
    }

    [Fact]
    public void HistoryRulesAndTheTickerFromTheQuestionScreen()
    {
        // Looks: 0 is the first scene, 1 the history from the question screen, 2 the rules over
        // it, and 3 one second after the rules close.
        Play play = Play.Run("wait 4;look;click startGame;wait 1;click zeroAwardBtn;wait 1;click HistoryBtn;wait 0.5;look;"
                             + "click ZeroHistoryPanel/ui/CloseBtn/CloseBtn;click RuleBtn;wait 0.2;look;click RulePanel/CloseBtn;wait 1;look",
            Saves.Copy(Saves.PastGuide));
        string[] History(string look) => look.Split('\n').Where(l => l.StartsWith("ZeroHistoryPanel/ui/Content")).ToArray();
        string[] history = History(play.Look(1));
        // The most recent past draw: PrevDraw of the next draw.
        DateTime last = PrevDraw(NextDraw(DateTime.Now));
        for (int i = 0; i < 10; i++)
        {
            string item = $"ZeroHistoryPanel/ui/Content/Content/Item[{i}]/ui/";
            Assert.Contains($"{item}Name/Name \"{Prizes[i % 5]}\"", history);
            // Items 0 to 4 are the last round and items 5 to 9 the round before, each in prize
            // order.
            Assert.Contains($"{item}Time/Time \"{Day(i < 5 ? last : PrevDraw(last))}\"", history);
            // The winner's name shows as one character, an asterisk and one character.
            Assert.Contains(history, l => Regex.IsMatch(l, $"^{Regex.Escape(item)}CodeName/CodeName \".\\*.\"$"));
            Assert.Contains(history, l => Regex.IsMatch(l, $"^{Regex.Escape(item)}CodeAvatar/CodeAvatar image=Avatar/\\d+$"));
        }
        string[] codes = history.Select(l => Regex.Match(l, "Code/Code \"(\\d{8})\"").Groups[1].Value).Where(c => c != "").ToArray();
        // The ten winning codes are all different.
        Assert.Equal(10, codes.Distinct().Count());

        Assert.DoesNotContain("RulePanel", play.Look(0));
        Assert.DoesNotContain("ZeroHistoryPanel", play.Look(2));
        Assert.Contains("RulePanel/CloseBtn [button]", play.Look(2));
        Assert.DoesNotContain("RulePanel", play.Look(3));

        // The ticker: the last round's winners, one line changed a second.
        string[] Ticker(string look) => look.Split('\n').Where(l => l.StartsWith("ZeroLotteryAutoInfo")).ToArray();
        // The names of the last round's winners, taken from items 0 to 4.
        string[] winners = history.Where(l => Regex.IsMatch(l, "Item\\[[0-4]\\]/ui/CodeName")).Select(l => l.Split('"')[1]).ToArray();
        Assert.All(Ticker(play.Look(3)), l => Assert.Matches($"\"恭喜({string.Join("|", winners.Select(Regex.Escape))})在上一期抽中", l));
        // One second apart, the ticker shows at least one line it did not show before.
        Assert.NotEmpty(Ticker(play.Look(3)).Except(Ticker(play.Look(2))));

        // A restart from the same folder shows the same history, so the winners are saved rather
        // than redrawn.
        Play restart = Play.Run(Open + "click HistoryBtn;wait 0.5;look", play.Data);
        Assert.Equal(history, History(restart.Look()));
    }

    [Fact]
    public void ASaveFromEarlierRoundsCatchesUpAtStart()
    {
        string data = WithCodes();
        string path = Path.Combine(data, "GAME_CommodityMgr_Localkey.json");
        JObject save = JObject.Parse(File.ReadAllText(path));
        // Each prize is moved back two days, four draws, and GameID is rebuilt from the unpadded
        // year, month, day and hour followed by the prize ID.
        foreach (JToken prize in ((JObject)save["mDic"]).Properties().SelectMany(r => r.Value))
        {
            DateTime t = DateTime.Parse((string)prize["Time"]).AddDays(-2);
            prize["Time"] = t.ToString();
            prize["GameID"] = $"{t.Year}{t.Month}{t.Day}{t.Hour}{prize["ID"]}";
        }
        File.WriteAllText(path, save.ToString());

        Play play = Play.Run(Open + "look;click HistoryBtn;wait 0.5;look", data);
        DateTime next = NextDraw(DateTime.Now);
        for (int i = 0; i < 5; i++) Assert.Contains($"LotteryingContent/ListItem(Clone)[{i}] [button]\n  ui/Icon[0]/Icon image=ZeroLottery/Sprites/Icon/img_choujiang_jianping_0{i + 1}\n  ui/Name/Name \"{Prizes[i]}\"\n  ui/HaveInfo/HaveInfo \"已有抽奖码:0/6张\"", play.Look(0));
        Assert.Contains($"Item[0]/ui/Time/Time \"{Day(PrevDraw(next))}\"", play.Look(1));
        Assert.Contains($"Item[5]/ui/Time/Time \"{Day(PrevDraw(PrevDraw(next)))}\"", play.Look(1));
        JObject caught = JObject.Parse(File.ReadAllText(path));
        // Worked count: three rounds four draws behind give 3 + 4 = 7 rounds, numbered 1 to 7 in
        // order.
        Assert.Equal(Enumerable.Range(1, 7).Select(i => i.ToString()), ((JObject)caught["mDic"]).Properties().Select(r => r.Name));
        // The newest round, 7, is the next draw, and the old current round, 3, sits four draws
        // before it.
        Assert.Equal(next.ToString(), (string)caught["mDic"]["7"][0]["Time"]);
        Assert.Equal(PrevDraw(PrevDraw(PrevDraw(PrevDraw(next)))).ToString(), (string)caught["mDic"]["3"][0]["Time"]);
    }
}

/// <summary>The lottery's rules at a draw time: the game's clock is set just before the draw, then just after it.</summary>
[Collection("game statics")]
public class LotteryRuleTests
{
    [Fact]
    public void AtTheDrawTheCountdownRollsToTheNextRoundAndZeroLotteryDataArchivesItsCodes()
    {
        // A new folder of its own, so the managers start without a save.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "quiz-lottery-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        IGameClockOnTimestamp clock = GameClock2.GameClock;
        DateTime start = clock.ServerDateTime.Value;
        DateTime draw = start.Hour < 12 ? start.Date.AddHours(12) : start.Hour < 20 ? start.Date.AddHours(20) : start.Date.AddHours(36);
        DateTime next = draw.Hour == 12 ? draw.Date.AddHours(20) : draw.Date.AddHours(36);
        // The shift places the game clock 2.5 s before the draw. It is summed so that finally can
        // undo it exactly.
        double shift = (draw.AddSeconds(-2.5) - clock.NowTime).TotalMilliseconds;
        clock.NowTimeStamp += shift;
        try
        {
            var mgr = new CommodityMgr();
            // Before the draw the manager's target is that draw; 3.5 s later it has rolled to the
            // next one.
            Assert.Equal(draw, mgr.NowGameTimeNote.Value);
            Player.Wait(3.5f);
            Assert.Equal(next, mgr.NowGameTimeNote.Value);
            Assert.Equal(4, mgr.mMaxIndx);
            Assert.All(mgr.GetMaxIndexAllData(), a => Assert.Equal(next.ToString(), a.Time));
            // From a noon draw the next draw is 8 h away, and from a 20:00 draw 16 h away.
            Assert.StartsWith(next.Hour == 20 ? "08:00:0" : "16:00:0", mgr.CountTimeInfo.Value);

            var codes = new List<string> { "11112222", "33334444" };
            // A save from the draw that just passed, holding two codes on prize 1.
            SaveGame.Save(PlayerLotteryDataInfo2.Key, new CommodityData
            {
                NowDateTime = draw,
                mDic_ProjectInfo = new Dictionary<int, ProjectAttribute>
                {
                    [1] = new ProjectAttribute { ID = 1, Name = "iphone12 pro max", LotteryYards = 2, MaxYards = 6, LotteryCode = codes },
                },
            });
            // Added to shift as well, so the restore in finally stays exact.
            clock.NowTimeStamp += 3500;
            shift += 3500;
            var lottery = new ZeroLotteryData();
            // ZeroLotteryData rolls the save forward to the next draw, empties the current codes
            // and files the old codes under the passed draw, together with a ten-digit code.
            Assert.Equal(next, lottery.NowDateTime.Value);
            Assert.Empty(lottery.GetData(1).LotteryCode);
            Assert.Equal(codes, CommodityTimeDataMgr.GetDataOnTime(draw, 1, out string code).LotteryCode);
            Assert.Matches("^\\d{10}$", code);
            Player.Wait(1.5f);
            // 8 h less about 5 s reads as 479 minutes and 5x seconds; 16 h reads as 959.
            Assert.StartsWith(next.Hour == 20 ? "479:5" : "959:5", lottery.CountTimeStrShow.Value);
        }
        finally
        {
            // Runs even when an assert fails, so later tests see the real clock.
            clock.NowTimeStamp -= shift;
        }
    }

    [Fact]
    public void DrawsOfOneYearKeepGameIDsOfTheirOwn()
    {
        // A save from January 11 of last year catches up to now, past January 12 and November 2.
        SaveTests.FreshFolder();
        // Last year, so that both January 12 and November 2 lie between the save and now.
        int y = GameClock2.GameClock.ServerDateTime.Value.Year - 1;
        var round = new List<CommodityAttribute> { new CommodityAttribute { Time = new DateTime(y, 1, 11, 20, 0, 0).ToString() } };
        SaveGame.Save("GAME_CommodityMgr_Localkey", new CommodityMgr.MData { mDic = new Dictionary<int, List<CommodityAttribute>> { [1] = round } });
        var mgr = new CommodityMgr();
        // Two draws a day: 2 × the days from January 11 indexes the round drawn on November 2.
        CommodityAttribute nov2 = mgr.GetDataOnIndex(2 * (new DateTime(y, 11, 2) - new DateTime(y, 1, 11)).Days)[0];
        // Written with unpadded parts, January 12 and November 2 at the same hour give the same
        // digits (1,12 against 11,2). The lookup by GameID must still return the November record.
        Assert.Equal(new DateTime(y, 11, 2, 12, 0, 0).ToString(), mgr.GetData(nov2.GameID).Time);
    }
}

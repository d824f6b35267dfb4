/*
 * Plays the main panel and its side panels from a copy of the past-guide save, with chosen fields
 * of persistentInfo.json overwritten by From. The checks cover level rewards, sign-in, pets, lucky
 * money, the fortune bag, the turntable and the limited envelopes. Each play's looks, log and
 * saved profile are checked. Timed waits matter: tips and buttons are read after set delays, and
 * some steps must wait for a tip to clear or for a timer to run down.
 */
using Xunit;

/// <summary>The main panel and the side panels, played from the first scene by a player past the guide.</summary>
public class SidePanelTests
{
    /// <summary>
    /// The past-guide profile opens YaSuiPanel on its own at start, so Main closes it to reach the
    /// main panel.
    /// </summary>
    const string Main = "wait 4;click YaSuiPanel/ui/exitBtn/exitBtn;wait 0.2;";

    static Play From(string commands, params (string Field, object Value)[] changes) =>
        Play.Run(commands, Saves.Copy(Saves.PastGuide, changes));

    [Fact]
    public void TheMainPanelShowsTheLevelTheBarsTheRedDotsAndOpensItsPanels()
    {
        // Level 7 and overLevel 9: the label and the quiz both follow overLevel and show 9.
        Play play = From(Main + "look;click getFillBtn;wait 0.3;click GetFillPanel/ui/exitBtn/exitBtn;wait 0.2;look;click signBtn;wait 0.3;look;"
                         + "click SignPanel/ui/backBtn/backBtn;click petBtn;wait 0.3;look;click PetPanel/ui/backBtn/backBtn;click startGame;wait 0.3;look",
            ("Level", 7), ("overLevel", 9));
        string main = play.Look(0);
        Assert.Contains("level/level \"第9关\"", main);
        Assert.Contains("before image=UI/QuestionType/before/chengyu", main);
        Assert.Contains("now image=UI/QuestionType/now/picture", main);
        Assert.Contains("later image=UI/QuestionType/next/changshi", main);
        Assert.Contains("cashBtnText \"0.00%\"", main);
        Assert.Contains("ysText \"0.00%\"", main);
        Assert.Contains("signRed/signRed\n", main);
        // The line "child0" under a button marks the child shown on it. It stays on getFillBtn
        // after that panel closes.
        Assert.Contains("petBtn/petBtn [button]\n  child0\n", main);
        Assert.Contains("getFillBtn/getFillBtn [button]\n  child0\n", main);
        Assert.Contains("getFillBtn/getFillBtn [button]\n  child0\n", play.Look(1));
        Assert.Contains("SignPanel/ui/btnSign/btnSign [button]", play.Look(2));
        Assert.Contains("PetPanel/ui/money/money", play.Look(3));
        Assert.Contains("questionIndex \"第9题\"", play.Look(4));
        Assert.DoesNotContain("MainPanel", play.Look(4));
    }

    [Fact]
    public void SigningInAdvancesTheDayAndGivesProgressOrLotteryTickets()
    {
        // After signing, clicking btnsSign[0] must not play the video again, and leaving the panel
        // plays the interstitial.
        Play progress = From(Main + "click signBtn;wait 0.3;click btnSign;wait 0.5;look;click PopupPanel/ui/ok3Btn/ok3Btn;click btnsSign[0];wait 0.3;"
                             + "click SignPanel/ui/backBtn/backBtn;wait 0.3;look");
        Assert.Contains("[ad] rewarded qd_video", progress.Log);
        Assert.Contains("addHBfill3 \"+", progress.Look(0));
        Assert.Contains("btnSign/btnSign [button, disabled]", progress.Look(0));
        Assert.Contains("\"indexSign\":1", progress.Save);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(progress.Log, "rewarded qd_video"));
        Assert.Contains("[ad] interstitial qd_half", progress.Log);
        Assert.DoesNotContain("signRed", progress.Look(1));

        // With indexSign at 3, one sign-in gives three tickets. The first code shown leads the
        // saved iphoneSign list, and iphoneTurn stays empty.
        Play tickets = From(Main + "click signBtn;wait 0.3;click btnSign;wait 0.5;look", ("indexSign", 3));
        Assert.Contains("paperInfo \"签到获得了3张抽奖券\"", tickets.Look());
        var codes = System.Text.RegularExpressions.Regex.Matches(tickets.Look(), "awardPaper\\(Clone\\)\\[\\d\\]/ui/num/num \"(\\d{8})\"");
        Assert.Equal(3, codes.Count);
        Assert.Matches("\"iphoneSign\":\\[\"" + codes[0].Groups[1].Value + "\",\"\\d{8}\",\"\\d{8}\"\\]", tickets.Save);
        Assert.Contains("\"iphoneTurn\":[]", tickets.Save);
    }

    [Fact]
    public void PetsAreLockedClaimableOrClaimedAndTheClaimPaysMoneyAndProgress()
    {
        // Each step clicks, looks, then waits 2 s so the tip clears before the next click.
        string Pet(int i, string button) => $"click petItem(Clone)[{i}]/ui/{button}/{button};wait 0.3;look;wait 2;";
        // Looks: 0 is the list, 1 the ad claim of pet 0, 2 pet 0 clicked again, 3 the locked pet
        // 1, and 4 the cash button.
        Play play = From(Main + "click petBtn;wait 0.3;look;" + Pet(0, "adGetBtn") + "click PopupPanel/ui/ok2Btn/ok2Btn;"
                         + Pet(0, "adGotbtn") + Pet(1, "unlockBtn") + "click PetPanel/ui/cashBtn/cashBtn;wait 0.3;look");
        string pets = play.Look(0);
        Assert.Contains("petItem(Clone)[0]/ui/adGetBtn/adGetBtn [button]", pets);
        Assert.Contains("petItem(Clone)[1]/ui/unlockText/unlockText \"5关解锁\"", pets);
        Assert.Contains("petItem(Clone)[1]/ui/unlockBtn/unlockBtn [button]", pets);
        Assert.Contains("[ad] rewarded czcw_video", play.Log);
        Assert.Matches("hbText1 \"\\+0\\.\\d+元\"", play.Look(1));
        Assert.Contains("addHBfill1 \"+", play.Look(1));
        Assert.Contains("petItem(Clone)[0]/ui/adGotbtn/adGotbtn [button]", play.Look(1));
        Assert.Matches("PetPanel/ui/money/money \"0\\.\\d+元\"", play.Look(1));
        Assert.Contains("tipTF \"请次日再来\"", play.Look(2));
        Assert.Contains("tipTF \"未满足领取条件\"", play.Look(3));
        Assert.Contains("tipTF \"未满足提现条件\"", play.Look(4));
    }

    [Fact]
    public void LevelRewardsAreClaimedInOrderAndTakenRowsGo()
    {
        // Clicks one row's claim button and looks at once, while the tip is still up.
        string Row(int i) => $"click GetFillItem(Clone)[{i}]/ui/getFillBtn/getFillBtn;wait 0.3;look;";
        // At level 7: row 1 before row 0 is refused, row 0 pays 5%, and row 2 is out of reach. The
        // reopened list has dropped the level 2 row.
        Play play = From(Main + "click getFillBtn;wait 0.3;look;" + Row(1) + "wait 2;" + Row(0) + "click PopupPanel/ui/ok3Btn/ok3Btn;wait 2;"
                         + Row(2) + "click GetFillPanel/ui/exitBtn/exitBtn;wait 0.2;look;click getFillBtn;wait 0.3;look", ("Level", 7), ("overLevel", 7));
        Assert.Contains("GetFillItem(Clone)[9]/ui/levelInfo/levelInfo", play.Look(0));
        Assert.Contains("tipTF \"请先完成上一档提现任务\"", play.Look(1));
        Assert.Contains("addHBfill3 \"+5.00%\"", play.Look(2));
        Assert.Contains("tipTF \"未满足领取条件\"", play.Look(3));
        Assert.Contains("getFillBtn/getFillBtn [button]\n  child0\n", play.Look(4));
        string reopened = play.Look(5);
        Assert.Contains("GetFillItem(Clone)[0]/ui/levelInfo/levelInfo \"通过第5关\"", reopened);
        // Nine rows remain, the last one being level 28.
        Assert.Contains("GetFillItem(Clone)[8]/ui/levelInfo/levelInfo \"通过第28关\"", reopened);
        Assert.DoesNotContain("通过第2关", reopened);
    }

    [Fact]
    public void LuckyMoneyOpensByItselfAndItsAdFillsEveryCard()
    {
        Play play = From("wait 4;look;click adGetBtn;wait 1;look;click YaSuiItem(Clone)[0]/ui/cashBtn/cashBtn;wait 0.3;look;wait 2;"
                         + "click YaSuiItem(Clone)[2]/ui/cashBtn/cashBtn;wait 0.3;look",
            ("yasuiDates", new[] { new { isGetAward = false, fill = 0.9, multipleTimes = 0 }, new { isGetAward = false, fill = 0.0, multipleTimes = 2 },
                new { isGetAward = false, fill = 1.0, multipleTimes = 1 }, new { isGetAward = false, fill = 0.0, multipleTimes = 1 } }));
        Assert.Contains("YaSuiPanel/ui/lastTimes/lastTimes \"10\"", play.Look(0));
        string filled = play.Look(1);
        // One ad uses a count of 10 and fills every card. Card 0 reaches 100% and pays out, while
        // cards 1 and 3 rise to 10% and 2%.
        Assert.Contains("lastTimes/lastTimes \"9\"", filled);
        Assert.Contains("YaSuiItem(Clone)[0]/ui/proText/proText \"100%\"", filled);
        Assert.Contains("YaSuiItem(Clone)[0]/ui/cashBtn/cashBtn [button]", filled);
        Assert.Contains("YaSuiItem(Clone)[1]/ui/proText/proText \"10%\"", filled);
        Assert.Contains("YaSuiItem(Clone)[3]/ui/proText/proText \"2%\"", filled);
        Assert.Contains("[payout] withdraw YS1 granted", play.Log);
        Assert.DoesNotContain("YaSuiItem(Clone)[0]/ui/cashBtn", play.Look(2));
        // Card 2 is full, but its claim is refused with the daily quota tip.
        Assert.Contains("tipTF \"今日名额已用完,请明日再试\"", play.Look(3));

        // With vedioNum at 0, the button gives a tip and plays no video.
        Play none = From("wait 4;click adGetBtn;wait 0.3;look", ("vedioNum", 0));
        Assert.Contains("tipTF \"今日抽奖次数已完\"", none.Look());
        Assert.DoesNotContain("rewarded ysq_video", none.Log);

        Play skipped = From("wait 4;look", ("isYaSui", true));
        Assert.DoesNotContain("YaSuiPanel", skipped.Look());

        var claimed = new { isGetAward = true, fill = 1.0, multipleTimes = 0 };
        Play allClaimed = From(Main + "look", ("yasuiDates", new[] { claimed, claimed, claimed, claimed }));
        // When all four cards are claimed, the main panel shows 100%.
        Assert.Contains("MainPanel/ui/ysText/ysText \"100%\"", allClaimed.Look());
    }

    [Fact]
    public void TheFortuneBagFromTheMainPanelGivesTheProgressPopup()
    {
        // Makes the level-clear bag on level 3, closes it unopened, then opens it from the main
        // panel through lastBtn, which pays through the video and leaves level 4.
        Play play = From("wait 4;click startGame;wait 0.3;click btn2;wait 3.5;click SuperBagPanel/ui/closeBtn/closeBtn;wait 0.3;click backBtn;wait 0.3;"
                         + "click lastBtn;wait 0.3;click openBtn;wait 1;look;click PopupPanel/ui/okBtn/okBtn;wait 0.3;look",
            ("Level", 3), ("overLevel", 3), ("answerNum", 2));
        Assert.Contains("[ad] rewarded hbfd_video", play.Log);
        Assert.Contains("PopupPanel/ui/hbText/hbText \"+", play.Look(0));
        Assert.Contains("MainPanel/ui/level/level \"第4关\"", play.Look(1));
        Assert.DoesNotContain("lastBtn", play.Look(1));
        Assert.DoesNotContain("PopupPanel", play.Look(1));
    }

    [Fact]
    public void TheTurntableSpinsFreeOrForAnAdAndPaysItsSlot()
    {
        // TurntableIndex 24 makes the free spin land on the slot worth two tickets. Both are saved
        // to iphoneTurn, the count drops from 10 to 9, and the ad button appears.
        Play free = From("wait 4;click startGame;wait 0.3;click turnTableBtn;wait 0.3;look;click btnBegin;wait 3;look", ("TurntableIndex", 24));
        Assert.Contains("TurntablePage/ui/btnBegin/btnBegin [button]", free.Look(0));
        Assert.Contains("lastTurntableText \"10\"", free.Look(0));
        Assert.Contains("paperInfo \"转盘获得了2张抽奖券\"", free.Look(1));
        Assert.Contains("lastTurntableText \"9\"", free.Look(1));
        Assert.Contains("TurntablePage/ui/adGetBtn/adGetBtn [button]", free.Look(1));
        Assert.Matches("\"iphoneTurn\":\\[\"\\d{8}\",\"\\d{8}\"\\]", free.Save);

        // All three reset flags are already true, so opening the page keeps the saved
        // TurntableNum.
        var flags = new (string, object)[] { ("isZeroRest", true), ("isTwelveRest", true), ("isEighteenRest", true) };
        Play ad = From("wait 4;click startGame;wait 0.3;click turnTableBtn;wait 0.3;click adGetBtn;wait 3;look",
            ("TurntableNum", 3), flags[0], flags[1], flags[2]);
        Assert.Contains("[ad] rewarded luckyzp_video", ad.Log);
        Assert.Contains("lastTurntableText \"2\"", ad.Look());

        Play none = From("wait 4;click startGame;wait 0.3;click turnTableBtn;wait 0.3;look", ("TurntableNum", 0), flags[0], flags[1], flags[2]);
        Assert.Contains("TurntablePage/ui/adGetBtn/adGetBtn [button, disabled]", none.Look());

        // With every flag false, opening the page resets the count to 10 and sets exactly one
        // flag.
        Play reset = From("wait 4;click startGame;wait 0.3;click turnTableBtn;wait 1.2;click btnBack;wait 0.2;click turnTableBtn;wait 0.2;look",
            ("TurntableNum", 3), ("isZeroRest", false), ("isTwelveRest", false), ("isEighteenRest", false));
        Assert.Contains("lastTurntableText \"10\"", reset.Look());
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(reset.Save, "Rest\":true"));
    }

    [Fact]
    public void TheLimitedEnvelopeCountsDownThenPaysAndRestarts()
    {
        const string Button = "click limitGetScript1/ui/limitBt/limitBt;wait 0.3;look;";
        // initDownTime 3 and timeBagNum 5 start the envelopes; the CD tip is read while the timer
        // still runs.
        Play play = From("wait 4;look;wait 2;" + Button + "wait 8;" + Button + "wait 2;look;click threeBtn;wait 0.3;look;click PopupPanel/ui/ok1Btn/ok1Btn;wait 0.3;look",
            ("initDownTime", 3), ("timeBagNum", 5));
        // Reads the single seconds digit of one script's timer in one look.
        int Left(int look, int button) => int.Parse(System.Text.RegularExpressions.Regex.Match(play.Look(look), $"limitGetScript{button}/ui/lTF/lTF \"00:0(\\d)\"").Groups[1].Value);
        // About two seconds pass between looks 0 and 1, and both scripts show the same time.
        Assert.InRange(Left(0, 1) - Left(1, 1), 2, 3);
        Assert.Equal(Left(1, 1), Left(1, 2));
        Assert.Contains("tipTF \"正在CD中，请时间到后再领取\"", play.Look(1));
        Assert.Contains("LimitPanel/ui/hbNum/hbNum \"400\"", play.Look(2));
        Assert.DoesNotContain("getBtn", play.Look(2));
        Assert.Contains("LimitPanel/ui/getBtn/getBtn [button]", play.Look(3));
        // threeBtn pays three times the 400 shown, adds 1200 to hbCoin, raises timeBagNum to 6 and
        // restarts the timer at 8.
        Assert.Contains("getAwardText \"+1200\"", play.Look(4));
        Assert.Contains("limitGetScript1/ui/lTF/lTF \"00:08\"", play.Look(4));
        Assert.Contains("\"hbCoin\":1200", play.Save);
        Assert.Contains("\"timeBagNum\":6", play.Save);
    }
}

/*
 * Checks GameData's progress rules inside this test process, on the one profile that InProcess
 * starts and every test here edits in place. Because of that, each test sets the fields it asserts
 * on instead of assuming a fresh profile.
 */
using Xunit;

/// <summary>The rules of the player's progress that the quiz, cash-out and sign-in jobs rest on.</summary>
[Collection("game statics")]
public class GameDataRuleTests
{
    /// <summary>
    /// Reading InProcess.Data first forces the one-time start (scene, tables, save) before
    /// GameData.Instance is used.
    /// </summary>
    static PlayerInfo Info => InProcess.Data != null ? GameData.Instance.PlayerInfo : null;

    [Fact]
    public void ProgressPastAFullStageCarriesIntoTheNextAndTheStageCaps()
    {
        foreach (HBData stage in Info.hBDatas) stage.curPro = 0;
        Info.proIndex = 1;
        Info.hbIDIndex = 5;
        // Worked case: stage 1 at 95 plus 10 fills it to 100. The remaining 5 carries into stage
        // 2, proIndex goes from 1 to 2 and hbIDIndex from 5 to 6.
        Info.hBDatas[1].curPro = 95;
        GameData.Instance.AddPro(10);
        Assert.Equal(100, Info.hBDatas[1].curPro);
        Assert.Equal(5, Info.hBDatas[2].curPro, 3);
        Assert.Equal(2, Info.proIndex);
        Assert.Equal(6, Info.hbIDIndex);

        // Stage 2 is not full, so a second 10 only raises it to 15 and proIndex stays at 2.
        GameData.Instance.AddPro(10);
        Assert.Equal(15, Info.hBDatas[2].curPro, 3);
        Assert.Equal(2, Info.proIndex);
    }

    [Fact]
    public void TicketsGoUnderTheirPhoneAndLabel()
    {
        Info.iphoneSign.Clear();
        Info.iphoneTurn.Clear();
        Info.huaWeiSign.Clear();
        GameData.Instance.SaveAwadPaper("iphone", "签到", "11111111");
        GameData.Instance.SaveAwadPaper("iphone", "转盘", "22222222");
        GameData.Instance.SaveAwadPaper("huaWei", "签到", "33333333");
        GameData.Instance.SaveAwadPaper("other", "签到", "44444444");
        Assert.Equal(new[] { "11111111" }, Info.iphoneSign);
        Assert.Equal(new[] { "22222222" }, Info.iphoneTurn);
        Assert.Equal(new[] { "33333333" }, Info.huaWeiSign);
    }

    [Fact]
    public void TheStreakGrowsByOneAndResetsAndThePastTheLastLevelIsRandom()
    {
        // The first call with true clears whatever streak the profile held, so the two calls with
        // false count from 0 to 2.
        GameData.Instance.AddDoubleIndex(true, 0);
        GameData.Instance.AddDoubleIndex(false, 1);
        GameData.Instance.AddDoubleIndex(false, 1);
        Assert.Equal(2, Info.doubleIndex);
        GameData.Instance.AddDoubleIndex(true, 0);
        Assert.Equal(0, Info.doubleIndex);

        // 29 stays as it is; only 30 is redrawn, into 1 to 29.
        Info.Level = 29;
        GameData.Instance.RandomLevel();
        Assert.Equal(29, Info.Level);
        Info.Level = 30;
        GameData.Instance.RandomLevel();
        Assert.InRange(Info.Level, 1, 29);
    }

    [Fact]
    public void AFailedVideoGivesNothingAndUsesUpNothing()
    {
        Info.indexSign = 0;
        Info.timeLastSign = System.DateTime.Now.AddDays(-1);
        UIManager.Instance.Show<SignPanel>();
        UnityEngine.Player.Step();
        // Only the next video fails, so the first click must leave both the index and the date
        // alone, and the second click signs day one.
        Services.AdNetwork.FailNextVideo = true;
        UnityEngine.Player.Execute("click SignPanel/ui/btnSign/btnSign");
        Assert.Equal(0, Info.indexSign);
        Assert.NotEqual(System.DateTime.Now.DayOfYear, Info.timeLastSign.DayOfYear);
        UnityEngine.Player.Execute("click SignPanel/ui/btnSign/btnSign");
        Assert.Equal(1, Info.indexSign);
        UnityEngine.Player.Execute("click SignPanel/ui/backBtn/backBtn");
    }

    [Fact]
    public void TheWheelTurnsAndStopsOnTheDrawnSlot()
    {
        var wheel = (UnityEngine.RectTransform)new UnityEngine.GameObject("wheel").transform;
        bool stopped = false;
        // After 1 s the wheel has moved but not stopped. After 2.1 s in all, the callback has run
        // and the angle modulo 360 is -180.
        wheel.StartTurn(0, 2, true, 3, () => stopped = true);
        UnityEngine.Player.Wait(1);
        Assert.False(stopped);
        Assert.NotEqual(0, wheel.eulerAngles.z);
        UnityEngine.Player.Wait(1.1f);
        Assert.True(stopped);
        Assert.Equal(-180, wheel.eulerAngles.z % 360, 3);
    }
}

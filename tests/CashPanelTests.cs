/*
 * Drives the cash panel inside the test process instead of through a scripted run. It edits the
 * shared player data, shows the panel through the UI manager and plays commands directly, so it
 * belongs to the collection that keeps tests touching game statics from running side by side.
 */
using UnityEngine;
using Xunit;

/// <summary>The cash panel, opened the one way the game's code offers.</summary>
[Collection("game statics")]
public class CashPanelTests
{
    /// <summary>
    /// Every command is followed by two simulated seconds of frames before the next look.
    /// </summary>
    static string Do(string command) => Player.Execute(command) + Player.Execute("wait 2");

    [Fact]
    public void TheCashPanelShowsItsTiersSignsInOnceADayAndStepsItsBox()
    {
        PlayerInfo info = InProcess.Data.playerInfo;
        info.hbCoin = 150000;
        info.signNum100 = 1;
        info.isUnlock100 = false;
        // The last sign-in is set to yesterday, so today's first sign-in is allowed and the second
        // one below is refused.
        info.cashtimeLastSign = System.DateTime.Now.AddDays(-1);
        info.geZi = 1;
        info.cashGeziFill = 0;
        UIManager.Instance.Show<CashPanel>();
        string shown = Player.Execute("look");
        Assert.Contains("one100/one100 \"提现10元\"", shown);
        Assert.Contains("two300/two300 \"提现30元\"", shown);
        Assert.Contains("three500/three500 \"提现50元\"", shown);
        Assert.Contains("CashPanel/ui/hbCoin/hbCoin \"150000\"", shown);
        // 150000 coins show as ≈15.00, which is 10000 coins to one yuan.
        Assert.Contains("cashMoney/cashMoney \"≈15.00元\"", shown);
        Assert.Contains("signText/signText \"签到2次，已签到1/2次\"", shown);
        Assert.Contains("moneyType/moneyType \"0.3元\"", shown);
        Assert.Contains("CashPanel/ui/signParent/signParent", shown);

        Do("click CashPanel/ui/signBtn/signBtn");
        string signed = Player.Execute("look");
        Assert.Contains("tipTF/tipTF \"恭喜你获得10倍提现（100元）\"", signed);
        Assert.Contains("one100/one100 \"提现100元\"", signed);
        Assert.Contains("signText/signText \"签到10次，已签到0/10次\"", signed);
        Do("click CashPanel/ui/signBtn/signBtn");
        Assert.Contains("tipTF/tipTF \"今日已签到,请明日再签到\"", Player.Execute("look"));
        Assert.Equal(0, info.signNum100);

        Do("click CashPanel/ui/two/two");
        Assert.DoesNotContain("signParent", Player.Execute("look"));
        Do("click CashPanel/ui/can/can");
        Assert.Contains("tipTF/tipTF \"红包币不足，闯关可获得红包币！\"", Player.Execute("look"));
        Do("click CashPanel/ui/cashBtn/cashBtn");
        Assert.Contains("tipTF/tipTF \"余额不足,无法提现\"", Player.Execute("look"));

        // Four clicks on addGezi leave the box at 1. The fifth moves it to 2, empties its fill and
        // raises the shown amount from 0.3 to 0.5.
        for (int i = 0; i < 4; i++) Player.Execute("click addGezi");
        Assert.Equal(1, info.geZi);
        Player.Execute("click addGezi");
        Assert.Equal(2, info.geZi);
        Assert.Equal(0, info.cashGeziFill);
        Assert.Contains("moneyType/moneyType \"0.5元\"", Player.Execute("look"));
    }
}

/*
 * Plays the game from its first scene through scripted runs and checks the guide's first stage
 * withdrawal and the cash-out list. It checks which stages can be withdrawn, what the coin balance
 * and its money estimate show, and which tips appear when a withdrawal is refused.
 */
using Xunit;

/// <summary>The new-player guide and the cash-out screen, played from the first scene.</summary>
public class CashOutTests
{
    [Fact]
    public void TheGuideBagPaysCashesStageOneAndEndsForGood()
    {
        // A look is spliced in just before ProgressPanel is clicked, so the screen right after the
        // withdrawal can be read as afterWithdraw, and the closing look shows where the guide
        // ends.
        Play play = Play.Run(Saves.Guide.Replace("click ProgressPanel", "look;click ProgressPanel") + ";look");
        string afterWithdraw = play.Look(0);
        Assert.Contains("[payout] withdraw HB1 granted", play.Log);
        Assert.DoesNotContain("hbItem(Clone)[0]/ui/cashBtn", afterWithdraw);
        Assert.Contains("hbCoinText \"0\"", afterWithdraw);
        Assert.Contains("tipTF \"现在返回游戏界面继续游戏吧\"", afterWithdraw);
        string main = play.Look(1);
        Assert.Contains("MainPanel/ui/startGame/startGame [button]", main);
        Assert.DoesNotContain("UIGuidePanel", main);
        Assert.DoesNotContain("GamePanel", main);
        Assert.Contains("\"isEndNewPeopleGuide\":true", play.Save);

        // A second run on the first run's saved data checks that the guide stays over for good: no
        // guide panel appears, and the question counter has moved on to question 2.
        Play restart = Play.Run("wait 4;look;click startGame;wait 0.5;look", play.Data);
        Assert.DoesNotContain("UIGuidePanel", restart.Look(0) + restart.Look(1));
        Assert.Contains("questionIndex \"第2题\"", restart.Look(1));
    }

    [Fact]
    public void TheCashOutScreenListsTheStagesAndWithdrawsAFullOneWithEnoughCoins()
    {
        // Stage 0 is already claimed, stages 1 and 3 are full and unclaimed, and stage 2 sits at
        // 40%, so only stage 2's button shows as disabled.
        var stages = new[]
        {
            new { curPro = 100, isGet = true, isGetHBCoin = true }, new { curPro = 100, isGet = false, isGetHBCoin = false },
            new { curPro = 40, isGet = false, isGetHBCoin = false }, new { curPro = 100, isGet = false, isGetHBCoin = false },
        };
        string Item(int i) => $"click hbItem(Clone)[{i}]/ui/cashBtn/cashBtn;wait 0.3;look;";

        // In the poor run, 5000 coins show as ≈0.50; in the rich run, 25000 less the withdrawal
        // leaves 15000, shown as ≈1.50. Both give 10000 coins to 1.00.
        Play poor = Play.Run("wait 4;click MainPanel/ui/cashBtn/cashBtn;wait 0.5;look;" + Item(1) + Item(1) + "wait 2;" + Item(3),
            Saves.Copy(Saves.PastGuide, ("hBDatas", stages), ("hbCoin", 5000)));
        string list = poor.Look(0);
        Assert.Contains("hbItem(Clone)[1]/ui/hbmoneyText/hbmoneyText \"1!\"", list);
        Assert.Contains("hbItem(Clone)[2]/ui/progressText/progressText \"40.00%\"", list);
        Assert.Contains("hbItem(Clone)[2]/ui/cashBtn/cashBtn [button, disabled]", list);
        Assert.Contains("hbItem(Clone)[3]/ui/hbmoneyText/hbmoneyText \"20!\"", list);
        Assert.Contains("hbCoinText \"5000\"", list);
        Assert.Contains("moenyText \"≈0.50\"", list);
        Assert.Contains("[wechat] sign-in", poor.Log);
        // Look(2) comes from the second click on stage 1 and Look(3) from stage 3 after two
        // seconds. Neither one grants a withdrawal.
        Assert.Contains("tipTF \"红包币不足\"", poor.Look(2));
        Assert.Contains("tipTF \"今日名额已用完,请明日再试\"", poor.Look(3));
        Assert.DoesNotContain("[payout] withdraw", poor.Log);

        Play rich = Play.Run("wait 4;click MainPanel/ui/cashBtn/cashBtn;wait 0.5;" + Item(1) + Item(1),
            Saves.Copy(Saves.PastGuide, ("hBDatas", stages), ("hbCoin", 25000)));
        Assert.Contains("[payout] withdraw HB2 granted", rich.Log);
        Assert.Contains("hbCoinText \"15000\"", rich.Look(1));
        Assert.Contains("moenyText \"≈1.50\"", rich.Look(1));
        Assert.DoesNotContain("hbItem(Clone)[1]/ui/cashBtn", rich.Look(1));
    }
}

/*
 * Plays the game's startup through Play.Run scripts of semicolon-separated commands, then checks
 * the printed scene, the log and the save. Passing first.Data to later runs starts them from the
 * save that the first run left, so the launches build on each other.
 */
using System.IO;
using Xunit;

/// <summary>The launch and the WeChat login, played from the first scene.</summary>
public class StartTests
{
    /// <summary>
    /// Four seconds covers the splash, as the first test shows with look, wait 4, look; the second
    /// look comes after the login click.
    /// </summary>
    const string ToLogin = "wait 4;look;click loginBtn;wait 1;look";

    [Fact]
    public void FirstLaunchShowsLoginAndLaterLaunchOpensTheQuestion()
    {
        // Look(0) is the first look command's output and Look(1) the second's, so the splash is
        // seen before the wait and the login button after it.
        Play first = Play.Run("look;wait 4;look");
        Assert.Contains("Splash/", first.Look(0));
        Assert.Contains("Canvas/LoginPanel/ui/loginBtn/loginBtn [button]", first.Look(1));
        Assert.Contains("[ad] splash simulated", first.Log);
        Assert.Contains("[ad] banner show", first.Log);
        Assert.Contains("\"isFirstGame\":true", first.Save);

        // This run logs in and quits so the save records a played game; the next run, on the same
        // data, must skip the login panel and open the first question.
        Play.Run("wait 4;click loginBtn;wait 1;quit", first.Data);
        Play third = Play.Run("wait 4;look", first.Data);
        // Carriage returns are stripped so the plain splash line matches, unlike the simulated
        // splash of the first launch.
        Assert.Contains("[ad] splash\n", third.Log.Replace("\r", ""));
        Assert.DoesNotContain("LoginPanel", third.Look());
        Assert.Contains("\"第1题\"", third.Look());
    }

    [Fact]
    public void WeChatLoginOpensQuestionOneWithTheGuideOnTheSecondAnswer()
    {
        Play play = Play.Run(ToLogin);
        string question = play.Look(1);
        Assert.DoesNotContain("LoginPanel", question);
        Assert.Contains("questionIndex \"第1题\"", question);
        Assert.Contains("answerNum \"答对:0/3\"", question);
        Assert.Contains("btn2/btn2 [button]", question);
        Assert.Contains("tipTF \"请选择正确答案\"", question);
        Assert.Contains("wxTX image=WeChat/avatar_test_openid", question);
        Assert.Contains("[wechat] sign-in", play.Log);
        Assert.Contains(">>>>测试玩家", play.Log);
    }
}

/*
 * Runs the game on saved data prepared by Saves.Copy and reads back the JSON files it writes. It
 * checks that a save from an earlier day resets the daily counters while keeping coins and level,
 * and that playtime restarts on a new day. It also checks that background music and click sounds
 * play in order as panels change.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The daily reset, playtime and the music, played from the first scene.</summary>
public class DailyTests
{
    /// <summary>
    /// Year, month and day joined by underscores with no zero padding, the same form the save's
    /// ResurgenceTime uses.
    /// </summary>
    static string Today => DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day;

    static JObject Saved(Play play, string file = "persistentInfo") => JObject.Parse(File.ReadAllText(Path.Combine(play.Data, file + ".json")));

    [Fact]
    public void ANewDayResetsTheDailyClaimsAndKeepsTheProgress()
    {
        var claimed = new (string, object)[] { ("timeBagNum", 3), ("vedioNum", 2), ("haveGot", new[] { true, true, false, false }), ("hbCoin", 555) };
        // An old ResurgenceTime makes this load count as a new day, so the claims reset to 0, 10
        // and all false while hbCoin and Level stay.
        JObject newDay = Saved(Play.Run("wait 5;quit", Saves.Copy(Saves.PastGuide, claimed.Append(("ResurgenceTime", "2020_1_1")).ToArray())));
        Assert.Equal(Today, (string)newDay["ResurgenceTime"]);
        Assert.Equal(0, (int)newDay["timeBagNum"]);
        Assert.Equal(10, (int)newDay["vedioNum"]);
        Assert.Equal("[false,false,false,false]", newDay["haveGot"].ToString(Newtonsoft.Json.Formatting.None));
        Assert.Equal(555, (int)newDay["hbCoin"]);
        Assert.Equal(2, (int)newDay["Level"]);

        JObject sameDay = Saved(Play.Run("wait 5;quit", Saves.Copy(Saves.PastGuide, claimed.Append(("ResurgenceTime", Today)).ToArray())));
        Assert.Equal(3, (int)sameDay["timeBagNum"]);
        Assert.Equal(2, (int)sameDay["vedioNum"]);
        Assert.True((bool)sameDay["haveGot"][0]);
    }

    [Fact]
    public void PlaytimeStartsAtLoadAndStartsAgainOnANewDay()
    {
        string data = Saves.Copy(Saves.PastGuide);
        // The saved playtime is 500 seconds on an earlier day. After a three-second run the count
        // lies between 2 and 5, showing it restarted instead of reaching about 503.
        File.WriteAllText(Path.Combine(data, "Utils_ReckonTime.json"), "{\"NowTime\":\"2020-01-01T10:00:00\",\"Seconds\":500}");
        JObject newDay = Saved(Play.Run("wait 3;quit", data), "Utils_ReckonTime");
        Assert.InRange((int)newDay["Seconds"], 2, 5);
        Assert.Equal(DateTime.Now.Date, ((DateTime)newDay["NowTime"]).ToLocalTime().Date);

        JObject later = Saved(Play.Run("wait 2;quit", data), "Utils_ReckonTime");
        // The second run falls on the same day, so its two seconds add to the total, checked
        // within 1 to 4 more.
        Assert.InRange((int)later["Seconds"], (int)newDay["Seconds"] + 1, (int)newDay["Seconds"] + 4);
    }

    [Fact]
    public void TheMusicFollowsThePanelsAndButtonsClick()
    {
        Play play = Play.Run("wait 4;click startGame;wait 0.5;click backBtn;wait 0.5", Saves.Copy(Saves.PastGuide));
        // The log is cut at the first audio line. The pattern checks only order, with other lines
        // allowed between: game music starts, then main music stops and a click plays, then main
        // music returns, game music stops and a final click plays.
        string log = play.Log.Substring(play.Log.IndexOf("[audio]"));
        Assert.StartsWith("[audio] play 主界面背景音效", log);
        Assert.Matches(@"play 游戏中背景音效\n(.*\n)*.*stop 主界面背景音效\n(.*\n)*.*play 功能按钮点击\n.*play 主界面背景音效\n(.*\n)*.*stop 游戏中背景音效\n.*play 功能按钮点击", log.Replace("\r", ""));
    }
}

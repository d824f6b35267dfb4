/*
 * Plays the quiz from a copy of the past-guide save, with Level, overLevel and answerNum
 * overwritten. The level picks the question and its type, and answerNum seeds the count of right
 * answers. Each test then checks the question screen and the win, lose, level-clear bag and exit
 * panels through the looks, the log and the saved persistentInfo.json.
 */
using Xunit;

/// <summary>The quiz, played from the first scene by a player past the guide.</summary>
public class QuizTests
{
    /// <summary>
    /// Waits for the first scene, then opens the quiz from it.
    /// </summary>
    const string Start = "wait 4;click startGame;wait 0.5;";

    /// <summary>
    /// Level and overLevel are set together, so the quiz opens on that question.
    /// </summary>
    static Play At(int level, string commands, int answerNum = 1) =>
        Play.Run(commands, Saves.Copy(Saves.PastGuide, ("Level", level), ("overLevel", level), ("answerNum", answerNum)));

    [Fact]
    public void EachQuestionTypeShowsItsOwnPartAndArt()
    {
        // The levels used here map to types as the asserts show: 2 is a picture, 3 an idiom with
        // an image, 6 an idiom in text, 4 and 9 songs, and 5 general knowledge.
        Play picture = At(2, Start + "look");
        Assert.Contains("questionIndex \"第2题\"", picture.Look());
        Assert.Contains("picTrans/picTrans\n", picture.Look());
        Assert.Contains("questionPicmig image=Qestion/TJ/tj_01", picture.Look());
        Assert.Contains("bg image=Prefabs/QuestionType/Picture/BG", picture.Look());

        Play idiomImage = At(3, Start + "look");
        Assert.Contains("chengyuTrans/chengyuTrans\n", idiomImage.Look());
        Assert.Contains("imagePart/imagePart\n", idiomImage.Look());
        Assert.Contains("questionImg image=Qestion/CY/cy_01", idiomImage.Look());

        Play idiomText = At(6, Start + "look");
        Assert.DoesNotContain("imagePart/imagePart\n", idiomText.Look());
        Assert.Contains("chengYuDes \"", idiomText.Look());

        Play song = At(4, Start + "look", answerNum: 5);
        Assert.Contains("MusicTrans/MusicTrans\n", song.Look());
        Assert.Contains("questionMusic \"请问这首歌的名字\"", song.Look());
        Assert.Contains("musicDes \"两只老虎\\n两只老虎\\n跑得快\\n跑得快\"", song.Look());
        // With answerNum at 5, the counter still shows 3/3.
        Assert.Contains("answerNum \"答对:3/3\"", song.Look());

        Play lyrics = At(9, Start + "look");
        Assert.Contains("questionMusic \"请补充下面歌词\"", lyrics.Look());

        Play general = At(5, Start + "look");
        Assert.Contains("changshiTarns/changshiTarns\n", general.Look());
        Assert.Contains("changshiDes \"", general.Look());
        Assert.Contains("cashBtnText \"", general.Look());
        Assert.Contains("ysText \"0.00%\"", general.Look());
    }

    [Fact]
    public void ARightAnswerShowsTheWinPanelAndItsButtonsLeadToTheNextQuestion()
    {
        // btn1 is the right answer on level 2. At 0.5 s the win panel shows its rewards without
        // nextBtn; by 2.5 s nextBtn is there and leads to question 3.
        Play next = At(2, Start + "click btn1;wait 0.5;look;wait 2;look;click nextBtn;wait 0.5;look");
        Assert.Contains("passLevelAward \"+", next.Look(0));
        Assert.Contains("addfill \"+", next.Look(0));
        Assert.DoesNotContain("nextBtn", next.Look(0));
        Assert.Contains("WinPanel/ui/nextBtn/nextBtn [button]", next.Look(1));
        Assert.DoesNotContain("WinPanel", next.Look(2));
        Assert.Contains("questionIndex \"第3题\"", next.Look(2));
        Assert.Contains("\"doubleIndex\":2", next.Save);
        Assert.Matches(@"\[payout\] push \d+ HB2 \d", next.Log);

        // The ad route: the reward video, then okBtn on the popup, lands on question 3 with no
        // popup left open.
        Play ad = At(2, Start + "click btn1;wait 0.5;click adAwardBtn;wait 1;look;click okBtn;wait 0.5;look");
        Assert.Contains("[ad] rewarded level_win_video", ad.Log);
        Assert.Contains("红包进度进来", ad.Log);
        Assert.Contains("hbText \"+", ad.Look(0));
        Assert.Contains("addHBfill \"+", ad.Look(0));
        Assert.Contains("questionIndex \"第3题\"", ad.Look(1));
        Assert.DoesNotContain("PopupPanel", ad.Look(1));
    }

    [Fact]
    public void TheThirdRightAnswerOpensTheLevelClearBag()
    {
        // With two right answers already, a right answer on level 3 opens SuperBagPanel instead of
        // WinPanel. Opening the bag for the ad resets the counter to 0/3.
        Play ad = At(3, Start + "click btn2;wait 0.5;look;click openBtn;wait 0.5;click okBtn;wait 0.5;look", answerNum: 2);
        Assert.Contains("SuperBagPanel/ui/openBtn/openBtn [button]", ad.Look(0));
        Assert.DoesNotContain("WinPanel", ad.Look(0));
        Assert.Contains("[ad] rewarded level3_hb_video", ad.Log);
        Assert.Contains("questionIndex \"第4题\"", ad.Look(1));
        Assert.Contains("answerNum \"答对:0/3\"", ad.Look(1));

        // Closing the bag without the ad still moves on to question 4. The main panel then offers
        // it through lastBtn with a count of 1.
        Play close = At(3, Start + "click btn2;wait 3.5;click SuperBagPanel/ui/closeBtn/closeBtn;wait 0.5;look;click backBtn;wait 0.5;look", answerNum: 2);
        Assert.Contains("questionIndex \"第4题\"", close.Look(0));
        Assert.Contains("lastText \"1\"", close.Look(1));
        Assert.Contains("lastBtn/lastBtn [button]", close.Look(1));
    }

    [Fact]
    public void AWrongAnswerShowsTheLosePanelWhoseButtonsMoveOnOrRetry()
    {
        // A wrong answer on level 5 with answerNum 0 shows part1, whose next button skips to
        // question 6 and clears the streak.
        Play part1 = At(5, Start + "click btn2;wait 0.5;look;click nextBtn;wait 0.5;look", answerNum: 0);
        Assert.Contains("LosePanel/ui/part1/part1\n", part1.Look(0));
        Assert.DoesNotContain("part2", part1.Look(0));
        Assert.Contains("questionIndex \"第6题\"", part1.Look(1));
        Assert.Contains("\"doubleIndex\":0", part1.Save);

        // On level 2 the lose panel shows part2 instead; revive retries the same question.
        Play part2 = At(2, Start + "click btn2;wait 0.5;look;click reviveBtn;wait 0.5;look");
        Assert.Contains("LosePanel/ui/part2/part2\n", part2.Look(0));
        Assert.Contains("LosePanel/ui/exitBtn/exitBtn [button]", part2.Look(0));
        Assert.Contains("questionIndex \"第2题\"", part2.Look(1));
        Assert.DoesNotContain("LosePanel", part2.Look(1));
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhoseButtonsCloseItOrQuit()
    {
        // The process quits on sureBtn, so the screen ends with that click and no look follows it.
        Play play = At(2, Start + "key Escape;look;click ExitPanel/ui/closeBtn/closeBtn;look;key Escape;click sureBtn;look");
        Assert.Contains("ExitPanel/ui/sureBtn/sureBtn [button]", play.Look(0));
        Assert.Contains("[ad] interstitial exit_game", play.Log);
        Assert.DoesNotContain("ExitPanel", play.Look(1));
        Assert.Contains("[player] quit", play.Log);
        Assert.EndsWith("> click sureBtn\nclicked Canvas/ExitPanel/ui/sureBtn/sureBtn\n", play.Screen);
    }
}

/*
 * Tests StaticData.InitInfo in process. The shared start from InProcess loads the tables and
 * writes persistentInfo.json, and a second StaticData reads a changed value back from the same
 * folder. A save whose FileVersion is not 1.4 is replaced with a new profile.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tables load and the save is written, read back, and replaced when its version differs.</summary>
[Collection("game statics")]
public class SaveTests
{
    static string FirstFolder => InProcess.Folder;
    static StaticData Started => InProcess.Data;

    internal static string FreshFolder()
    {
        // Every later save and load in this process goes to this folder until persistentDataPath
        // is pointed elsewhere.
        string dir = Path.Combine(Path.GetTempPath(), "quiz-save-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        return dir;
    }

    [Fact]
    public void InitInfoBuildsTheTablesWritesTheSaveAndReadsItBack()
    {
        StaticData data = Started;
        Assert.Equal(30, data.questionDic.Count);
        Assert.Equal(10, data.cashGeZiDic.Count);
        Assert.Equal(4, data.petDic.Count);
        Assert.Equal(10, data.getFillDic.Count);
        Assert.Equal(4, data.yaSuiDic.Count);
        Assert.Equal(4, data.playerInfo.hBDatas.Length);
        Assert.Equal(4, data.playerInfo.yasuiDates.Count);
        Assert.True(File.Exists(Path.Combine(FirstFolder, "persistentInfo.json")));

        data.playerInfo.hbCoin = 1234;
        data.SavePlayerInfo();
        // Other tests in the collection may have moved the data path with FreshFolder, so it is
        // pointed back before reading.
        Application.persistentDataPath = FirstFolder;
        var next = new StaticData();
        next.InitInfo();
        Assert.Equal(1234, next.playerInfo.hbCoin);
    }

    [Fact]
    public void ASaveOfAnotherVersionIsReplacedByAFreshProfile()
    {
        // Forces the shared start first, so that InProcess does not write into the folder made
        // below.
        Assert.NotNull(Started);
        string dir = FreshFolder();
        File.WriteAllText(Path.Combine(dir, "persistentInfo.json"), "{\"FileVersion\":1.3,\"hbCoin\":999,\"Level\":7}");
        var data = new StaticData();
        data.InitInfo();
        // 1.3 is replaced: every value from the old file, such as hbCoin 999 and Level 7, is
        // dropped.
        Assert.Equal(1.4f, data.playerInfo.FileVersion);
        Assert.Equal(0, data.playerInfo.hbCoin);
        Assert.Equal(1, data.playerInfo.Level);
        Assert.Contains("\"FileVersion\":1.4", File.ReadAllText(Path.Combine(dir, "persistentInfo.json")));
    }
}

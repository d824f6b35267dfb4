// The example that does the Unity player's part: it registers the game's two scenes (what Unity's
// scene files would hold) and plays them as text, from "Splash", reading commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using UIFrame.ZeroLottery;
using UnityEngine;

public static class Program
{
    /// <summary>The lengths the Main scene gives its array and List fields, by "Type.field".</summary>
    public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        ["SignPanel.btnsSign"] = 7, ["SignPanel.tfsGet"] = 7, ["SignPanel.tfsSelecter"] = 7,
        ["BaseLotter_zeroPanel.LotterySprites"] = 2, ["BaseLotter_zeroPanel.LotteryBtnTextColors"] = 2,
        ["UIAttribute.RewardCodeBgSprites"] = 2, ["UIAttribute.CommoditySprites"] = 5, ["UIAttribute.CodeShowArea"] = 6,
        ["ZeroHistoryPanel.Content"] = 10, ["ZeroLotteryAutoInfo.TextTrans"] = 3, ["MainPanel.peopleBtn"] = 2,
    };

    public static void Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        Application.persistentDataPath = Path.GetFullPath(data >= 0 ? args[data + 1] : "save");
        Directory.CreateDirectory(Application.persistentDataPath);

        Player.RegisterScene("Splash", () => new GameObject("Splash").AddComponent<Splash>());
        Player.RegisterScene("Main", () =>
        {
            new GameObject("Main").AddComponent<Main>();
            new GameObject("CommodityInfoPanel").AddComponent<CommodityInfoPanel>();
            new GameObject("ZeroHistoryPanel").AddComponent<ZeroHistoryPanel>();
            new GameObject("RulePanel").AddComponent<RulePanel>().transform.HideCanvasGroup();
            new GameObject("ZerolotteryRewardPanel").AddComponent<ZerolotteryRewardPanel>();
            new GameObject("ZeroLotteryAutoInfo").AddComponent<ZeroLotteryAutoInfo>();
        }, Lengths);

        Player.RealTime = true;
        Player.Start(typeof(Main).Assembly, "Splash");
        Player.Run(Console.In, Console.Out);
    }
}

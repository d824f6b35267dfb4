// Stand-in for WeChat sign-in and the game's payout server: no network. Sign-in answers with a
// test account and its avatar; a withdrawal is granted; pushed progress is recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    /// <summary>What a WeChat sign-in answers.</summary>
    public class WeChatAccount
    {
        public string OpenId;
        public string NickName;
        public Sprite Avatar;
    }

    public static class WeChat
    {
        public const string TestOpenId = "test_openid";
        public const string TestNickName = "测试玩家";

        /// <summary>Sign-ins so far.</summary>
        public static int SignIns { get; private set; }

        public static void SignIn(Action<WeChatAccount> done)
        {
            SignIns++;
            Debug.Log("[wechat] sign-in " + TestOpenId);
            done?.Invoke(new WeChatAccount
            {
                OpenId = TestOpenId,
                NickName = TestNickName,
                Avatar = Resources.Load<Sprite>("WeChat/avatar_" + TestOpenId)
            });
        }
    }

    public static class PayoutServer
    {
        public static bool Connected { get; private set; }

        /// <summary>Keys withdrawn, in order.</summary>
        public static readonly List<string> Withdrawals = new List<string>();

        /// <summary>Progress pushed, in order.</summary>
        public static readonly List<(int Coins, string Key, float Progress)> Pushes = new List<(int Coins, string Key, float Progress)>();

        public static void Connect()
        {
            Connected = true;
            Debug.Log("[payout] connected");
        }

        public static void Withdraw(string key, Action<bool> done)
        {
            Withdrawals.Add(key);
            Debug.Log("[payout] withdraw " + key + " granted");
            done?.Invoke(true);
        }

        public static void Push(int coins, string key, float progress)
        {
            Pushes.Add((coins, key, progress));
            Debug.Log("[payout] push " + coins + " " + key + " " + progress);
        }
    }
}

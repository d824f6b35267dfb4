// Stand-in for WeChat sign-in and the game's payout server: no network. Sign-in answers with a
// test account and its avatar; a withdrawal is granted; pushed progress is logged.
using System;
using UnityEngine;

namespace Services
{
    /// <summary>What a WeChat sign-in answers.</summary>
    public class WeChatAccount
    {
        public string NickName;
        public Sprite Avatar;
    }

    public static class WeChat
    {
        public const string TestOpenId = "test_openid";
        public const string TestNickName = "测试玩家";

        public static void SignIn(Action<WeChatAccount> done)
        {
            Debug.Log("[wechat] sign-in " + TestOpenId);
            done?.Invoke(new WeChatAccount
            {
                NickName = TestNickName,
                Avatar = Resources.Load<Sprite>("WeChat/avatar_" + TestOpenId)
            });
        }
    }

    public static class PayoutServer
    {
        public static void Connect()
        {
            Debug.Log("[payout] connected");
        }

        public static void Withdraw(string key, Action<bool> done)
        {
            Debug.Log("[payout] withdraw " + key + " granted");
            done?.Invoke(true);
        }

        public static void Push(int coins, string key, float progress)
        {
            Debug.Log("[payout] push " + coins + " " + key + " " + progress);
        }
    }
}

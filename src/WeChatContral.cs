using System;
using Services;
using UniRx;
using UnityEngine;

/// <summary>
/// WeChat sign-in and the payout server: the player's nickname and avatar, withdrawals and the
/// red-envelope progress pushed to the server.
/// </summary>
public class WeChatContral
{
    private static WeChatContral instance;
    public static WeChatContral Instance
    {
        get { return instance ?? (instance = new WeChatContral()); }
    }

    /// <summary>
    /// Null until a sign-in answers; subscribers ignore null.
    /// </summary>
    public ReactiveProperty<string> UserName = new ReactiveProperty<string>();
    public ReactiveProperty<Sprite> UserUrl_sprite = new ReactiveProperty<Sprite>();

    /// <summary>
    /// 初始化push服务
    /// </summary>
    public void Init()
    {
        PayoutServer.Connect();
    }

    /// <summary>
    /// Signs in; the nickname and avatar are set before done(true) runs.
    /// </summary>
    public void Login(Action<bool> done = null)
    {
        WeChat.SignIn(account =>
        {
            UserName.Value = account.NickName;
            UserUrl_sprite.Value = account.Avatar;
            done?.Invoke(true);
        });
    }

    /// <summary>
    /// 提现: key names the stage, e.g. "HB1" or "YS2".
    /// </summary>
    public void Withdraw(string key, Action<bool> done)
    {
        PayoutServer.Withdraw(key, done);
    }

    /// <summary>
    /// Sends the coins and the progress of the stage named by key.
    /// </summary>
    public void PushCoins(int coins, string key, float progress)
    {
        PayoutServer.Push(coins, key, progress);
    }
}

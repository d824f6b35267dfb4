/*
 * Login screen: the button records an event and asks WeChatContral to log in. On success it marks
 * the player logged in, then half a second later opens the next screen and hides itself.
 */
using UIFrame.ZeroLottery;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginPanel : UIBase
{
    public Button loginBtn;
    void Start()
    {
        loginBtn.onClick.AddListener(LoginFun);
    }

    public override void Show()
    {
        base.Show();
    }

    public void LoginFun()
    {
        Singleton2<GameData>.Instance.SaveMai("login_wechat", "");
        // A failed or cancelled login leaves the player on this panel, not logged in.
        WeChatContral.Instance.Login((bool B) =>
        {
            if (!B)
            {
                return;
            }
            Singleton2<GameData>.Instance.PlayerInfo.isLogin = true;
            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
            {
                // A player still flagged for the new-player lead goes straight into a level. The
                // flag is then cleared and saved, so later logins open the main panel instead.
                if (Singleton2<GameData>.Instance.PlayerInfo.newPeopleLead )
                {
                    UIManager.Instance.Show<GamePanel>();
                    MonoSingleton<BattleManger>.Instance.LoadLevel();
                    Singleton2<GameData>.Instance.PlayerInfo.newPeopleLead =false;
                    Singleton2<GameData>.Instance.Save();
                }else
                {
                 UIManager.Instance.Show<MainPanel>();

                }
                    Hide();
            }, 0.5f);
        });
    }
    public override void Hide()
    {
        base.Hide();
    }

    private void Update()
    {
    }
}

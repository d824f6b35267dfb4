/*
 * Boots the game scene. Awake loads static data and atlases before any Start runs, and Start shows
 * the first-launch ad or the splash ad. It then initializes the battle manager and picks the first
 * panel from the login and new-player-bag flags. Finally it records the entry marker and shows the
 * banner.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public void Awake()
    {
        StaticData.Instance.InitInfo();

        AtlasManager.Instance.Init();
    }

    // Start is called before the first frame update
    public void Start()
    {
        // isFirstGame is false only before the first launch finishes. It is set to true and saved
        // here, so later launches take the splash branch.
        if (!GameData.Instance.PlayerInfo.isFirstGame)
        {
            AdControl.Instance.MoNiKiaping();
            GameData.Instance.PlayerInfo.isFirstGame = true;
            GameData.Instance.Save();
        }
        else
        {
            AdControl.Instance.ShowSplash();
        }
        BattleManger.Instance.InitBattle();

        if (GameData.Instance.PlayerInfo.isLogin)
        {
            // A logged-in player without the bag goes straight into the current level. One who has
            // taken it ends the guide and lands on the main panel. The else-if condition repeats
            // the negation, so it always holds when reached.
            if (!GameData.Instance.PlayerInfo.isGetNewPeopleBag)
            {
                BattleManger.Instance.LoadLevel();
                UIManager.Instance.Show<GamePanel>();
                GameData.Instance.PlayerInfo.newPeopleLead = false;
                GameData.Instance.Save();
            }
            else if (GameData.Instance.PlayerInfo.isGetNewPeopleBag)
            {
                GameData.Instance.EndNewPeopleGuide();
                UIManager.Instance.Show<MainPanel>();
            }

        }
        else
        {
            UIManager.Instance.Show<LoginPanel>();
        }

        GameData.Instance.SaveMai("FristEnterGameLoading");
        AdControl.Instance.ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Runs the game's level loop and on-screen tips. InitBattle resets daily values, registers
 * UpdateLevel for the Const.UpdateLevel event and keeps the avatar and nickname in step with
 * WeChatContral's observables. LoadLevel looks up the current level's config and broadcasts that
 * event, so the GamePanel redraws it. ShowTip plays one animated tip at a time, and Escape opens
 * the exit panel.
 */
using System;
using DG.Tweening;
using EasyExcel;
using EasyExcelGenerated;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BattleManger : MonoSingleton<BattleManger>
{
    [Header("微信信息")]
    public Sprite defaultTx;                      //头像
    public LevelConfig levelinfo;

    public int questionType;

    [Header("提示")]
    bool isShow = false;
    public Image tiBox;

    public Text tipTF;

    [Header("限时红包")]
    public LimitGetScript limitGetScript1;
    public LimitGetScript limitGetScript2;

    /// <summary>
    /// InitBattle has to run before LoadLevel, because LoadLevel's broadcast only reaches
    /// UpdateLevel once AddLinAddListener has registered it.
    /// </summary>
    public void InitBattle()
    {
        Singleton2<GameData>.Instance.InitValues();
        //监听事件
        AddLinAddListener();

        //初始化push服务
        WeChatContral.Instance.Init();

        //拉取昵称和头像
        WeChatContral.Instance.UserUrl_sprite.Subscribe(value => {
            Debug.Log(">>>>" + value);
            // A null avatar or nickname is ignored, so the defaults stay in place until a real
            // value arrives.
            if (value == null)
            {
                return;
            }
            defaultTx = value;

        });
        WeChatContral.Instance.UserName.Subscribe(value => {
            Debug.Log(">>>>" + value);
            if (value == null)
            {
                return;
            }
            defaulNike = value;

        });
    }

    /// <summary>
    /// 监听事件
    /// </summary>
    public void AddLinAddListener()
    {
        EventSystem.Register(Const.UpdateLevel, UpdateLevel);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.Show<ExitPanel>();
        }

    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    public void LoadLevel()
    {
        // The level-start marker goes through SaveMai, so each level number is recorded once. The
        // UMStatistics call that follows sends the event on every load.
        Singleton2<GameData>.Instance.SaveMai("level_startp", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
        AdControl.Instance.UMStatistics("level_startu", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());

        // The dictionary indexer throws if questionDic has no entry for the player's current
        // Level.
        levelinfo = Singleton2<StaticData>.Instance.questionDic[Singleton2<GameData>.Instance.PlayerInfo.Level];

        questionType = levelinfo.Type;
        EventSystem.Broadcast(Const.UpdateLevel);
    }
    /// <summary>
    /// NextLevel and Again both reload whatever Level currently holds. Callers such as
    /// GameData.AddLevel change the number beforehand.
    /// </summary>
    public void NextLevel()
    {
        LoadLevel();
        Debug.Log("下一关");
    }
    public void Again()
    {
        LoadLevel();
        Debug.Log("重来");
    }
    //加载关卡数据到游戏显示
    public void UpdateLevel(object o = null)
    {
        UIManager.Instance.GetBase<GamePanel>().UpdateLevel();
    }

    /// <summary>
    /// 提示句子
    /// </summary>
    /// <param name="t"></param>
    public void ShowTip(string t)
    {
        // While a tip is animating, isShow makes any new tip get dropped instead of queued.
        if (!isShow)
        {
            isShow = true;
            tipTF.text = t;
            tiBox.gameObject.SetActive(true);

            // The box rises to y 50 over one second and then fades out over half a second. It then
            // jumps back to y -50, is hidden, has its alpha restored and clears isShow. The text
            // fades out and back in at the same time.
            tiBox.transform.DOLocalMoveY(50, 1).OnComplete(delegate ()
            {
                tiBox.DOFade(0, 0.5f).OnComplete(delegate ()
                {
                    tiBox.transform.DOLocalMoveY(-50, 0.1f);
                    tiBox.gameObject.SetActive(false);
                    tiBox.DOFade(1, 0.5f);
                    isShow = false;

                });
                tipTF.DOFade(0, 0.5f).OnComplete(delegate ()
                {
                    tipTF.DOFade(1, 0.5f);
                });
            }
            );

        }

    }

    public void IninDownTime()
    {
        limitGetScript1.InitView();
        limitGetScript2.InitView();
    }
    /// <summary>
    /// Players who took the new-player bag get the guide marked as finished when the app quits.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (Singleton2<GameData>.Instance.PlayerInfo.isGetNewPeopleBag)
        {
            Singleton2<GameData>.Instance.EndNewPeopleGuide();
        }
    }
    public string defaulNike = "你的名字";

}

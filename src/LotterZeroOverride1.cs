/*
 * Builds and refreshes the two lists of a lottery screen: the in-progress list, rebuilt from
 * CommodityMgr whenever the current draw time changes, and a history list of 15 pooled rows that
 * are rebound on the same change. Both lists bind each row the same way. One button forwards to
 * the other, which plays a rewarded ad and then stores a new code for that GameID. MSetIitem
 * renders a row from CommodityMgr's current data. Rows re-render when UpdateGameID emits their
 * GameID. Boolean flags make the first build of each list happen only once until LotteryingInit
 * resets the in-progress flag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UIFrame.ZeroLottery;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class LotterZeroOverride1 : BaseLotterZero
{
    /// <summary>
    /// The base constructor receives the same three transforms, and they are also stored in the
    /// fields used by the overrides below.
    /// </summary>
    public LotterZeroOverride1(Transform lotteryingShowContent, Transform myLotteryShowContent, Transform listItemPrefab) : base(lotteryingShowContent, myLotteryShowContent,listItemPrefab)
    {
        mLotteryingShowContent = lotteryingShowContent;
        myLotteryContent = myLotteryShowContent;
        mItem = listItemPrefab;
    }


    /// <summary>
    /// 抽奖公告板
    /// </summary>
    public override void BulletinBoard()
    {
        base.BulletinBoard();
    }

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }


    public override void ExitBtnLogic()
    {
        base.ExitBtnLogic();
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }


    private bool isCreat;



    /// <summary>
    /// 进行中的抽奖的UI
    /// </summary>
    public override void LotteryingAreaUiUpdate(Transform showAreaTrans)
    {
        // The guard stops a second call from adding another full set of rows; only LotteryingInit
        // clears it.
        if(isCreat)
            return;

        var itemDataList = CommodityMgr.Instance.GetMaxIndexAllData();
        isCreat = true;

        // One prefab is created per data entry. The binding loop then reads them back by index, so
        // it relies on the container holding no other children, which LotteryingInit ensures.
        for (int i = 0; i < itemDataList.Count; i++)
        {
            UnityEngine.Object.Instantiate(mItem, showAreaTrans,false);
        }

        for (int i = 0; i < itemDataList.Count; i++)
        {
            var item = showAreaTrans.GetChild(i).GetComponent<ZeroLottery_listItem>();
            CommodityAttribute info = itemDataList[i];

            item.MListItemAttribute.ClickLotteryBtn.onClick.RemoveAllListeners();
            item.MListItemAttribute.UpLotteryProbBtn.onClick.RemoveAllListeners();

            // The main button has no logic of its own. It replays every listener on the
            // probability button, so both go through the same MaxCode check and ad flow.
            item.MListItemAttribute.ClickLotteryBtn.onClick.AddListener(()=>
            {
                item.MListItemAttribute.UpLotteryProbBtn.onClick.Invoke();
            });

            item.MListItemAttribute.UpLotteryProbBtn.onClick.AddListener(() =>
             {
                 // A click is refused once the count has reached MaxCode.
                 if(info.mCodeList.Count >= info.MaxCode)
                     return;
                 
                 // The code is created and stored only in the ad's completion callback. If the ad
                 // does not complete, nothing changes.
                 ControlsBase<AdControl>.Instance.ShowRwAd("cdj_video", () =>
                 {
                     string worlds = ZeroLotteryData.Instance.GetNewCode(8);
                     CommodityMgr.Instance.UpdateData(info.GameID, worlds);
                     
                     
                     ZerolotteryRewardPanel.Instance.IsShowPanel(true);
                     ZerolotteryRewardPanel.Instance.SetPanelInfo(info.GameID, worlds);
                     

                     // The statistics event is chosen by exact product name, and any other name
                     // reports nothing. The label uses a literal 6, so 2 codes sends "2/6"
                     // whatever MaxCode is.
                     if (info.Name == "iphone12 pro max")
                     {
                         ControlsBase<AdControl>.Instance.UMStatistics("iphone", info.mCodeList.Count.ToString() + "/6");
                     }
                     else if (info.Name == "华为Mate30")
                     {
                         ControlsBase<AdControl>.Instance.UMStatistics("huawei", info.mCodeList.Count.ToString() + "/6");
                     }
                     else if (info.Name == "小米电视")
                     {
                         ControlsBase<AdControl>.Instance.UMStatistics("xiaomi", info.mCodeList.Count.ToString() + "/6");
                     }
                     else if (info.Name == "300元现金")
                     {
                         ControlsBase<AdControl>.Instance.UMStatistics("300cash", info.mCodeList.Count.ToString() + "/6");
                     }
                     else if (info.Name == "100元京东卡")
                     {
                         ControlsBase<AdControl>.Instance.UMStatistics("100jd", info.mCodeList.Count.ToString() + "/6");
                     }
                 });
             });

            //开奖时间
            item.MListItemAttribute.TimeBG.Find("Text").GetText().text = info.Time;
            
            // Rows start with the time background hidden and the reward-code info off. MSetIitem
            // turns the code info off again on each render.
            item.MListItemAttribute.TimeBG.HideCanvasGroup();
            item.IsShowRewardCodeInfo(false);


            // These rows are freshly instantiated, so this listener is added without clearing
            // first.
            item.transform.GetButton().onClick.AddListener(() =>
            {
                CommodityInfoPanel.Instance.SetUIPanel(info.GameID);
                CommodityInfoPanel.Instance.IsShowThisPanel(true);
            });

            MSetIitem(info.GameID, item);
            
            // Every build adds a new subscription, ended when its row is destroyed before a rebuild.
            CommodityMgr.Instance.UpdateGameID.Subscribe(value =>
            {
                // UpdateGameID is shared by every row, so each row ignores ids that are not its
                // own.
                if(value != info.GameID)
                    return;
                
                MSetIitem(info.GameID, item);
            }).AddTo(item);
        }
    }
    
    public void LotteryingInit(Transform mtrans)
    {
//        "抽奖进行中"的UI加载过，需要重新加载
        CommodityMgr.Instance.NowGameTimeNote.Subscribe(_ =>
        {
            // Each time the draw time changes, every child is destroyed and isCreat is cleared so
            // the next update builds again.
            for (int i = 0; i < mtrans.childCount; i++)
            {
                UnityEngine.Object.Destroy(mtrans.GetChild(i).gameObject);
            }
            
            isCreat = false;
            // Unity destroys objects at the end of the frame. The 0.1 s delay lets the old
            // children leave, so GetChild(i) in the rebuild finds the new rows.
            Observable
                .Timer(TimeSpan.FromSeconds(0.1F))
                .Subscribe(_1 =>
                {
                    LotteryingAreaUiUpdate(mtrans);
                });
        });
    }



    private void MSetIitem(string gameId, ZeroLottery_listItem item)
    {
        // The row is always re-read from CommodityMgr by id, so the captured info in the callers
        // can differ from what is shown.
        CommodityAttribute info = CommodityMgr.Instance.GetData(gameId);
        
        item.MListItemAttribute.Icon.SetImage(GetIconSprite(info.ID));
        item.MListItemAttribute.Name.text = info.Name;
        item.MListItemAttribute.HaveInfo.text = $"已有抽奖码:{info.mCodeList.Count}/{info.MaxCode}张";
        // The count is followed by two literal zeros, so 3 codes show "300%".
        item.MListItemAttribute.UpLotteryProbBtn.transform.Find("Text").GetText().text = $"{info.mCodeList.Count}00%";

        // Fill is count over MaxCode, so 3 of 6 tweens the bar to 0.5 over 0.2 s.
        float tempValue = info.mCodeList.Count / info.MaxCode.IntToFloat();
        item.MListItemAttribute.SliderValue.DOFillAmount(tempValue, 0.2f).SetEase(Ease.Linear);
        
        // A row whose draw time differs from the current one takes the first state. Rows in the
        // current draw are then split into 6 or more codes, 1 to 5, and none.
        if (info.Time.StringToDateTime() != CommodityMgr.Instance.NowGameTimeNote.Value)
        {
            item.ShowState(false,false,true,false);
        }
        else if (info.mCodeList.Count > 0)
        {
            if (info.mCodeList.Count >= 6)
            {
                item.ShowState(false,false,false,true);
            }
            else
            {
                item.ShowState(true,false,false,false);
            }
        }
        else
        {
            item.ShowState(false,true,false,false);
        }
        item.IsShowRewardCodeInfo(false);
    }
    
    private bool mLotteryingClickInit;

    public override void LotteryingClick()
    {
        myLotteryContent.HideCanvasGroup();
        mLotteryingShowContent.ShowCanvasGroup();
        // LotteryingInit subscribes to the draw-time stream. The flag keeps repeat clicks from
        // adding more subscriptions, which would each destroy and rebuild the list.
        if(!mLotteryingClickInit)
        {
            mLotteryingClickInit = true;
            LotteryingInit(mLotteryingShowContent);
        }
    }


    public override void MyLotteryInfoClick()
    {
        base.MyLotteryInfoClick();
    }


    private bool isCraet2;
    private List<IDisposable> mHistoryRowUpdates = new List<IDisposable>();
    public override void MyLotteryInfoUiUpdate(Transform mtrans)
    {
        if(isCraet2)
            return;
        
        isCraet2 = true;
        
        // A fixed pool of 15 rows is made once. GetHistory3Data must return at most 15 entries, or
        // GetChild(i) goes out of range.
        for (int i = 0; i < 15; i++)
        {
            UnityEngine.Object.Instantiate(mItem, mtrans,false);
        }
        
        // This fires on subscribe and on every draw-time change, rebinding the pooled rows. Row
        // click listeners are removed before being added again.
        CommodityMgr.Instance.NowGameTimeNote.Subscribe(_ =>
        {
            // The last binding's code-update subscriptions end before the rows are bound again.
            mHistoryRowUpdates.ForEach(d => d.Dispose());
            mHistoryRowUpdates.Clear();
            List<CommodityAttribute> list = CommodityMgr.Instance.GetHistory3Data();

            // Only the first list.Count rows are rebound, and rows past that keep their earlier
            // state.
            for (int i = 0; i < list.Count; i++)
            {
                ZeroLottery_listItem item = mtrans.GetChild(i).GetComponent<ZeroLottery_listItem>();
                CommodityAttribute info = list[i];
                

                item.MListItemAttribute.ClickLotteryBtn.onClick.RemoveAllListeners();
                item.MListItemAttribute.UpLotteryProbBtn.onClick.RemoveAllListeners();


                item.MListItemAttribute.ClickLotteryBtn.onClick.AddListener(()=>
                {
                    item.MListItemAttribute.UpLotteryProbBtn.onClick.Invoke();
                });
            
                item.MListItemAttribute.UpLotteryProbBtn.onClick.AddListener(() =>
                {
                    if(info.mCodeList.Count >= info.MaxCode)
                        return;
                    
                    ControlsBase<AdControl>.Instance.ShowRwAd("cdj_video", () =>
                    {
                        string worlds = ZeroLotteryData.Instance.GetNewCode(8);
                        CommodityMgr.Instance.UpdateData(info.GameID, worlds);
                        
                        ZerolotteryRewardPanel.Instance.IsShowPanel(true);
                        ZerolotteryRewardPanel.Instance.SetPanelInfo(info.GameID, worlds);
                    });
                });

                var time = info.Time.StringToDateTime();
                // The month is not padded but the day is, so month 3, day 7 gives "3.07" after the
                // year.
                item.MListItemAttribute.TimeBG.Find("Text").GetText().text = $"{time.Year}.{time.Month}.{(time.Day > 9 ? $"{time.Day}" : $"0{time.Day}")}";
                item.transform.GetButton().onClick.RemoveAllListeners();
                item.transform.GetButton().onClick.AddListener(() =>
                {
                    CommodityInfoPanel.Instance.SetUIPanel(info.GameID);
                    CommodityInfoPanel.Instance.IsShowThisPanel(true);
                });

                item.IsShowRewardCodeInfo(false);
            
                MSetIitem(info.GameID, item);

                // Rows with no codes are hidden.
                item.gameObject.SetActive(info.mCodeList.Count > 0);
                item.MListItemAttribute.SliderValue.fillAmount = info.mCodeList.Count / info.MaxCode.IntToFloat();

                mHistoryRowUpdates.Add(CommodityMgr.Instance.UpdateGameID.Subscribe(value =>
                {
                    // Unlike the in-progress rows, null or empty ids are also skipped here.
                    if(value.IsNullOrEmpty() || value != info.GameID)
                        return;
                    
                    MSetIitem(info.GameID,item);
                    item.gameObject.SetActive(info.mCodeList.Count > 0);
                    item.MListItemAttribute.SliderValue.fillAmount = info.mCodeList.Count / info.MaxCode.IntToFloat();
                }));
            }
        });
    }


    public override void RewardRecordClick()
    {
        base.RewardRecordClick();
    }

    public override void RuleClick()
    {
        base.RuleClick();
    }

    public override string ToString() => base.ToString();
}

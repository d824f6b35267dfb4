/*
 * Shared logic for the zero-cost lottery panel's two tabs: the "lotterying" list of configured
 * prizes and the "my lottery" list of the player's current-round and archived entries. A tab click
 * hides the other content root, shows its own, then rebuilds that root. The lotterying list is
 * built once from ZeroConfigInfo, and each row subscribes to ZeroLotteryData.PlayerDataUpdateValue
 * so it redraws when that prize's id is pushed. The my-lottery list reuses a pool of rows created
 * on first use and refills it from ZeroLotteryData and CommodityTimeDataMgr on every call. Button
 * wiring always sends a click on the claim button through to the boost button's listeners.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace UIFrame.ZeroLottery
{
    /// <summary>
    /// Default tab behaviour; the panel creates a subclass and forwards to it, so overrides replace
    /// these virtual methods.
    /// </summary>
    public class BaseLotterZero : IBaseLotterZero
    {
        /// <summary>
        /// Content root for the lotterying list, which its rows are instantiated under.
        /// </summary>
        protected Transform mLotteryingShowContent;
        /// <summary>
        /// Content root for the my-lottery list, which holds the reusable row pool.
        /// </summary>
        protected Transform myLotteryContent;
        /// <summary>
        /// Row prefab cloned for both lists; it must carry or accept a ZeroLottery_listItem.
        /// </summary>
        protected Transform mItem;

        public BaseLotterZero(Transform lotteryingShowContent, Transform myLotteryShowContent,
            Transform listItemPrefab)
        {
            mLotteryingShowContent = lotteryingShowContent;
            myLotteryContent = myLotteryShowContent;
            mItem = listItemPrefab;
        }


        public virtual void ExitBtnLogic()
        {
        }

        public virtual void LotteryingClick()
        {
            // Hiding the other root first means only one list is visible when the rebuild runs.
            myLotteryContent.HideCanvasGroup();
            mLotteryingShowContent.ShowCanvasGroup();
            LotteryingAreaUiUpdate(mLotteryingShowContent);
        }

        public virtual void MyLotteryInfoClick()
        {
            mLotteryingShowContent.HideCanvasGroup();
            myLotteryContent.ShowCanvasGroup();
            MyLotteryInfoUiUpdate(myLotteryContent);
        }

        public virtual void RewardRecordClick()
        {
        }

        public virtual void RuleClick()
        {
        }

        public virtual void BulletinBoard()
        {
        }

        protected bool mIsFristEnterLotterying = true;

        /// <summary>
        /// Builds the lotterying rows on the first call only; every later call returns without
        /// touching the UI, so config changes after that are not picked up.
        /// </summary>
        public virtual void LotteryingAreaUiUpdate(Transform showAreaTrans)
        {
            if (mIsFristEnterLotterying)
            {
                mIsFristEnterLotterying = false;

                // Read before clearing, but the null check comes after, so the old rows are
                // removed even when the config is missing.
                var configs = ZeroConfigInfo.GetAllInfo();
                //清空
                if (showAreaTrans.childCount > 0)
                {
                    // Destroy is deferred to the end of the frame, so childCount stays fixed
                    // during this loop and every existing child is visited.
                    for (int i = 0; i < showAreaTrans.childCount; i++)
                    {
                        GameObject.Destroy(showAreaTrans.GetChild(i).gameObject);
                    }
                }

                if (configs == null)
                {
                    Debug.LogError("配置表错误,请检查");
                    return;
                }

                // Each configured prize gets one row; the lambdas below capture this iteration's
                // item, so each handler keeps its own prize id.
                foreach (var item in configs)
                {
                    {
                        var newItme2 = GameObject.Instantiate(mItem, showAreaTrans, false);
                        // The row's root button opens the reward panel for this prize.
                        newItme2.GetButton().onClick.AddListener(() =>
                        {
                            Debug.LogError("进入奖励介绍界面");
                            OpenRewardDirPanel(item.id);
                        });
                        // Falls back to adding the component when the prefab lacks it, so the
                        // lines below always have a listItem to work with.
                        var newObjItem = newItme2.GetComponent<ZeroLottery_listItem>();
                        if (newObjItem == null)
                        {
                            newObjItem = newItme2.gameObject.AddComponent<ZeroLottery_listItem>();
                        }

                        newObjItem.MListItemAttribute.Icon.SetImage(GetIconSprite(item.id));
                        newObjItem.MListItemAttribute.Name.text = item.name;
                        // The starting text always shows a zero count; real counts arrive through
                        // the subscription below.
                        newObjItem.MListItemAttribute.HaveInfo.text = $"已有抽奖码: {0}张";
                        newObjItem.MListItemAttribute.SliderValue.fillAmount = 0;
                        // Initial state shows the claim button and hides the boost button,
                        // matching a prize with no codes yet.
                        newObjItem.MListItemAttribute.ClickLotteryBtn.transform.ShowCanvasGroup();
                        newObjItem.MListItemAttribute.UpLotteryProbBtn.transform.HideCanvasGroup();
                        // Claim forwards to the boost button, so both buttons share the same
                        // handler.
                        newObjItem.MListItemAttribute.ClickLotteryBtn.onClick.AddListener(() =>
                        {
                            newObjItem.MListItemAttribute.UpLotteryProbBtn.onClick.Invoke();
                        });
                        newObjItem.MListItemAttribute.UpLotteryProbBtn.onClick.AddListener(() =>
                        {
                            ZeroLotteryData.Instance.IsCanGetNewCode(item.id);
                        });
                        // Each row filters the shared update stream by its own id; pushing 0 or
                        // another prize's id leaves this row unchanged.
                        ZeroLotteryData.Instance.PlayerDataUpdateValue.Subscribe(value =>
                        {
                            if (value == item.id)
                            {
                                var data = ZeroLotteryData.Instance.GetData(value);
                                if (data == null)
                                {
                                    return;
                                }

                                // Any code at all swaps the claim button for the boost button;
                                // zero codes swaps them back.
                                if (data.LotteryYards > 0)
                                {
                                    newObjItem.MListItemAttribute.ClickLotteryBtn.transform.HideCanvasGroup();
                                    newObjItem.MListItemAttribute.UpLotteryProbBtn.transform.ShowCanvasGroup();
                                }
                                else
                                {
                                    newObjItem.MListItemAttribute.ClickLotteryBtn.transform.ShowCanvasGroup();
                                    newObjItem.MListItemAttribute.UpLotteryProbBtn.transform.HideCanvasGroup();
                                }

                                newObjItem.MListItemAttribute.HaveInfo.text =
                                    $"已有抽奖码:{data.LotteryYards}/{item.maxGet}";
                                // Tweens the bar to count over maximum in 0.2 seconds; for example
                                // 3 codes of a maximum of 5 fill to 0.6.
                                newObjItem.MListItemAttribute.SliderValue
                                    .DOFillAmount(data.LotteryYards / (float)item.maxGet, 0.2f)
                                    .SetEase(Ease.Linear);
                                // The label is the code count followed by "00%", so 1 code shows
                                // "100%" and 2 show "200%".
                                newObjItem.MListItemAttribute.UpLotteryProbBtn.transform.Find("Text").GetText().text =
                                    $"{data.LotteryYards}00%";
                            }
                        });
                    }
                }

                // Pushing each configured id once makes every row's subscription pull its saved
                // data and redraw after the build.
                var ids = GetIDLsit();
                for (int i = 0; i < ids.Count; i++)
                {
                    ZeroLotteryData.Instance.PlayerUpdateMessageSender(ids[i]);
                }
            }
        }

        private List<int> mIDList;

        /// <summary>
        /// Caches the configured ids on the first call; later calls return the same list, even if
        /// the config changes.
        /// </summary>
        private List<int> GetIDLsit()
        {
            if (mIDList == null)
            {
                mIDList = new List<int>();
                var configs = ZeroConfigInfo.GetAllInfo();
                foreach (var info in configs)
                {
                    mIDList.Add(info.id);
                }
            }

            return mIDList;
        }

        /// <summary>
        /// 创建了
        /// </summary>
        protected bool mIsCreta;

        /// <summary>
        /// Fills pooled rows in order: current-round prizes first, then archived entries, then
        /// hides the rest. The pool is 15 rows plus any children already present, so more entries
        /// than that would make GetChild throw.
        /// </summary>
        public virtual void MyLotteryInfoUiUpdate(Transform mtrans)
        {
            if (!mIsCreta)
            {
                mIsCreta = true;
                // The pool is created once; later calls only reactivate, refill or hide these
                // rows.
                for (int i = 0; i < 15; i++)
                {
                    GameObject.Instantiate(mItem, mtrans, false);
                }
            }

            var allData = ZeroLotteryData.Instance.GetAllData();
            var allData2 = CommodityTimeDataMgr.GetAllData();
            // Counts the rows filled, so the trailing loop knows where the unused rows start.
            int count = 0;
            //当前打开的倒计时界面
            for (int i = 0; i < allData.Count; i++)
            {
                count++;
                // Activated before SetItem, which can hide the row again when it has no codes.
                mtrans.GetChild(i).gameObject.SetActive(true);
                SetItem(mtrans, mtrans.GetChild(i), allData[i]);
            }

            // Stored past-round entries, all of them, take the rows after the current-round ones.
            for (int i = allData.Count; i < allData.Count + allData2.Count; i++)
            {
                count++;
                mtrans.GetChild(i).gameObject.SetActive(true);
                // Called without the history flag, so archived rows also go through the zero-code
                // hiding and button wiring in SetItem.
                SetItem(mtrans, mtrans.GetChild(i), allData2[i - allData.Count]);
            }

            // Rows past the filled ones stay hidden so stale rows from an earlier refresh do not
            // show.
            for (int i = count; i < mtrans.childCount; i++)
            {
                mtrans.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// MaxYards is a float, so the fill ratio is a real fraction: 2 codes of 5 give 0.4. The
        /// time text is the next draw time, not the entry's own time. With the flag off, the row
        /// hides at zero codes and its buttons are rewired; with it on, both buttons are hidden.
        /// </summary>
        public virtual void SetItem(Transform mtrans, Transform chiItem, ProjectAttribute info, bool isHistoryData = false)
        {
            var listItem = chiItem.GetComponent<ZeroLottery_listItem>();
            listItem.SetItemInfo(GetIconSprite(info.ID), info.Name,
                $"已有抽奖码:{info.LotteryYards}/{info.MaxYards}", info.LotteryYards / info.MaxYards,
                ZeroLotteryData.Instance.NowDateTime.ToString(), null);
            if (!isHistoryData)
            {
                if (info.LotteryYards == 0)
                {
                    chiItem.gameObject.SetActive(false);
                }
                else
                {
                    chiItem.gameObject.SetActive(true);
                }

                // Rows are pooled and refilled on every refresh, so old listeners are dropped
                // first to stop handlers piling up on repeat calls.
                listItem.MListItemAttribute.ClickLotteryBtn.onClick.RemoveAllListeners();
                listItem.MListItemAttribute.UpLotteryProbBtn.onClick.RemoveAllListeners();
                listItem.MListItemAttribute.ClickLotteryBtn.onClick.AddListener(() =>
                {
                    listItem.MListItemAttribute.UpLotteryProbBtn.onClick.Invoke();
                });
                listItem.MListItemAttribute.UpLotteryProbBtn.onClick.AddListener(() =>
                {
                    ZeroLotteryData.Instance.IsCanGetNewCode(info.ID);
                });
                // Button choice here uses the size of the code list, while the zero-code hiding
                // above uses the LotteryYards counter.
                if (info.LotteryCode.Count > 0)
                {
                    listItem.MListItemAttribute.ClickLotteryBtn.transform.HideCanvasGroup();
                    listItem.MListItemAttribute.UpLotteryProbBtn.transform.ShowCanvasGroup();
                    return;
                }
                else
                {
                    listItem.MListItemAttribute.ClickLotteryBtn.transform.ShowCanvasGroup();
                    listItem.MListItemAttribute.UpLotteryProbBtn.transform.HideCanvasGroup();
                    return;
                }
            }


            listItem.MListItemAttribute.ClickLotteryBtn.transform.HideCanvasGroup();
            listItem.MListItemAttribute.UpLotteryProbBtn.transform.HideCanvasGroup();
        }

        /// <summary>
        /// 获取大图标
        /// </summary>
        public static Sprite GetIconSprite(int id)
        {
            // Only ids 1 to 5 have an icon; any other id yields null.
            switch (id)
            {
                case 1:
                    return Resources.Load<Sprite>("ZeroLottery/Sprites/Icon/img_choujiang_jianping_01");
                case 2:
                    return Resources.Load<Sprite>("ZeroLottery/Sprites/Icon/img_choujiang_jianping_02");
                case 3:
                    return Resources.Load<Sprite>("ZeroLottery/Sprites/Icon/img_choujiang_jianping_03");
                case 4:
                    return Resources.Load<Sprite>("ZeroLottery/Sprites/Icon/img_choujiang_jianping_04");
                case 5:
                    return Resources.Load<Sprite>("ZeroLottery/Sprites/Icon/img_choujiang_jianping_05");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Does nothing for an id with no current-round data; otherwise logs the prize and each of
        /// its codes, then opens the shared commodity info panel.
        /// </summary>
        public void OpenRewardDirPanel(int id)
        {
            var data = ZeroLotteryData.Instance.GetData(id);
            if (data == null)
            {
                return;
            }

            string desc = $"id:{data.ID}\nname:{data.Name}";
            Debug.Log("0元抽大奖:" + desc);
            foreach (var code in data.LotteryCode)
            {
                Debug.Log("0元抽大奖/抽奖码:" + code);
            }

            CommodityInfoPanel.Instance.IsShowThisPanel(true);
        }
    }
}

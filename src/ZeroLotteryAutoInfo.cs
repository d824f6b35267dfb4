/*
 * Scrolls lines naming the winners of the previous draw round through a set of Text objects.
 * InitShowList refills the entries from CommodityMgr whenever the draw time changes, Start copies
 * the texts into a working list, and LoopMove fills them, then every TimeDis seconds rotates the
 * first text to the back, slides the others forward and gives it the next entry.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UniRx;
using DG.Tweening;
public class ZeroLotteryAutoInfo : MonoBehaviour
{
    /// <summary>
    /// 获奖着信息
    /// </summary>
    private class mCodeUserInfo
    {
        public string Name;//昵称

        public string CommdityName;//商品名称
    }
    [Header("播放间隔")]
    public float TimeDis = 1f;
    [Header("动画移动时间")]
    public float MoveTime = 0.5f;

    [Header("文本集合")]
    public Transform[] TextTrans;

    private List<Transform> mListTrans = new List<Transform>();

    /// <summary>
    /// LoopMove wraps its read index at 5, so it reads entries 0 to 4.
    /// </summary>
    private List<mCodeUserInfo> mList_CodeUserInfo = new List<mCodeUserInfo>(5);
    private void Start()
    {
        InitShowList();
        for (int i = 0; i < TextTrans.Length; i++)
        {
            
            mListTrans.Add(TextTrans[i]);
        }
        LoopMove();
    }

    private void LoopMove()
    {
        // The index carries into the timer closure, so scrolling resumes at the first entry not
        // yet shown.
        int index = 0;
        for (int i = 0; i < mListTrans.Count; i++)
        {
            var codeInfo = mList_CodeUserInfo[index];
            if (codeInfo != null)
            {
                mListTrans[i].GetComponent<Text>().text = string.Format("恭喜{0}在上一期抽中{1}", codeInfo.Name, codeInfo.CommdityName);
                index++;
            }
        }
        Observable.Interval(System.TimeSpan.FromSeconds(TimeDis))
            .Subscribe(_ =>
          {
              // Only the first three texts move; with texts A, B, C a tick reorders the list to B,
              // C, A, slides C to B's spot and B to A's, and drops A at C's old spot with the next
              // entry.
              var trans1 = mListTrans[0];
              var trans2 = mListTrans[1];
              var trans3 = mListTrans[2];

              mListTrans.Remove(trans1);
              mListTrans.Add(trans1);



              // Read before the tweens start, so A lands on C's starting position.
              var o2 = trans3.transform.position;

              trans3.DOMove(trans2.position, MoveTime).SetEase(Ease.Linear);
              trans2.DOMove(trans1.position, MoveTime).SetEase(Ease.Linear);

              trans1.position = o2;


              // With five entries and three texts, the first fill shows entries 0 to 2 and ticks
              // then show 3, 4, 0, 1 and so on.
              if (index == 5)
                  index = 0;
              var codeInfo = mList_CodeUserInfo[index];
              trans1.GetComponent<Text>().text = string.Format("恭喜{0}在上一期抽中{1}", codeInfo.Name, codeInfo.CommdityName);
              index++;
          }).AddTo(this);
    }

    private void InitShowList()
    {
        // The property sends its current value on subscribe, so the list is filled before LoopMove
        // reads it.
        CommodityMgr.Instance.NowGameTimeNote.Subscribe(_ =>
        {
            // mMaxIndx-1 is the previous round, matching the text. A round change replaces the
            // entries with the new previous round's.
            mList_CodeUserInfo.Clear();
            foreach (var item in CommodityMgr.Instance.GetDataOnIndex(CommodityMgr.Instance.mMaxIndx-1))
            {
                // GetCodeUserInfo creates and saves details for any entry that lacks them.
                var userInfo = CommodityMgr.Instance.GetCodeUserInfo(item.GameID);
                mList_CodeUserInfo.Add(new mCodeUserInfo() { Name = userInfo.Name, CommdityName = item.Name });
            }
        });
      
    }
}

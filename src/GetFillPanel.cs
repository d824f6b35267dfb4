/*
 * Lists the unclaimed entries of the shared getFillDic as GetFillItem rows in a scroll view. Init
 * is bound to two events in Awake and is reached by broadcast from Start and from every Show,
 * after Show scrolls the content back to the top. Each Init rebuilds from scratch: it clears the
 * config list, asks existing rows to remove themselves, drops claimed keys from the dictionary and
 * creates one prefab row per remaining config.
 */
using System.Collections.Generic;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class GetFillPanel : UIBase
{
    public Transform content;
    public List<GetFillConfig> getFillConfigs = new List<GetFillConfig>();

    public List<GetFillItem> getFillItems = new List<GetFillItem>();
    public Button exitBtn;
    public static bool isChange = false;

    public ScrollRect ScrollRect;

    private void Awake()
    {
        EventSystem.Register(EventType.初始化红包, Init);
        EventSystem.Register(Const.UpdateGetHbFillPanel, Init);
    }
    void Start()
    {
        exitBtn.onClick.AddListener(ClosePanel);
    //只有在第一次打开的时候进行初始化，如果第二次打开弹窗的话会没有动画
    EventSystem.Broadcast(EventType.初始化红包);

        UIManager.Instance.ButtonAddSound(transform);
    }

    void ClosePanel()
    {
        //领取红包弹窗点击关闭按钮
        AdControl.Instance.Parameter("ljd_half");
        Hide();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        
    //显示滚动容器的位置初始化，就是先滑到最上边，再播放显示动画
    ScrollRect.content.localPosition = Vector2.zero;
     //滑动条置顶

       EventSystem.Broadcast(EventType.初始化红包);
    }

    public void Init(object o=null)
    {
        // An empty claim-flag list is filled by GameData first, since the flag count bounds both
        // key loops below.
        if (GameData.Instance.PlayerInfo.IsGetHbfill.Count == 0)
        {
            GameData.Instance.InitGetHBFillDic();
        }
        
        //初始化时候将列表清空，防止表里的数值一直往里面增加，导致领一个红包生一堆item，且设计到Icon的减少，会导致item生成超出限制
        if (getFillConfigs.Count!=0)
        {
            getFillConfigs.Clear();
        }
        
        //每次初始化之前，清除以前的item。如果直接减去的话，会导致一次没领红包就突然关掉框，再打开的话红包数量会少一个，因为在减少的过程中以容器当前的长度为基础
        if (content.childCount!=0)
        {
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).GetComponent<GetFillItem>().RemoveSelf();
            }
        }
        for (int i = 0; i < GameData.Instance.PlayerInfo.IsGetHbfill.Count; i++)
        {
            if (GameData.Instance.PlayerInfo.IsGetHbfill[i])
            {
                // Flag i belongs to key i+1. Removal changes the shared StaticData dictionary, so
                // a claimed key stays gone for every later Init. Example: flags true, false, true
                // remove keys 1 and 3, leaving key 2 as the only row.
                Singleton2<StaticData>.Instance.getFillDic.RemoveKey(i+1);
            }
        }
        // Walks every key a claimed flag can name and skips the missing ones, so the configs keep their key order.
        for (int i = 1; i < GameData.Instance.PlayerInfo.IsGetHbfill.Count+1; i++)
        {
            if(Singleton2<StaticData>.Instance.getFillDic.ContainsKey(i))
            {
                getFillConfigs.Add(Singleton2<StaticData>.Instance.getFillDic[i]);
            }
        }
        for (int i = 0; i < getFillConfigs.Count; i++)
        {
            // Rows are created in the order of getFillConfigs, which follows ascending key order.
            GameObject go = (GameObject) Instantiate(Resources.Load("Prefabs/GetFillItem"),
                content);
            
            go.GetComponent<GetFillItem>().InitItem(getFillConfigs[i]);
        }
    }
}

/*
 * Pet screen showing the pet money and one item per pet. Awake registers Init for two events, and
 * Show broadcasts one of them, so every show rebuilds the view through Init. The cash button only
 * shows a tip.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetPanel : UIBase
{
    //-------------界面-------------
    [Header("界面")]
    public Button backBtn;
    public Transform content;

    //-------------提现-------------
    [Header("提现部分")]
    public Text money;
    public Button cashBtn;

    //-------------其他-------------
    [Header("其他")]
    private List<PetConfig> petConfigs = new List<PetConfig>();

    private List<PetItem> petItems;

    private void Awake()
    {
        EventSystem.Register((int)EventEnum.PetAmountAndIsGet, Init);
        EventSystem.Register(Const.UpdatePetPanel, Init);
    }

    void Start()
    {
        cashBtn.onClick.AddListener(CashMoney);
        backBtn.onClick.AddListener(Back);
        UIManager.Instance.ButtonAddSound(transform);
    }

    //提现
    private void CashMoney()
    {
        // At 30 or more a daily-limit tip is shown, and below that a not-met tip; no branch pays
        // out.
        if (Singleton2<GameData>.Instance.PlayerInfo.petMoney >= 30)
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("今日提现次数已达上限");
            return;
        }
        MonoSingleton<BattleManger>.Instance.ShowTip("未满足提现条件");
    }

    //按钮监听
    private void Back()
    {
        ControlsBase<AdControl>.Instance.Parameter("czcw_half");
        Hide();
    }

    private void Update()
    {
       
    }
    
    public override void Hide()
    {
        base.Hide();
    }
    
    public override void Show()
    {
        base.Show();
        EventSystem.Broadcast((int)EventEnum.PetAmountAndIsGet);
    }
    
    /// <summary>
    /// The optional object parameter matches the event handler form used in Awake.
    /// </summary>
    public void Init(object o = null)
    {
        money.text = string.Format("{0}元", Singleton2<GameData>.Instance.PlayerInfo.petMoney);
        // After the first build, Init refreshes the existing children in order, so child i must
        // still match petConfigs[i].
        if (content.childCount != 0)
        {
            for (int i = 0; i < petConfigs.Count; i++)
            {
                content.GetChild(i).GetComponent<PetItem>().InitItem(petConfigs[i]);
            }
        }
        else
        {
            // petConfigs is filled once from petDic keys 1 through Count, so the keys must run
            // without gaps.
            if (petConfigs.Count==0)
            {
                for (int i = 1; i < Singleton2<StaticData>.Instance.petDic.Count+1; i++)
                {
                    petConfigs.Add(Singleton2<StaticData>.Instance.petDic[i]) ;
                }
            }
            for (int i = 0; i < petConfigs.Count; i++)
            {
                // One petItem prefab is created under content for each config, and later calls
                // reuse these children.
                Instantiate(Resources.Load<GameObject>("Prefabs/petItem"), content).GetComponent<PetItem>().InitItem(petConfigs[i]);
            }
        }
    }
}

/*
 * Drives one pet entry in a list. InitItem stores the pet config, fills the icon and texts, and
 * shows exactly one of three buttons, chosen by the player's claim flag and level. The claim
 * button plays a rewarded ad. Its callback, AdGetClick, rolls a cash amount, shows the reward
 * popup, records the claim, broadcasts event 102 and logs it. The other two buttons only show a
 * tip. InitItem must run before any click, since the handlers read petConfig, and haveGot is
 * indexed by Id - 1, so pet Ids start at 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PetItem : MonoBehaviour
{
    public Image icon;
    public Text names;
    public Text fillText, moneyText, unlockText;
    [Header("按钮")]
    public Button adGetBtn;
    public Button unlockBtn, adGotbtn;

    /// <summary>
    /// Set only by InitItem and null until then.
    /// </summary>
    EasyExcelGenerated.PetConfig petConfig;

    /// <summary>
    /// Holds the last rolled reward and stays at -1 until the first claim.
    /// </summary>
    float money = -1;

    // Start is called before the first frame update
    void Start()
    {
        adGetBtn.onClick.AddListener(() =>
        {
            // AdGetClick is passed as the ad callback, so the claim only happens when the ad
            // system invokes it.
            ControlsBase<AdControl>.Instance.ShowRwAd("czcw_video", AdGetClick);
        });

        unlockBtn.onClick.AddListener(UnlockClick);

        adGotbtn.onClick.AddListener(AdGotClick);

    }

    /// <summary>
    /// 今日已领取
    /// </summary>
    private void AdGotClick()
    {
        MonoSingleton<BattleManger>.Instance.ShowTip("请次日再来");
    }

    private void UnlockClick()
    {

        MonoSingleton<BattleManger>.Instance.ShowTip("未满足领取条件");
    }

    void AdGetClick()
    {
        // Checked again here because the buttons were set in InitItem and are not refreshed after
        // a claim, so a repeated ad still ends in the else branch.
        if (!GameData.Instance.PlayerInfo.haveGot[petConfig.Id - 1])//可领取
        {
            // Rounds to two decimals, e.g. a roll of 1.2367 becomes 1.24.
            money = (float)Math.Round(RandomMoney(), 2);
            Debug.Log("moneymoneymoney" + money);

            PopupPanel.hbFill1 = GameData.Instance.RandomVDHB();
            PopupPanel.hbcoin1 = money;
            UIManager.Instance.GetBase<PopupPanel>().Show(OpenType.getPetMoneyPop);

            // Records the claim by Id; this item's buttons are not re-initialized here.
            GameData.Instance.HaveGotAward(petConfig.Id);
            EventSystem.Broadcast(102);
            // Any Id outside 1 to 4 leaves the logged label empty.
            string pet = "";
            if (petConfig.Id == 1)
            {
                pet = "招财猴";
            }
            else if (petConfig.Id == 2)
            {
                pet = "招财猪";
            }
            else if (petConfig.Id == 3)
            {
                pet = "招财童子";
            }
            else if (petConfig.Id == 4)
            {
                pet = "招财童女";
            }
            GameData.Instance.SaveMai("pet_get", pet);
        }
        else
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("今日奖励已领取");
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void InitItem(EasyExcelGenerated.PetConfig t)
    {
        // All three buttons are hidden first so that exactly one is turned back on below, even
        // when the item is reused.
        adGetBtn.gameObject.SetActive(false);
        unlockBtn.gameObject.SetActive(false);
        adGotbtn.gameObject.SetActive(false);

        petConfig = t;
        icon.sprite = Resources.Load<Sprite>("Prefabs/" + petConfig.Icon);
        names.text = t.Name.ToString();
        fillText.text = "+提现进度";
        // The text shows Min and Max, while RandomMoney rolls between Min_Money and Max_Money.
        moneyText.text = string.Format("每日领{0}-{1}元", t.Min, t.Max);
        unlockText.text = string.Format("{0}关解锁", t.PassLevel);


        Debug.Log("PitItem" + (!GameData.Instance.PlayerInfo.unlockPets[t.Id - 1]));
        // An unclaimed pet shows the claim button once the level reaches PassLevel (level 5 with
        // PassLevel 5 qualifies), otherwise the locked button; a claimed pet shows the claimed
        // button.
        if (!GameData.Instance.PlayerInfo.haveGot[t.Id - 1])//可能可解锁
        {
            if (GameData.Instance.PlayerInfo.Level >= petConfig.PassLevel)//可领取
            {
                adGetBtn.gameObject.SetActive(true);
                string pet = "";
                if (petConfig.Id == 1)
                {
                    pet = "招财猴";
                }
                else if (petConfig.Id == 2)
                {
                    pet = "招财猪";
                }
                else if (petConfig.Id == 3)
                {
                    pet = "招财童子";
                }
                else if (petConfig.Id == 4)
                {
                    pet = "招财童女";
                }
                // Both events are logged on every InitItem call while the pet is claimable, not
                // just the first time.
                GameData.Instance.SaveMai("unlock_pet", pet);
                GameData.Instance.SaveMai("achieve_pet", pet);
            }
            else
            {
                unlockBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            adGotbtn.gameObject.SetActive(true);
        }



    }
    /// <summary>
    /// 获取小宠物金币
    /// </summary>
    /// <returns></returns>
    public double RandomMoney()
    {
        Debug.Log(petConfig.Id);
        // Unity's float Range can return either end of the range.
        float r = UnityEngine.Random.Range(petConfig.Min_Money, petConfig.Max_Money);
        // Once petMoney reaches 20, the roll is dropped and the minimum is paid.
        if (GameData.Instance.PlayerInfo.petMoney >= 20)
        {
            r = petConfig.Min_Money;
        }
        return r;
    }


}

/*
 * Runs a time-limited reward countdown. InitView works out the seconds from saved player data,
 * shows them, turns the pulse off and starts ToBackTime once per second. When the count reaches
 * zero, ToBackTime saves it, swaps the countdown image for the claim image and turns the pulse
 * back on. LimitClick opens the reward only while no countdown is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitGetScript : MonoBehaviour
{
    public Text lTF;
    public Button limitBt;
    public GameObject getImg;
    public GameObject daoImg;
    public GameObject part;
    public int backTime;
    void Start()
    {
        limitBt.onClick.AddListener(LimitClick);
        MonoSingleton<BattleManger>.Instance.IninDownTime();
    }

    public void AddTask()
    {
        limitBt.onClick.AddListener(LimitClick);
    }
    public void InitView()
    {
        int b;
        // Every five time bags claimed add five seconds to a fresh countdown: with timeBagNum 12,
        // b is 2, and an empty saved timer starts at initDownTime plus 10.
        b = Singleton2<GameData>.Instance.PlayerInfo.timeBagNum/5;
        backTime = Singleton2<GameData>.Instance.PlayerInfo.timeNum;
        if (b < 1)
        {
            if(backTime<=0)
            {
                backTime = Singleton2<GameData>.Instance.PlayerInfo.initDownTime;
            }
            else
            {
                backTime = Singleton2<GameData>.Instance.PlayerInfo.timeNum;
                Debug.Log("backTime1"+backTime);
            }
          
        }
        else
        {
          
            if(backTime<=0)
            {
                backTime = Singleton2<GameData>.Instance.PlayerInfo.initDownTime + b * 5;
            }
            else
            {
                backTime = Singleton2<GameData>.Instance.PlayerInfo.timeNum;
            }
        }
        // Shows minutes and two-digit seconds after a leading zero, so 125 seconds reads 02:05.
        lTF.text ="0"+ (backTime / 60).ToString() + ":" + string.Format("{0:D2}", backTime % 60);
        daoImg.SetActive(true);
        getImg.SetActive(false);
        part.SetActive(false);
        this.transform.localScale = Vector3.one;
        gameObject.GetComponent<HuxiScript>().enabled = false;
        // The guard keeps repeated InitView calls from stacking a second once-per-second
        // countdown.
        if (!IsInvoking())
        {
            InvokeRepeating("ToBackTime", 1f, 1f);
        }
    }

    private void ToBackTime()
    {
        backTime--;
        if (backTime <= 0)
        {
            Singleton2<GameData>.Instance.SetExitTime(backTime);
            daoImg.SetActive(false);
            getImg.SetActive(true);
            part.SetActive(false);
            CancelInvoke("ToBackTime");
            gameObject.GetComponent<HuxiScript>().enabled = true;
            return;
        }
        lTF.text = "0" + (backTime / 60).ToString() + ":" + string.Format("{0:D2}", backTime % 60);
    }

    private void LimitClick()
    {
        // IsInvoking is true while the countdown runs, because ToBackTime is the only call this
        // class invokes and it cancels itself at zero.
        if (IsInvoking())
        {
            MonoSingleton<BattleManger>.Instance.ShowTip("正在CD中，请时间到后再领取");
            return;
        }
        UIManager.Instance.Show<LimitPanel>();
        Singleton2<GameData>.Instance.AddTimeBagNum(1);
        Debug.Log("时间已到，点击领取红包");
        ControlsBase<AdControl>.Instance.UMStatistics("timelimit", Singleton2<GameData>.Instance.PlayerInfo.Level.ToString());
    }
}

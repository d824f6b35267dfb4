/*
 * A two-state toggle whose knob sits at RightPos when ON and LeftPos when OFF. Awake fixes the
 * start state without animation, then each click flips mSwitch, tweens the knob with DOTween and
 * calls State_ON or State_OFF.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class SwitchSlider_H : MonoBehaviour
{
    public enum Switch
    {
        ON,
        OFF
    }
    public Switch DefaultSwitch;

    public Button ClickBtn;
    public Transform Slider;

    public Vector3 LeftPos = new Vector3(-39.9f, 0f, 0f);//左
    public Vector3 RightPos= new Vector3(35.52f, 0f, 0f);//右
    /// <summary>
    /// Passed to DOAnchorPos as the tween duration in seconds.
    /// </summary>
    public float MoveSpeed = 0.2f;//移动速度

    private Switch mSwitch;
    private void Awake()
    {
     
        // Runs before mSwitch is copied, so the value it sets decides the starting state.
        SetDefalutState();
        mSwitch = DefaultSwitch;
        switch (DefaultSwitch)
        {
            case Switch.ON:
                Slider.GetComponent<RectTransform>().anchoredPosition = RightPos;
                break;
            case Switch.OFF:
                Slider.GetComponent<RectTransform>().anchoredPosition = LeftPos;
                break;
        }
        ClickBtn.onClick.AddListener(() =>
        {
            switch (mSwitch)
            {
                case Switch.ON:
                    mSwitch = Switch.OFF;
                    // ON to OFF moves the knob left and OFF to ON moves it right; each hook runs
                    // as the tween starts, not when it ends.
                    SliderAni(true);
                    State_OFF();
                    break;
                case Switch.OFF:
                    mSwitch = Switch.ON;
                    SliderAni(false);
                    State_ON();
                    break;
            }

            
        });
    }

    public virtual void SliderAni(bool isLeft) 
    {
        Slider.GetComponent<RectTransform>().DOAnchorPos(isLeft? LeftPos:RightPos, MoveSpeed);
    }
    /// <summary>
    /// 设置默认开关
    /// </summary>
    public virtual void SetDefalutState()
    {
        // The base version forces ON over the inspector value; a subclass overrides this to start
        // differently.
        DefaultSwitch = Switch.ON;
    }


    public virtual void State_ON() 
    {
        Debug.LogWarning("打开状态");
    }
    public virtual void State_OFF() 
    {
        Debug.LogWarning("关闭状态");
    }
}

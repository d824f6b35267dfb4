/*
 * Plays a coin burst: coins spawn one at a time at a start point, each springs outward, then flies
 * to the end target, fades and is destroyed. DoAnim paces the spawning and schedules the reward
 * callback, and OneGold animates a single coin.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GoldAni : MonoBehaviour
{
    public delegate void CallBack();

    public CallBack callback;

    public RectTransform end;

    void Start()
    {
    }


    void Update()
    {
    }

    /*金币动画：
     * 在某一点 扩散 生成10-50之间的金币数量，传入起始位置的物体中心点，（主要是不用一个个小金币去移动，会造成图片空间的浪费）
     * 再朝着某个位置动态移动然后进行淡化先做个动画，
     * 然后到达的瞬间释放一个事件，执行加金币的方法
     * */
    //起始位置
    //结束位置
    //数量
    public void DoAnim(int num, GameObject start, GoldAni.CallBack addMoney = null)
    {
        Vector2 starPos = start.GetComponent<RectTransform>().anchoredPosition;
        System.Random random = new System.Random();
        float time = 0;

        float a = 0;
        // The tween on a dummy float only serves as a clock lasting 0.05 × num seconds; deltaTime
        // is summed each update and one coin spawns per 0.05 s crossed, so num 20 gives a 1 s run
        // and about 20 coins, fewer at low frame rates because the sum resets to zero.
        DOTween.To(()=> a, x=> a = x, 1f, 0.05f * num).SetEase(Ease.Linear).OnUpdate(() =>
        {
            time += Time.deltaTime;
            if (time >= 0.05f)
            {
                time = 0;
                OneGold(random, starPos, end.position, null);
            }
        });


        // The reward callback goes to the timer system with 0.5 and a seconds unit, independent of
        // num, so it is not tied to when the coins arrive.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            //执行 执行时间 间隔 是否循环 时间单位
            addMoney?.Invoke();
        }, 0.5f, 1, false, PETimeUnity.Second);
    }

    public void OneGold(System.Random random, Vector2 starPos, Vector2 endPos,Transform obj)
    {
        
        
        //要先生成，在移动到随机的位置，再去移动到指定位置然后销毁动画播放完会报错
        GameObject aImage = Instantiate((GameObject) Resources.Load("Prefabs/ui/hongbao"), transform, false);
        var rec = aImage.GetComponent<RectTransform>();
        rec.anchoredPosition = starPos;
        //像四周扩散
        int _num = random.Next(0,50);
        // _num is 0 to 49 and the offset is (±_num, ±(50−_num)), so every coin lands 50 units away
        // in summed x and y distance; _num 30 with signs + and − gives (30, −20).
        rec.DOAnchorPos(new Vector2(_num * GetOneOrMinusOne(random), (50 - _num) * GetOneOrMinusOne(random))+starPos, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            rec.DOMove(endPos, 1f).SetEase(Ease.InBack).OnComplete(() =>
                //淡化消失
                aImage.GetComponent<Image>().DOFade(0f, 0.2f).OnComplete(() =>
                    {
                        Destroy(aImage);
                    })
            );
        });
        
    }
    

    static int GetOneOrMinusOne(System.Random r)
    {
        // Next() & 2 is 0 or 2, so the result is −1 or 1.
        return ((r.Next() & 2) - 1);
    }
}

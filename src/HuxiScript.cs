/*
 * Pulses the object's scale: Update waits until the scale equals one, tweens it to s over s
 * seconds, then waits until it equals s and tweens it back over one second.
 */
using DG.Tweening;
using UnityEngine;

public class HuxiScript : MonoBehaviour
{
    public float s = 1.1f;
    private bool isBig;
    Vector3 a;
    Vector3 b = Vector3.one;
    void Start()
    {
        isBig = true;
        a = new Vector3(s, s, s);
    }

    // Update is called once per frame
    void Update()
    {
        if (isBig == true && transform.localScale == b)
        {
            transform.DOScale(s, s);
            isBig = false;
        }

        if (isBig == false && transform.localScale == a)
        {
            transform.DOScale(1, 1);
            isBig = true;
        }
    }
}

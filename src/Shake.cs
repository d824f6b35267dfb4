/*
 * Vibrates an Android device once for shakeTime milliseconds, 100 by default, through a Java
 * helper instance obtained for objName.
 */
using UnityEngine;

public class Shake
{
    public static void SetShake(string objName, int shakeTime = 100)
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.example.mylibrary.Test2Unity");
        //震动时间
        long[] pattern = new long[] { 0, shakeTime };
        //getvibrator/震动操作，-1为只震动一次，0表示循环
        using AndroidJavaObject instance = jc.CallStatic<AndroidJavaObject>("GetInstance", objName);
        instance.Call("SetVibrator", pattern, -1);
    }
}

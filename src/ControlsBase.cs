/*
 * Lazy generic singleton: Instance builds T on first read; Depose resets it, so the next read
 * builds anew.
 */
using UnityEngine;
using System;
public class ControlsBase<T> where T:new()
{
    protected static T _instance = default(T);
    protected ControlsBase()
    {

    }
    private static UnityEngine.Object _objLock = new UnityEngine.Object();
    public static void Depose()
    {
        _instance = default(T);
    }
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_objLock)
                {
                    // Rechecked under the lock so racing threads create only one T.
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }
            return _instance;
        }
    }   
}

using System;
using System.Collections.Generic;

/// <summary>
/// Events by id: every listener registered for an id is called, in order, with the broadcast's
/// data. EventType ids share the table as their int values.
/// </summary>
public static class EventSystem
{
    static readonly Dictionary<int, List<Action<object>>> mListeners = new Dictionary<int, List<Action<object>>>();

    public static void Register(int id, Action<object> listener)
    {
        List<Action<object>> listeners;
        if (!mListeners.TryGetValue(id, out listeners))
        {
            listeners = new List<Action<object>>();
            mListeners.Add(id, listeners);
        }
        listeners.Add(listener);
    }

    public static void Register(EventType type, Action<object> listener)
    {
        Register((int)type, listener);
    }

    public static void Broadcast(int id, object data = null)
    {
        List<Action<object>> listeners;
        if (!mListeners.TryGetValue(id, out listeners))
        {
            return;
        }
        // A copy, so a listener may register while the broadcast runs.
        foreach (var listener in listeners.ToArray())
        {
            listener(data);
        }
    }

    public static void Broadcast(EventType type, object data = null)
    {
        Broadcast((int)type, data);
    }
}

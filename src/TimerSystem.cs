/*
 * Calls callbacks after a delay on Unity's scaled Time.time. AddTimeTask turns the delay into
 * seconds and queues a task due one interval later. Each Update calls every due task once, then
 * reschedules it or drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed and repeated calls on the game's clock: a task runs after its delay, count times at that
/// interval, or for ever when it loops.
/// </summary>
public class TimerSystem : MonoSingleton<TimerSystem>
{
    private class TimeTask
    {
        public Action callback;
        public float interval;
        public float nextTime;
        public int count;
        public bool isLoop;
    }

    private readonly List<TimeTask> tasks = new List<TimeTask>();

    public void AddTimeTask(Action callback, float delay, int count = 1, bool isLoop = false, PETimeUnity unit = PETimeUnity.Second)
    {
        float seconds = ToSeconds(delay, unit);
        tasks.Add(new TimeTask { callback = callback, interval = seconds, nextTime = Time.time + seconds, count = count, isLoop = isLoop });
    }

    private static float ToSeconds(float delay, PETimeUnity unit)
    {
        switch (unit)
        {
            case PETimeUnity.Millisecond:
                return delay / 1000f;
            case PETimeUnity.Minute:
                return delay * 60f;
            case PETimeUnity.Hour:
                return delay * 3600f;
            case PETimeUnity.Day:
                return delay * 86400f;
            default:
                return delay;
        }
    }

    private void Update()
    {
        foreach (TimeTask task in tasks.ToArray())
        {
            if (Time.time < task.nextTime)
            {
                continue;
            }
            // Counted down first, so a count of 3 runs three times and a count of 1 or less runs
            // once; a looping task never stops.
            task.count--;
            if (task.isLoop || task.count > 0)
            {
                // Stepped from the due time, not from now, so calls keep their pace; a frame that
                // is late by several intervals calls once and catches up over later frames.
                task.nextTime += task.interval;
            }
            else
            {
                tasks.Remove(task);
            }
            task.callback();
        }
    }
}

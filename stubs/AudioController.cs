// Stand-in for the ClockStone audio toolkit's AudioController: no sound device here, so Play and
// Stop log and keep the names that play.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    /// <summary>Every name played, in order.</summary>
    public static readonly List<string> Played = new List<string>();

    /// <summary>Names played and not stopped since.</summary>
    public static readonly HashSet<string> Playing = new HashSet<string>();

    public static void Play(string audioID)
    {
        Played.Add(audioID);
        Playing.Add(audioID);
        Debug.Log("[audio] play " + audioID);
    }

    public static void Stop(string audioID)
    {
        Playing.Remove(audioID);
        Debug.Log("[audio] stop " + audioID);
    }
}

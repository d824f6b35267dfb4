// Stand-in for the ClockStone audio toolkit's AudioController: no sound device here, so Play and
// Stop log.
using UnityEngine;

public static class AudioController
{
    public static void Play(string audioID)
    {
        Debug.Log("[audio] play " + audioID);
    }

    public static void Stop(string audioID)
    {
        Debug.Log("[audio] stop " + audioID);
    }
}

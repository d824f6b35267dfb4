// Stand-in for the Umeng analytics SDK: nothing is sent; events are logged and kept in Events.
using System.Collections.Generic;
using UnityEngine;

namespace Services
{
    public static class Umeng
    {
        public static bool Started { get; private set; }

        /// <summary>Every event recorded, in order; Label is null when none was given.</summary>
        public static readonly List<(string Id, string Label)> Events = new List<(string Id, string Label)>();

        public static void Start()
        {
            Started = true;
            Debug.Log("[umeng] start");
        }

        public static void Event(string id, string label = null)
        {
            Events.Add((id, label));
            Debug.Log("[umeng] " + id + (label == null ? "" : " " + label));
        }
    }
}

// Stand-in for the Umeng analytics SDK: nothing is sent; events are logged.
using UnityEngine;

namespace Services
{
    public static class Umeng
    {
        public static void Start()
        {
            Debug.Log("[umeng] start");
        }

        public static void Event(string id, string label = null)
        {
            Debug.Log("[umeng] " + id + (label == null ? "" : " " + label));
        }
    }
}

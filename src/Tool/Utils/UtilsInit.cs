/*
 * At game load, starts both listeners and then ReckonTime, which reads them.
 */
using Tool.Utils.Time;
using UnityEngine;

namespace Tool.Utils
{
    public class UtilsInit
    {
        [RuntimeInitializeOnLoadMethod]
        public static void AutoRunInit() {
            ListenGameBeDestroy.AutoInit();
            ListenGameRunState.AutoInit();
            ReckonTime.AutoRun();
        }
    }
}

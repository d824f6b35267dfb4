using System.Collections.Generic;

namespace DragonBones
{
    /// <summary>
    /// - The frame tick event data.
    /// </summary>
    internal class ActionFrame
    {
        /// <summary>
        /// - The frame start time.
        /// </summary>
        public int frameStart;
        /// <summary>
        /// - The actions.
        /// </summary>
        public readonly List<int> actions = new List<int>();
    }
}

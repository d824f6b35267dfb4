using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Represents what kind of reference was changed.
    /// </summary>
    public enum CountChangedStatus
    {
        /// <summary>
        /// The reference was changed by incrementing the internal counter. 
        /// </summary>
        Increment,
        /// <summary>
        ///  The reference was changed by decrementing the internal counter.
        /// </summary>
        Decrement,
        /// <summary>
        /// Empty and Max follow Decrement and take the values 2 and 3 by declaration order.
        /// </summary>
        Empty,
        Max,
    }
}

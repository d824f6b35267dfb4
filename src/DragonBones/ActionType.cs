namespace DragonBones
{
    /// <summary>
    /// - The action type. 
    /// </summary>
    /// <seealso cref="DragonBones.ActionData.type"/>
    public enum ActionType
    {
        /// <summary>
        /// - Play the animation.
        /// </summary>
        Play = 0,
        /// <summary>
        /// - Switch to a specific animation frame.
        /// </summary>
        Frame = 10,
        /// <summary>
        /// - Play sound effect.
        /// </summary>
        Sound = 11
    }
}

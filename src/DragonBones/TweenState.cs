namespace DragonBones
{
    /// <summary>
    /// - Animation tween states.
    /// </summary>
    /// <version>DragonBones 5.1</version>
    /// <seealso cref="DragonBones.Animation.tweenEasing"/>
    internal enum TweenState
    {
        /// <summary>
        /// None is 0, so an unset TweenState reads as None.
        /// </summary>
        None = 0,
        Once = 1,
        Always = 2
    }
}

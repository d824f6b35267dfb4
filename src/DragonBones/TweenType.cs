namespace DragonBones
{
    /// <summary>
    /// - Cocos2d tween type.
    /// </summary>
    /// <private/>
    public enum TweenType
    {
        /// <summary>
        /// Explicit values 0 to 5; None is the default for unset fields.
        /// </summary>
        None = 0,
        Line = 1,
        Curve = 2,
        QuadIn = 3,
        QuadOut = 4,
        QuadInOut = 5
    }
}

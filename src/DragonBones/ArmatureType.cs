namespace DragonBones
{
    /// <summary>
    /// - Armature type.
    /// </summary>
    /// <seealso cref="DragonBones.ArmatureData.type"/>
    public enum ArmatureType
    {
        /// <summary>
        /// None is -1, outside the 0-based range, so default(ArmatureType) is Armature, not None.
        /// </summary>
        None = -1,
        /// <summary>
        /// - The armature is an default type.
        /// </summary>
        Armature = 0,
        /// <summary>
        /// - The armature is an movie clip type.
        /// </summary>
        MovieClip = 1,
        /// <summary>
        /// - The armature is an stage type.
        /// @version DragonBones 5.0
        /// </summary>
        Stage = 2
    }
}

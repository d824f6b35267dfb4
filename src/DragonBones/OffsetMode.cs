namespace DragonBones
{
    /// <summary>
    /// - Bone offset modes. 
    /// </summary>
    /// <seealso cref="DragonBones.MeshDisplayData.offset"/>
    public enum OffsetMode
    {
        /// <summary>
        /// - There is no offset.
        /// </summary>
        None = 0,
        /// <summary>
        /// - Do not override the original animation.
        /// </summary>
        Additive = 1,
        /// <summary>
        /// - Override the original animation.
        /// </summary>
        Override = 2
    }
}

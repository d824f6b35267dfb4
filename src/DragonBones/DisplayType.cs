namespace DragonBones
{
    /// <summary>
    /// - The slot display type.
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <seealso cref="DragonBones.DisplayData.type"/>
    public enum DisplayType
    {
        /// <summary>
        /// None is -1, so default(DisplayType) is Image. Values 0 to 4 are explicit, so reordering
        /// members does not change them.
        /// </summary>
        None = -1,
        /// <summary>
        /// - The display is a image texture.
        /// </summary>
        Image = 0,
        /// <summary>
        /// - The display is a armature.
        /// </summary>
        Armature = 1,
        /// <summary>
        /// - The display is a mesh.
        /// </summary>
        Mesh = 2,
        /// <summary>
        /// - The display is a bounding box.
        /// </summary>
        BoundingBox = 3,
        /// <summary>
        /// - The display is a path.
        /// </summary>
        Path = 4
    }
}

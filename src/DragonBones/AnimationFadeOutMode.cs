namespace DragonBones
{
	/// <summary>
	/// - The animation fade out blend mode.
	/// </summary>
	/// <see cref="DragonBones.Animation.FadeOut(float, int, string, AnimationFadeOutMode, bool, bool)"/>
	public enum AnimationFadeOutMode
	{
		/// <summary>
		/// - Do not blend.
		/// </summary>
		None,
		/// <summary>
		/// - Pause the other animation states that are playing on the same layer.
		/// </summary>
		SameLayer,
		/// <summary>
		/// - Pause the other animation states that are playing in the same group.
		/// </summary>
		SameGroup,
		/// <summary>
		/// - Pause the other animation states that are playing on the same layer and group.
		/// </summary>
		SameLayerAndGroup,
		/// <summary>
		/// - Pause all other animation states that are playing.
		/// </summary>
		All,
		/// <summary>
		/// - Pause the specified animation state.
		/// </summary>
		Single
	}
}

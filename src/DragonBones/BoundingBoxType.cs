namespace DragonBones
{
	/// <summary>
	/// - The bounding box type.
	/// </summary>
	/// <version>DragonBones 5.0</version>
	/// <seealso cref="DragonBones.BoundingBoxDisplayData"/>
	/// <seealso cref="DragonBones.BoundingBoxData"/>
	/// <seealso cref="DragonBones.BoundingBoxDisplay"/>
	/// <seealso cref="DragonBones.Slot.EvaluateBoundingBox()"/>
	public enum BoundingBoxType
	{
		/// <summary>
		/// None is -1, so default(BoundingBoxType) is Rectangle; set None explicitly when there is
		/// no box.
		/// </summary>
		None = -1,
		/// <summary>
		/// - A rectangle bounding box.
		/// </summary>
		Rectangle = 0,
		/// <summary>
		/// - A ellipse bounding box.
		/// </summary>
		Ellipse = 1,
		/// <summary>
		/// - A polygon bounding box.
		/// </summary>
		Polygon = 2
	}
}

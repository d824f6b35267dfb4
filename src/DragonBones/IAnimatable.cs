namespace DragonBones
{
    /// <summary>
    /// - The interface of the animatable object. 
    /// - Usually used for advance time. (Armature, WorldClock)
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <seealso cref="DragonBones.IArmatureProxy"/>
    /// <seealso cref="DragonBones.WorldClock"/>
    public interface IAnimatable
    {
        /// <summary>
        /// - Advance time.
        /// </summary>
        /// <param name="passedTime">- Passed time. (In seconds)</param>
        /// <version>DragonBones 3.0</version>
        void AdvanceTime(float passedTime);
		/// <summary>
		/// - The clock for the armature.
		/// </summary>
		/// <version>DragonBones 4.7</version>
		WorldClock clock { get; set; }
		
	}
}

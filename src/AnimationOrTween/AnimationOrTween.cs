namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The numbers act as signs: -1 means reverse, 1 means forward, and 0 means toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// Disable condition.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same sign convention as Direction. 0 means the object stays enabled.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Enable condition.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}

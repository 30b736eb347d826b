namespace GameAnalyticsSDK
{
	/// <summary>
	/// Used with the <see cref="UnityEngine.GameAnalytics.NewResourceEvent"/> method.
	/// </summary>
	public enum GAResourceFlowType
	{
		/// <summary>
		/// Undefined is 0 and is neither a source nor a sink.
		/// </summary>
		Undefined,
		Source, // Add
		Sink  // Subtract
	}
}

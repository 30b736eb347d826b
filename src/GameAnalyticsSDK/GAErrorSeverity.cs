namespace GameAnalyticsSDK
{
	/// <summary>
	/// Used with the <see cref="UnityEngine.GameAnalytics.NewErrorEvent"/> method.
	/// </summary>
	public enum GAErrorSeverity
	{
		/// <summary>
		/// Undefined is 0, the default for an unset severity.
		/// </summary>
		Undefined,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}
}

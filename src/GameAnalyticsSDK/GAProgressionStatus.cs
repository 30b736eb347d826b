namespace GameAnalyticsSDK
{
	/// <summary>
	/// Used with the <see cref="UnityEngine.GameAnalytics.NewProgressionEvent"/> method.
	/// </summary>
	public enum GAProgressionStatus
	{
		/// <summary>
		/// Undefined is 0; the status values follow in order.
		/// </summary>
		Undefined,
		Start,
		Complete,
		Fail
	}
}

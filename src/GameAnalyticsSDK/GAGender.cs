namespace GameAnalyticsSDK
{
	/// <summary>
	/// Specify Gender for the <see cref="UnityEngine.GameAnalytics.SetGender"/> method.
	/// </summary>
	public enum GAGender
	{
		/// <summary>
		/// Default
		/// </summary>
		Undefined,
		/// <summary>
		/// Male
		/// </summary>
		male,
		/// <summary>
		/// Female
		/// </summary>
		female
	}
}

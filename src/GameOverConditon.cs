namespace UnityStandardAssets.Vehicles.Car
{
	/// <summary>
	/// How the last race ended; NONE means no race condition was set.
	/// </summary>
	public enum GameOverConditon
	{
		NONE,
		LEVEL_FAILED,
		LEVEL_COMPLETED,
		TIME_UP
	}
}

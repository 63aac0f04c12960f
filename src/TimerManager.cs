/// <summary>
/// Time spans in seconds.
/// </summary>
public static class TimerManager
{
	public const uint ONE_DAY_SECOND = 24 * 3600;
}

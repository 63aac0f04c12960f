/*
 * Daily is 1, Weekly 2 and AllTime 3, so a default value of 0 names none.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly,
		AllTime
	}
}

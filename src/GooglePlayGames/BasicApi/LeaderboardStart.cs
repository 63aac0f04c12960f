/*
 * Numbered from 1, so a default value of 0 names no member.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered
	}
}

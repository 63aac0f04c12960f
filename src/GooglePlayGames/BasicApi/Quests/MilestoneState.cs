/*
 * Milestone states numbered 1 to 4 in order, with no member for 0.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum MilestoneState
	{
		NotStarted = 1,
		NotCompleted,
		CompletedNotClaimed,
		Claimed
	}
}

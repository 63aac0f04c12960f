/*
 * Success is 0, and the failure codes count up from 1.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum QuestAcceptStatus
	{
		Success,
		BadInput,
		InternalError,
		NotAuthorized,
		Timeout,
		QuestNoLongerAvailable,
		QuestNotStarted
	}
}

/*
 * Success is 0, so a default value reads as success.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public enum InitializationStatus
	{
		Success,
		VersionUpdateRequired,
		InternalError
	}
}

/*
 * Picks the winner when OpenWithAutomaticConflictResolution settles a saved-game conflict.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime,
		UseOriginal,
		UseUnmerged
	}
}

/*
 * A callback type that is handed both conflicting saved-game versions, with their data, and a
 * resolver to pick one.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}

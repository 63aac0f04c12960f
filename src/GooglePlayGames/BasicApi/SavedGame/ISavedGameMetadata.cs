/*
 * A read-only view of a saved game's open flag, name, description, cover image URL, play time and
 * last modification.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata
	{
		bool IsOpen
		{
			get;
		}

		string Filename
		{
			get;
		}

		string Description
		{
			get;
		}

		string CoverImageURL
		{
			get;
		}

		TimeSpan TotalTimePlayed
		{
			get;
		}

		DateTime LastModifiedTimestamp
		{
			get;
		}
	}
}

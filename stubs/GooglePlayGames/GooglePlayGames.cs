// Stand-in for the Google Play Games plugin types that the interfaces in src/GooglePlayGames name; sign-in and games services are not available, and src uses none of their members.
namespace GooglePlayGames
{
	public interface TokenClient
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
	}

	public enum CommonStatusCodes
	{
	}

	public enum ResponseStatus
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Video
{
	public class VideoCapabilities
	{
	}

	public class VideoCaptureState
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public struct SavedGameMetadataUpdate
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}

/*
 * Unknown is -1 and the other states start at 1, so a default of 0 names none.
 */
namespace GooglePlayGames.BasicApi
{
	public enum VideoCaptureOverlayState
	{
		Unknown = -1,
		Shown = 1,
		Started,
		Stopped,
		Dismissed
	}
}

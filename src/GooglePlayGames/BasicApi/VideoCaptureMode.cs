/*
 * Unknown is -1, File 0 and Stream 1, so a default value reads as File.
 */
namespace GooglePlayGames.BasicApi
{
	public enum VideoCaptureMode
	{
		Unknown = -1,
		File,
		Stream
	}
}

namespace CMNCMD
{
	/// <summary>
	/// The first byte of a game request under the names RechargeManager, EventManager and
	/// RankManager use: 6, as GAMECMD.HEAD_MSG.TTY_CLIENT_LPGAMEPLAY_GAME_CMD.
	/// </summary>
	internal enum BASECMD { CMD_CTS_GAME = (int)GAMECMD.HEAD_MSG.TTY_CLIENT_LPGAMEPLAY_GAME_CMD }
	internal enum CMD_ENUM { CMD_GAME = (int)GAMECMD.HEAD_MSG.TTY_CLIENT_LPGAMEPLAY_GAME_CMD }

	internal static class CMD_MODULE_TYPE
	{
		public const byte CMD_MODULE_LOGIC = (byte)GAMECMD.HEAD_MSG.TTY_CLIENT_LPGAMEPLAY_GAME_CMD;
	}
}

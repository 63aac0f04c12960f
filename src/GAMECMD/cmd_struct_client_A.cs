/*
 * Client-to-server request layouts. Each starts with an nCmd1 byte and an nGameCmd2 command code,
 * then its fields in the order of their trailing numbers. A caller fills one in and hands it to
 * TcpMsger.SendLogicData, as FavoriteManager does. Structs with only those two fields ask with the
 * code alone. A Len constant gives the fixed byte length of the name after it and takes no space
 * in the instance.
 */
namespace GAMECMD
{
	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_ABDICATE_GUILD_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public const int Len3 = 32;
		/// <summary>
		/// Must hold the 32 bytes that Len3 gives.
		/// </summary>
		public byte[] szMemberName4;
	};

	internal struct CTS_GAMECMD_ACCELERATE_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// A ulong like the nEventID1 of the training and march records it refers to.
		/// </summary>
		public ulong nEventID3;
		public uint nType4;
	};

	internal struct CTS_GAMECMD_ACCEPT_GUILD_MEMBER_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nMemberID3;
	};

	internal struct CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// Same layout as the current-ranking request; only the command code tells them apart.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_ACTIVITY_ARENA_GET_STATUS_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_ACTIVITY_GET_CHAMPION_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// Selects which event's champion is asked for.
		/// </summary>
		public uint nExcelID3; //活动表ID
	};

	internal struct CTS_GAMECMD_ACTIVITY_GET_STATUS_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_ADD_GUILD_COMMENT_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// The text length comes before the bytes, as nPassLen8 comes before szPass9 in the login
		/// request.
		/// </summary>
		public int nTextLen3;
		public byte[] szText4;
	};

	internal struct CTS_GAMECMD_APPLY_FRIEND_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_APPROVE_FRIEND_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// The flag is sent as a single byte, 0 or non-zero, not as a bool.
		/// </summary>
		public byte bAutoAssist3;
	};

	internal struct CTS_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nID3;
		/// <summary>
		/// Only a single byte, although nID3 beside it is a uint.
		/// </summary>
		public byte nStatus4;
	};

	internal struct CTS_GAMECMD_BLACK_LIST_ADD_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_BLACK_LIST_DEL_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_BLACK_LIST_GET_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_BUILD_BUILDING_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nExcelID3; //建筑类型
		/// <summary>
		/// Sent with the building type to pick the building's slot.
		/// </summary>
		public uint nAutoID4;
	};

	/// <summary>
	/// The troop layout travels as nSize3 bytes of packed ArmyDeploy records.
	/// </summary>
	internal struct CTS_GAMECMD_BURIED_TREASURE_CONFIG_ARMY_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		/// <summary>
		/// Counts bytes in ArmyBuff4, not ArmyDeploy records.
		/// </summary>
		public int nSize3;
		public byte[] ArmyBuff4;
	};

	internal struct CTS_GAMECMD_BURIED_TREASURE_KICK_PLAYER_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_BUY_ARENA_FIGHT_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_BUY_BUILD_QUEUE_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_BUY_FRIEND_LIST_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
	};

	internal struct CTS_GAMECMD_BUY_IN_TIMED_STORE_T
	{
		public byte nCmd1;
		public uint nGameCmd2;
		public uint nType3;
		public uint nExcelID4;
		public uint nNum5; //购买数量
	};
}

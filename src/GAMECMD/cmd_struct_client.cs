#pragma warning disable 169  // "private field '...' is never used"
// ReSharper disable  InconsistentNaming
// ReSharper disable ArrangeTypeMemberModifiers
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable NotAccessedField.Local

//自动生成文件,请勿修改

namespace GAMECMD
{
	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_BUY_ITEM_T
	{
		/// <summary>
		/// The one-byte lead field that every struct in the namespace repeats; together with the
		/// uint nGameCmd2 below it forms the shared header, so each command's own arguments start
		/// at suffix 3.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //道具表ID
		/// <summary>
		/// A uint, so a negative quantity cannot be represented, but zero is still a legal value of
		/// the type and nothing here rejects it.
		/// </summary>
		public uint nNum4; //购买数量
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A map position pair followed by a paging pair; the struct fixes neither the page base
		/// nor any upper limit on nPageSize6, since both are plain caller-set uints.
		/// </summary>
		public uint nPosX3;
		public uint nPosY4;
		public uint nPage5;
		public uint nPageSize6;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_DONATE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Resource kind and amount travel as two independent uints; nothing in the struct limits
		/// the amount according to the kind.
		/// </summary>
		public uint nResType3; //资源类型
		public uint nResNum4; //资源数量
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_CITY_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// This nPage/nPageSize pair recurs throughout the list and ranking requests below; both
		/// are unsigned, so a sentinel such as -1 cannot be expressed.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_CITY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Coordinates are unsigned, so a negative map position cannot be sent in this request.
		/// </summary>
		public uint nPosX3;
		public uint nPosY4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T
	{
		/// <summary>
		/// Header-only request: setting nCmd1 and nGameCmd2 is all a caller has to fill in, because
		/// the struct has no argument fields.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The field list is identical to CTS_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T; the _LAST and
		/// current rank requests are told apart only by their type, not by any field value.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T
	{
		/// <summary>
		/// Same field list as the non-_LAST player rank request directly below, so the same paging
		/// values fit both.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CALL_BOSS_GET_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_ARMY_WAIT_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// This cancel needs both the queue ID and nAutoID4, whereas the make-item and research
		/// wait-queue cancels below send only the queue ID.
		/// </summary>
		public uint nQueueID3;
		public uint nAutoID4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_BUILD_BUILDING_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A ulong, twice the width of the uint queue IDs, so an event ID stored in an nQueueID
		/// field would lose its upper 32 bits.
		/// </summary>
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_JOIN_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The guild ID is 64-bit here and in CTS_GAMECMD_GET_GUILD_CARD_T, so the same value can
		/// be passed to either without conversion.
		/// </summary>
		public ulong nGuildID3; //帮会ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Holds only the queue ID, unlike the army wait-queue cancel, which also carries an
		/// AutoID.
		/// </summary>
		public uint nQueueID3; //排队ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_RESEARCH_WAIT_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nQueueID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_HATCH_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Same shape as each CANCEL_TE request around it: the header followed by a single ulong
		/// event ID.
		/// </summary>
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_MAGIC_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_MAKE_ITEM_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //事件ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_RESEARCH_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CANCEL_TE_TRAIN_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3; //随机生成的唯一ID（TIMER事件ID）
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T
	{
		/// <summary>
		/// Another header-only request; the structs with no argument fields differ only by type
		/// name.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Championship rank requests reuse the page/page-size pair; the _LAST and current variants
		/// share identical fields.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHAMPIONSHIP_GET_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary>
	/// Takes a target, a slot and a raw army payload; the struct keeps the army bytes as an opaque
	/// array and does not parse them.
	/// </summary>
	internal struct CTS_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nID3; //据点ID
		public uint nPosition4; //阵位
		/// <summary>
		/// An int length kept apart from nArmyData6.Length. Assigning a new array does not update
		/// it, so the two agree only if the caller sets both, e.g. a 24-byte array with nSize5 =
		/// 24.
		/// </summary>
		public int nSize5; //兵种数据长度
		/// <summary>
		/// Null in a default value of the struct. Copying the struct copies the array reference, so
		/// two copies share and can change the same bytes.
		/// </summary>
		public byte[] nArmyData6;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHANGE_CHAR_NAME_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Len3 is a compile-time constant, not per-instance data. It takes no space in the struct
		/// and does not size szName4, which stays null until it is given an array such as new
		/// byte[Len3].
		/// </summary>
		public const int Len3 = 32;
		/// <summary>
		/// Name bytes only; the struct carries no encoding information, so the text encoding is
		/// decided wherever this array is filled.
		/// </summary>
		public byte[] szName4; //角色名
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHANGE_HEAD_ID_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //头像ID
		/// <summary>
		/// nExcelID3 and nHeadID4 are sent side by side as separate uints; the struct does not
		/// relate one to the other.
		/// </summary>
		public uint nHeadID4;
		/// <summary>
		/// Held as a byte, not a bool. C# has no implicit conversion from bool to byte, so code
		/// holding a bool must convert it explicitly before assigning.
		/// </summary>
		public byte bBuyFirst5; //先购买
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CHANGE_NAME_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Declared uint although enum_rst is an int-backed nested enum, so a value goes in by
		/// cast, e.g. (uint)enum_rst.type_guild_name gives 2.
		/// </summary>
		public uint nType3; //enum_rst
		public const int Len4 = 32;
		public byte[] szName5; //角色或帮会名
		/// <summary>
		/// Supplies the values nType3 takes. Being a nested type, it has no numeric suffix and does
		/// not count toward the field numbering.
		/// </summary>
		public enum enum_rst
		{
			type_char_name = 1,
			type_guild_name = 2,
		}
	};

	/// <summary>
	/// Has two variable-length payloads, each preceded by its own int length: text in szText4 and
	/// extra data in szExtData6.
	/// </summary>
	internal struct CTS_GAMECMD_CHAT_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The length of szText4, carried separately. For a 5-byte message the pair is nTextLen3 =
		/// 5 with a 5-byte array, and the struct itself never checks that they match.
		/// </summary>
		public int nTextLen3;
		public byte[] szText4;
		/// <summary>
		/// Independent of nTextLen3; each payload has its own length, so the two arrays can differ
		/// in size.
		/// </summary>
		public int nExtDataLen5;
		public byte[] szExtData6;
	};

	/// <summary>
	/// Mixes a fixed-size recipient name, sized by Len4, with variable-length text sized by
	/// nTextLen6.
	/// </summary>
	internal struct CTS_GAMECMD_CHAT_PRIVATE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The peer is given both as a 64-bit account ID and, through szTo5, as a name; both are
		/// plain fields, and the struct does not require them to agree.
		/// </summary>
		public ulong nPeerAccountID3;
		/// <summary>
		/// Compile-time constant like the other Len members; szTo5 must still be allocated by the
		/// caller, for instance as new byte[Len4].
		/// </summary>
		public const int Len4 = 32;
		public byte[] szTo5;
		public int nTextLen6;
		public byte[] szText7;
	};

	/// <summary>
	/// Same field list and order as CTS_GAMECMD_CHAT_GUILD_T, so text and extra data are filled the
	/// same way; only the type name differs.
	/// </summary>
	internal struct CTS_GAMECMD_CHAT_WORLD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public int nTextLen3;
		public byte[] szText4;
		public int nExtDataLen5;
		public byte[] szExtData6;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit object ID, the same width used by the recall request below, so a value read for
		/// one can be passed to the other.
		/// </summary>
		public ulong nObjID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CITY_OCCUPY_RECALL_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nObjID3;
	};

	/// <summary>
	/// Carries a byte auto-supply flag plus a raw army payload with its own separately stored
	/// length.
	/// </summary>
	internal struct CTS_GAMECMD_CONFIG_WALL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public byte bAutoSupply3;
		/// <summary>
		/// Must be kept in step with nArmyData5 by whoever fills the struct; an int, so the type
		/// itself admits negative values.
		/// </summary>
		public int nSize4; //兵种数据长度
		public byte[] nArmyData5;
	};

	/// <summary>
	/// Four uint arguments with no cross-checks in the struct: the unit ID, its level, a count and
	/// the producing building's AutoID.
	/// </summary>
	internal struct CTS_GAMECMD_CONSCRIPT_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //兵种表ID
		public uint nLevel4; //兵种级别
		public uint nNum5; //数量
		public uint nAutoID6; //兵营（作坊）ID
	};

	/// <summary>
	/// Carries one uint stage, the same shape as CTS_GAMECMD_CREATE_WORLD_CONQUEST_T; only the type
	/// distinguishes the two.
	/// </summary>
	internal struct CTS_GAMECMD_CREATE_BURIED_TREASURE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nStage3;
	};

	internal struct CTS_GAMECMD_CREATE_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// As in the name-change requests, this constant names the buffer size but does not
		/// allocate szGuildName4.
		/// </summary>
		public const int Len3 = 32;
		public byte[] szGuildName4; //帮会名称
	};

	internal struct CTS_GAMECMD_CREATE_WORLD_CONQUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nStage3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_CITY_LIST_T
	{
		/// <summary>
		/// Cup-war list paging follows the same unsigned page/page-size convention as the call-boss
		/// requests.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_CITY_T
	{
		/// <summary>
		/// Same coordinate pair and order as CTS_GAMECMD_CALL_BOSS_GET_CITY_T.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPosX3;
		public uint nPosY4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_CUP_WAR_GET_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary>
	/// Field for field the same as CTS_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T, so an army payload
	/// built for one fits the other's layout.
	/// </summary>
	internal struct CTS_GAMECMD_DEFEND_GLOBAL_MINE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nID3; //据点的ID
		public uint nPosition4; //阵位
		/// <summary>
		/// As with every length-plus-array pair here, this value and nArmyData6 are assigned
		/// separately and are not linked.
		/// </summary>
		public int nSize5; //兵种数据长度
		public byte[] nArmyData6;
	};

	internal struct CTS_GAMECMD_DELETE_FRIEND_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit ID, matching the width of the account IDs used by the chat and player-card
		/// requests.
		/// </summary>
		public ulong nFriendID3; //角色uuDBID
	};

	internal struct CTS_GAMECMD_DELETE_MAIL_ALL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A uint here, while CTS_GAMECMD_GET_MAIL_T holds its mail type in a byte, so a value
		/// above 255 fits this field but not that one.
		/// </summary>
		public uint nMailType3;
	};

	internal struct CTS_GAMECMD_DELETE_MAIL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Mail IDs are uint, half the width of the ulong event and object IDs used elsewhere.
		/// </summary>
		public uint nMailID3;
	};

	internal struct CTS_GAMECMD_DEL_ARENA_COMBAT_LOG_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nID3; //筛选ID
	};

	internal struct CTS_GAMECMD_DEL_GUILD_COMMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A uint comment ID; its range matches the one used for guild comment paging, not the
		/// 64-bit guild ID.
		/// </summary>
		public uint nID3; //留言ID
	};

	internal struct CTS_GAMECMD_DESTROY_BUILDING_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The building is chosen by its uint AutoID, the same kind of value the conscript and
		/// build requests pass in their nAutoID fields.
		/// </summary>
		public uint nAutoID3; //建筑排序ID
	};

	internal struct CTS_GAMECMD_DESTROY_BURIED_TREASURE_T
	{
		/// <summary>
		/// Header-only; unlike the create request, no stage is passed.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_DESTROY_WORLD_CONQUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_BUILD_BUILDING_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The table ID and the AutoID are both uint and sit in a fixed order, so swapping them
		/// still compiles.
		/// </summary>
		public uint nExcelID3; //建筑表ID
		public uint nAutoID4; //建筑的AutoID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_CONSCRIPT_ARMY_T
	{
		/// <summary>
		/// Identical fields to CTS_GAMECMD_CONSCRIPT_ARMY_T; only the struct type distinguishes the
		/// direct variant.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //兵种表ID
		public uint nLevel4; //兵种级别
		public uint nNum5; //数量
		public uint nAutoID6; //兵营（作坊）ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_RESEARCH_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //科技表ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_UPGRADE_ARMY_T
	{
		/// <summary>
		/// Same four-uint shape as the conscript requests, with nAutoID6 again naming a building
		/// instance.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //兵种表ID
		public uint nLevel4; //兵种级别
		public uint nNum5; //数量
		public uint nAutoID6; //军营ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DIRECT_UPGRADE_MAGIC_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3; //魔法表ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DISMISS_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_DRAW_LOTTERY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Lottery kind as a uint; the accompanying byte flag is set separately and the struct does
		/// not tie it to the kind.
		/// </summary>
		public uint nType3; //1.金币抽奖2.高级钻石抽奖
		public byte bUseDiamond4; //buy
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_EQUIP_EQUIPMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A ulong even though its comment calls it a table ID, so it is twice the width of the
		/// uint nExcelID fields.
		/// </summary>
		public ulong nEquipID3; //装备道具表ID
	};

	internal struct CTS_GAMECMD_EXIT_BURIED_TREASURE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Byte flag; as with bBuyFirst5, a bool has to be converted explicitly before assignment.
		/// </summary>
		public byte bForceExit3; //是否强制退出
	};

	internal struct CTS_GAMECMD_EXIT_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_EXPEL_GUILD_MEMBER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The member is picked by a 64-bit ID, the same width as nPeerAccountID3 and nAccountID3.
		/// </summary>
		public ulong nMemberID3; //角色（成员）的游戏uuAccountID
	};

	internal struct CTS_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The stage goes in as a uint, matching the nStage3 of the stage-info request.
		/// </summary>
		public uint nStage3; //关卡ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FETCH_FREE_DIAMOND_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nExcelID3;
	};

	internal struct CTS_GAMECMD_FETCH_MAIL_AWARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nMailID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Uses a ulong event ID like the CANCEL_TE requests, rather than a uint queue ID.
		/// </summary>
		public ulong nEventID3; //TIMER事件ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FETCH_WISH_TREE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FINISH_BUILDING_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nBuildingID3; //建筑表ID
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FINISH_CHAR_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nType3; //任务类型
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FINISH_DAILY_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FINISH_NEWBIE_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nStep3; //advise非1:不1
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FINISH_ONLINE_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nType3; //任务类型
		/// <summary>
		/// A second uint after the type; the struct gives nVal4 no fixed meaning or range.
		/// </summary>
		public uint nVal4;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_FUSE_EQUIPMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEquipID3; //装备道具表ID
		/// <summary>
		/// The count of entries in EquipArray5, held as an int and not derived from the array, so
		/// replacing the array leaves it unchanged.
		/// </summary>
		public int nNum4;
		/// <summary>
		/// An array of 64-bit equipment IDs, null by default. Copying the struct shares this array
		/// rather than duplicating it.
		/// </summary>
		public ulong[] EquipArray5;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ARENA_ARMY_DEPLOY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ARENA_INFO_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ARENA_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Arena list paging uses the same unsigned pair as the ranking requests.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Coordinates plus nCombatType5 select which collect deployment is requested; all three
		/// are plain uints.
		/// </summary>
		public uint nPosX3;
		public uint nPosY4;
		public uint nCombatType5;
	};

	internal struct CTS_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Looks up a march by its 64-bit event ID; the attacker variant below has the same shape.
		/// </summary>
		public ulong nEventID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public ulong nEventID3;
	};

	internal struct CTS_GAMECMD_GET_ATTACK_MARCH_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_BUILDING_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_BUILDING_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_BUILDING_TE_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The stage is a uint here, as in the create request for the same feature.
		/// </summary>
		public uint nStage3;
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit member ID, the same width as the other object IDs in this namespace.
		/// </summary>
		public ulong nObjID3; //成员角色的游戏ID
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit instance ID, distinct in type from the uint stage values used by the
		/// neighbouring requests.
		/// </summary>
		public ulong nInstanceID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_CHAR_ATB_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_CHAR_EQUIPMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_CHAR_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_CHAT_GUILD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_CHAT_WORLD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_CITY_CARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Same unsigned coordinate pair as the city requests above.
		/// </summary>
		public uint nPosX3; //城镇X坐标
		public uint nPosY4; //城镇Y坐标
	};

	internal struct CTS_GAMECMD_GET_COLLECT_MARCH_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_DAILY_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_DEFEND_MARCH_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nStage3;
	};

	internal struct CTS_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_EQUIPMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_FINISHED_QUEST_NUM_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_FREE_DIAMOND_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_FRIEND_APPLY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Friend-apply and friend-list requests page with the same nPage3/nPageSize4 fields.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_FRIEND_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_GUILD_CARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The guild is chosen by the same 64-bit ID used in the cancel-join request.
		/// </summary>
		public ulong nGuildID3; //帮会ID
	};

	internal struct CTS_GAMECMD_GET_GUILD_COMBAT_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_GUILD_COMMENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_GUILD_EVENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A uint carrying an event_type value, which needs a cast, e.g.
		/// (uint)event_type.guild_event_combat gives 2.
		/// </summary>
		public uint nEventType3; //event_type
		public uint nPage4;
		public uint nPageSize5;
		/// <summary>
		/// Apart from guild_event_none, the members are distinct powers of two, so an OR of several
		/// still fits the uint field; for example donation and combat together give 3. The enum has
		/// no Flags attribute.
		/// </summary>
		public enum event_type
		{
			/// <summary>
			/// Zero is the only value with no bit set.
			/// </summary>
			guild_event_none = 0,
			guild_event_donation = 1,
			guild_event_combat = 2,
			guild_event_elite_challenge = 4,
			guild_event_dynamic = 8,
		}
	};

	internal struct CTS_GAMECMD_GET_GUILD_INFO_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_GUILD_JOIN_EVENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_GUILD_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_GUILD_MEMBER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_GUILD_TECH_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_HATCH_ARMY_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ITEM_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_KICK_CLIENT_ALL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_LOTTERY_CONTENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nType3; //1.金币抽奖 2.钻石抽奖 默认显示高档6抽位置物品
	};

	internal struct CTS_GAMECMD_GET_MAGIC_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_MAGIC_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_MAIL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A range given as two counts, not as page and size; the struct does not order them, so
		/// nFromNum3 greater than nToNum4 can be represented.
		/// </summary>
		public uint nFromNum3;
		public uint nToNum4;
		/// <summary>
		/// Byte-sized, unlike the uint type fields elsewhere, so only values from 0 to 255 fit.
		/// </summary>
		public byte nMailType5; //ENUM_MAIL_TYPE
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_MAKE_ITEM_QUEUE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_NEXT_GUIDE_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_NOTIFICATION_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// One uint notification ID per request.
		/// </summary>
		public uint nNotificationID3;
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_ONLINE_QUEST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_OTHER_WISH_TREE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit object ID picks whose wish tree is requested.
		/// </summary>
		public ulong nObjID3;
	};

	internal struct CTS_GAMECMD_GET_PLAYER_CARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// The player is chosen by a 64-bit account ID.
		/// </summary>
		public ulong nAccountID3;
	};

	internal struct CTS_GAMECMD_GET_RANK_ALL_CHAMPION_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_RANK_ARMY_FORCE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Every GET_RANK request from here down uses the same unsigned page/page-size pair.
		/// </summary>
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public uint nPage3;
		public uint nPageSize4;
	};

	internal struct CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A 64-bit defender ID paired with a uint nID4; the SENT request below mirrors this shape
		/// with nObjID3 in the first slot.
		/// </summary>
		public ulong nDefenderID3;
		public uint nID4;
	};

	internal struct CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_RECHARGE_GUILD_AWARD_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_RESEARCH_TE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_SELF_GUILD_JOIN_EVENT_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// Same layout as the RECEIVED deploy request, with the 64-bit field named nObjID3 instead
		/// of nDefenderID3.
		/// </summary>
		public ulong nObjID3;
		public uint nID4;
	};

	internal struct CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_SERVER_TIME_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_SHADOW_LIST_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_SIMPLE_CHAR_ATB_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_SKILL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_SYSTEM_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_TECHNOLOGY_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_TIMED_STORE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_TRAIN_ARMY_TE_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_VICTOR_PATH_STAR_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		/// <summary>
		/// A uint stage, the same shape as the elite-challenge stage request.
		/// </summary>
		public uint nStage3;
	};

	internal struct CTS_GAMECMD_GET_VICTOR_PATH_STATUS_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_VICTOR_PATH_TOTAL_STAR_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	/// <summary><para>/client.game.pack.server</para></summary>
	internal struct CTS_GAMECMD_GET_WALL_T
	{
		/// <summary>
		/// Header-only, like the other plain status and list fetches.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

	internal struct CTS_GAMECMD_GET_WISH_TREE_LOG_T
	{
		/// <summary>
		/// The last header-only request; the restores after the namespace undo the suppressions set
		/// at the top.
		/// </summary>
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
	};

}

#pragma warning restore 169
// ReSharper restore InconsistentNaming
// ReSharper restore ArrangeTypeMemberModifiers
// ReSharper restore FieldCanBeMadeReadOnly.Local
// ReSharper restore NotAccessedField.Local

/*
 * Declares the shapes of server-to-client replies and notices for game commands, one struct per
 * command, with no behavior of their own. Many replies begin with an int result field whose
 * meaning comes from a nested enum_rst; where that enum has RST_OK, its value is 0 and failures
 * are negative. Fixed-size names are byte arrays placed after a const that gives their size, while
 * free text, combat logs and id lists have a separate length or count field beside them. Because
 * these are structs with array fields, a default instance holds null arrays, and copying an
 * instance copies the array references, not the array contents.
 */
using UnityEngine;

namespace GAMECMD
{
	/// <summary>
	/// Head-change reply. To test the result, cast nRst1 to enum_rst; for example, a value of -10
	/// gives ITEM_NUM_NOT_ENOUGH.
	/// </summary>
	internal struct STC_GAMECMD_CHANGE_HEAD_ID_T
	{
		public int nRst1;

		public uint nExcelID2;

		/// <summary>
		/// A byte used as a flag. C# has no implicit conversion from byte to bool, so test it
		/// against zero.
		/// </summary>
		public byte bBuyFirst3;

		public uint nDiamond4;

		public uint nHeadID5;

		public enum enum_rst
		{
			/// <summary>
			/// RST_OK has no initializer and is declared first, so its value is 0. The failure
			/// codes skip numbers, so an nRst1 of -3 through -9 casts to an enum value with no
			/// name.
			/// </summary>
			RST_OK,
			ITEM_ERR = -1,
			ITEM_NOT_ENOUGH = -2,
			ITEM_NUM_NOT_ENOUGH = -10,
			CHANGE_FAIL = -11,
			BUY_FAIL = -20
		}
	}
	internal struct STC_GAMECMD_CHANGE_NAME_T
	{
		public int nRst1;

		public uint nType2;

		/// <summary>
		/// A const takes no space in an instance and does not size szName4. In a default struct
		/// szName4 is null, so whatever fills it must allocate the array.
		/// </summary>
		public const int Len3 = 32;

		public byte[] szName4;

		public uint nItemExcelID5;

		public enum enum_rst
		{
			RST_OK,
			ITEM_ERR = -1,
			ITEM_NOT_ENOUGH = -2,
			CHAR_NAME_EXIST = -10,
			NOT_GUILD_LEADER = -20,
			GUILD_NAME_EXIST = -21,
			/// <summary>
			/// NAME_INVALID sits far from the other codes. A switch over the result must list it
			/// explicitly or let it fall into the default branch.
			/// </summary>
			NAME_INVALID = -1000
		}
	}
	internal struct STC_GAMECMD_CHAR_IS_ONLINE_T
	{
		public byte bOnline1;

		public ulong nAccountID2;
	}
	/// <summary>
	/// Guild, private and world chat replies declare their fields in the same order. Each sender
	/// name and guild name has its own const of 32 right before it.
	/// </summary>
	internal struct STC_GAMECMD_CHAT_GUILD_T
	{
		public uint nChatID1;

		public const int Len2 = 32;

		public byte[] szFrom3;

		public const int Len4 = 32;

		public byte[] szFromGuildName5;

		public ulong nAccountID6;

		public uint nTime7;

		public uint nVip8;

		/// <summary>
		/// szText10 has no const bound. Its size is carried by this signed count rather than by
		/// szText10.Length, and the two can disagree if only one of them is set.
		/// </summary>
		public int nTextLen9;

		public byte[] szText10;

		/// <summary>
		/// Works the same way as nTextLen9, but for szExtData12. A count of 0 can sit beside a null
		/// array.
		/// </summary>
		public int nExtDataLen11;

		public byte[] szExtData12;
	}
	/// <summary>
	/// Private chat carries both ends of the message. szFrom3 and szTo8 each have their own
	/// 32-element const, and the account ids are held separately as ulong values.
	/// </summary>
	internal struct STC_GAMECMD_CHAT_PRIVATE_T
	{
		public uint nChatID1;

		public const int Len2 = 32;

		public byte[] szFrom3;

		public const int Len4 = 32;

		public byte[] szFromGuildName5;

		public ulong nFromAccountID6;

		public const int Len7 = 32;

		public byte[] szTo8;

		public ulong nToAccountID9;

		public uint nTime10;

		public uint nVip11;

		public int nTextLen12;

		public byte[] szText13;
	}
	internal struct STC_GAMECMD_CHAT_WORLD_T
	{
		public uint nChatID1;

		public const int Len2 = 32;

		public byte[] szFrom3;

		public const int Len4 = 32;

		public byte[] szFromGuildName5;

		public ulong nAccountID6;

		public uint nTime7;

		public uint nVip8;

		public int nTextLen9;

		public byte[] szText10;

		public int nExtDataLen11;

		public byte[] szExtData12;
	}
	internal struct STC_GAMECMD_CITY_OCCUPY_ARMY_AUTO_RECALL_T
	{
		public ulong nObjID1;
	}
	internal struct STC_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T
	{
		public int nRst1;

		public uint nArmyForce2;

		public uint nNum3;

		/// <summary>
		/// The only named value is RST_OK, so any nonzero nRst1 casts to an unnamed value. A switch
		/// on it needs a default branch.
		/// </summary>
		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T
	{
		public int nRst1;

		public ulong nOccupierID2;

		/// <summary>
		/// szName4 and szGuildName9 each have their own const of 32. Changing one const does not
		/// affect the other array.
		/// </summary>
		public const int Len3 = 32;

		public byte[] szName4;

		public uint nPosX5;

		public uint nPosY6;

		public uint nArmyForce7;

		public const int Len8 = 32;

		public byte[] szGuildName9;

		public uint LeftTime10;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T
	{
		public int nRst1;

		public uint nProduceTimeUnit2;

		public uint nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_T
	{
		public int nRst1;

		public ulong nObjID2;

		public enum enum_rst
		{
			RST_OK,
			/// <summary>
			/// RST_NOT_OCCUPY (-1) is the only named failure. Its nObjID2 comes in the same reply.
			/// </summary>
			RST_NOT_OCCUPY = -1
		}
	}
	internal struct STC_GAMECMD_COMBAT_ARRIVE_ASSIST_DEFENDER_T
	{
		public ulong nEventID1;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_COUNTER_OCCUPIER_T
	{
		public ulong nObjID1;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_AUTO_RECALL_T
	{
		public ulong nEventID1;

		public uint nPosX2;

		public uint nPosY3;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_T
	{
		public ulong nEventID1;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_PVP_T
	{
		public ulong nEventID1;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_RESCUE_DEFEND_T
	{
		public ulong nObjID1;
	}
	internal struct STC_GAMECMD_COMBAT_NOTIFY_WORLDRES_T
	{
		public ulong nEventID1;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_ARENA_T
	{
		/// <summary>
		/// The log length is kept apart from Data2, so code reading the log should not assume
		/// Data2.Length equals nCombatLogSize1.
		/// </summary>
		public int nCombatLogSize1;

		public byte[] Data2;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_ASSIST_DEFENDER_T
	{
		public ulong nEventID1;

		public byte bBack2;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_BURIED_TREASURE_T
	{
		public uint nCombatResult1;

		public uint nUseTime2;

		public ulong nObjID3;

		public uint nLeftArmyForce4;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_CALL_BOSS_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_COUNTER_T
	{
		/// <summary>
		/// The reason is a uint while enum_rst is int-based, so it needs an explicit cast, such as
		/// (enum_rst)nNoCombatReason1. A value of 1 gives reason_occupier_not_exists.
		/// </summary>
		public uint nNoCombatReason1;

		public ulong nAssistID2;

		public enum enum_rst
		{
			reason_none,
			reason_occupier_not_exists
		}
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_CUP_WAR_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_DIAMOND_ORE_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;

		public ulong nAttackerID4;

		public uint nPosX5;

		public uint nPosY6;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_ELITECHALLENGE_T
	{
		public uint nStage1;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_GLOBAL_MINE_T
	{
		public uint nNoCombatReason1;

		public enum enum_rst
		{
			/// <summary>
			/// None of the members has an initializer, so they take the values 0 to 4 in the order
			/// declared. A reason of 3 means reason_self_guild, and 0 (reason_none) is the
			/// no-reason case.
			/// </summary>
			reason_none,
			reason_activity_closed,
			reason_no_guild,
			reason_self_guild,
			reason_obj_not_exists
		}
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_NOTIFY_GLOBAL_MINE_T
	{
		public uint nCombatResult1;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_PVP_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;

		public ulong nAttackerID4;

		public ulong nDefenderID5;

		public ulong nObjID6;

		public uint nCombatType7;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_RESCUE_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nNoCombatReason3;
	}
	public struct STC_GAMECMD_COMBAT_RESULT_VICTORPATH_T
	{
		public uint nStar1;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_WORLDCONQUEST_T
	{
		public uint nLeftArmyForce1;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_WORLDRES_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;

		public ulong nAttackerID4;

		public uint nPosX5;

		public uint nPosY6;
	}
	internal struct STC_GAMECMD_COMBAT_RESULT_WORLD_BOSS_T
	{
		public ulong nEventID1;

		public uint nCombatResult2;

		public uint nMarchTime3;
	}
	internal struct STC_GAMECMD_CONFIG_WALL_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_ARMY_POS_TOO_MANY = -1,
			RST_ARMY_POS_ERR = -2,
			RST_REVERT_ERR = -3,
			RST_ARMY_NOT_ENOUGH = -4
		}
	}
	internal struct STC_GAMECMD_CONSCRIPT_ARMY_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nLevel3;

		public uint nNum4;

		public ulong nEventID5;

		public uint nQueueID6;

		public uint nUseTime7;

		public uint nIron8;

		public uint nOil9;

		public uint nSilicon10;

		public uint nGold11;

		public uint nAutoID12;

		/// <summary>
		/// RST_RES is -10, apart from the -1 to -4 range of the other failures. A result of -5
		/// through -9 has no name.
		/// </summary>
		public enum enum_rst
		{
			RST_OK,
			RST_ARMY_LEVEL_ERR = -1,
			RST_BARRACK_LEVEL = -2,
			RST_SRC_ARMY_NUM = -3,
			RST_WAIT_QUEUE_FULL = -4,
			RST_RES = -10
		}
	}
	internal struct STC_GAMECMD_CREATE_BURIED_TREASURE_T
	{
		public int nRst1;

		public ulong nInstanceID2;

		/// <summary>
		/// Values do not follow declaration order. RST_CREATE_FAIL (-10) and RST_CHANGE_PLAYER_INFO
		/// (-11) come after the -1001 to -1012 group. A result of -1011 casts to RST_TEAM_FULL.
		/// </summary>
		public enum enum_rst
		{
			RST_OK,
			RST_IN_INSTANCE = -1001,
			RST_STAGE_TOO_BIG = -1002,
			RST_NO_LEFT_NUM = -1003,
			RST_INSTANCE_NOT_EXISTS = -1010,
			RST_TEAM_FULL = -1011,
			RST_INSTANCE_START = -1012,
			RST_CREATE_FAIL = -10,
			RST_CHANGE_PLAYER_INFO = -11
		}
	}
	internal struct STC_GAMECMD_CREATE_GUILD_T
	{
		public int nRst1;

		public ulong nGuildID2;

		public uint nGold3;

		public enum enum_rst
		{
			RST_OK,
			RST_ALREADY_IN_GUILD = -1,
			RST_NAME_DUP = -2,
			RST_GOLD = -3,
			RST_GUILD_CREATE = -4,
			RST_SET_POSITION = -5,
			/// <summary>
			/// RST_NAME_INVALID is -220, far outside the -1 to -5 range of the other failures.
			/// </summary>
			RST_NAME_INVALID = -220
		}
	}
	internal struct STC_GAMECMD_CREATE_WORLD_CONQUEST_T
	{
		public int nRst1;

		public uint nStage2;

		/// <summary>
		/// No member is 0, so a result of 0 casts to a value with no name. The named values run
		/// from -1 (ALREADY_IN_WORLD_CONQUEST) to -4 (STAGE_NOT_EXIST).
		/// </summary>
		public enum enum_rst
		{
			ALREADY_IN_WORLD_CONQUEST = -1,
			EXCEED_MAX_STAGE = -2,
			NO_LEFT_NUM = -3,
			STAGE_NOT_EXIST = -4
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_CITY_LIST_T
	{
		public int nRst1;

		public uint nTotalNum2;

		public uint nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	public struct STC_GAMECMD_CUP_WAR_GET_CITY_T
	{
		public int nRst1;

		/// <summary>
		/// This name const is 33, not the 32 used by the other name fields in these replies. Code
		/// that sizes name buffers should read this struct's own const rather than reuse another.
		/// </summary>
		public const int Len2 = 33;

		public byte[] szName3;

		public uint nPosX4;

		public uint nPosY5;

		public uint nLevel6;

		public uint nArmyForce7;

		public uint nTotalForce8;

		public uint nArmyDeployNum9;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T
	{
		public int nRst1;

		public uint nTotalNum2;

		/// <summary>
		/// The entry count is signed here, while nTotalNum2 is uint. Comparing the two needs a
		/// cast, and a negative count cannot be used directly as a loop bound or array size.
		/// </summary>
		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_T
	{
		public int nRst1;

		public uint nTotalNum2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T
	{
		public int nRst1;

		public uint nTotalNum2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T
	{
		public int nRst1;

		public uint nTotalNum2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_CUP_WAR_GET_STATUS_T
	{
		public int nRst1;

		public uint nScore2;

		public uint nEndLeftTime3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_DEFEND_GLOBAL_MINE_T
	{
		public int nRst1;

		public uint nID2;

		public uint nPosition3;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_ARMY = -1,
			RST_ERR_ARMY_POSITION = -2,
			RST_ERR_POSITION = -3,
			RST_NOT_SELF_GUILD = -4,
			RST_POSITION_OCCUPIED = -5,
			RST_IN_COMBAT = -10,
			RST_OCCUPIED_ONE = -11,
			/// <summary>
			/// The failures fall into three groups: -1 to -5, -10 to -11, and -13. A result of -12
			/// has no name.
			/// </summary>
			RST_ARMY_NOT_ENOUGH = -13
		}
	}
	internal struct STC_GAMECMD_DELETE_FRIEND_T
	{
		public int nRst1;

		public ulong nObjID2;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_EVENT = -1
		}
	}
	internal struct STC_GAMECMD_DELETE_MAIL_ALL_T
	{
		public int nRst1;

		public uint nMailType2;

		public enum enum_rst
		{
			RST_OK,
			/// <summary>
			/// RST_ERR_TYPE is -1000, the only failure named here. nMailType2 is the value it
			/// refers to.
			/// </summary>
			RST_ERR_TYPE = -1000
		}
	}
	internal struct STC_GAMECMD_DELETE_MAIL_T
	{
		public int nRst1;

		public uint nMailID2;

		public enum enum_rst
		{
			RST_OK,
			MAIL_CANNOT_DEL = -1
		}
	}
	internal struct STC_GAMECMD_DEL_ARENA_COMBAT_LOG_T
	{
		/// <summary>
		/// nRst1 has no nested enum here, so the meaning of its values cannot be checked against
		/// named members.
		/// </summary>
		public int nRst1;

		public uint nID2;
	}
	internal struct STC_GAMECMD_DEL_GUILD_COMMENT_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_GUILD = -1,
			RST_NO_RIGHT = -2
		}
	}
	internal struct STC_GAMECMD_DESTROY_BUILDING_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nAutoID3;

		public enum enum_rst
		{
			RST_OK,
			RST_CANNOT_DESTROY = -1
		}
	}
	internal struct STC_GAMECMD_DESTROY_BURIED_TREASURE_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_IN_COMBAT = -1,
			RST_EXIT_FAIL = -10
		}
	}
	internal struct STC_GAMECMD_DESTROY_WORLD_CONQUEST_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			NOT_CREATE = -1,
			IN_COMBAT = -2
		}
	}
	public struct STC_GAMECMD_DIRECT_BUILD_BUILDING_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nAutoID3;

		public uint nDiamond4;

		public uint nType5;

		/// <summary>
		/// The failure codes run from -1 to -5 and then jump to -10 and -11. A switch should handle
		/// any other negative value in a default branch.
		/// </summary>
		public enum enum_rst
		{
			RST_OK,
			RST_EVENT_EXIST = -1,
			RST_BUILDING_NUM_MAX = -2,
			RST_CANNOT_BUILD = -3,
			RST_EXCEL_ID_ERR = -4,
			RST_BUILDING_LEVEL_MAX = -5,
			RST_BUILDING_LEVEL_ERR = -10,
			RST_DIAMOND_NOT_ENOUGH = -11
		}
	}
	internal struct STC_GAMECMD_DIRECT_CONSCRIPT_ARMY_T
	{
		public int nRst1;

		public uint nDiamond2;

		public uint nExcelID3;

		public uint nLevel4;

		public uint nNum5;

		public uint nAutoID6;

		public enum enum_rst
		{
			RST_OK,
			RST_ARMY_NOT_EXISTS = -1,
			RST_DIAMOND = -10
		}
	}
	internal struct STC_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T
	{
		public int nRst1;

		public uint nPrice2;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_ACCEPT = -1,
			RST_FINISHED = -2,
			RST_DIAMOND_NOT_ENOUGH = -3,
			RST_FINISH_FAIL = -4,
			RST_AWARD_FAIL = -5,
			/// <summary>
			/// RST_DB_ERR (-200) and RST_SQL_ERR (-201) form a separate range from the -1 to -5
			/// quest failures.
			/// </summary>
			RST_DB_ERR = -200,
			RST_SQL_ERR = -201
		}
	}
	internal struct STC_GAMECMD_DIRECT_RESEARCH_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nLevel3;

		public uint nDiamond4;

		public enum enum_rst
		{
			RST_OK,
			RST_LACK_DIAMOND = -10
		}
	}
	internal struct STC_GAMECMD_DIRECT_UPGRADE_ARMY_T
	{
		public int nRst1;

		public uint nDiamond2;

		public uint nExcelID3;

		public uint nLevel4;

		public uint nNum5;

		public uint nAutoID6;

		public enum enum_rst
		{
			RST_OK,
			RST_ARMY_NOT_EXISTS = -1,
			RST_SRC_AMRY_NOT_ENOUGH = -2,
			RST_DIAMOND = -10
		}
	}
	internal struct STC_GAMECMD_DIRECT_UPGRADE_MAGIC_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nLevel3;

		public uint nDiamond4;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_TECH = -1,
			RST_CASTLE_LEVEL = -2,
			RST_ALREADY_RESEARCH = -3,
			DIAMOND_NOT_ENOUGH = -10
		}
	}
	internal struct STC_GAMECMD_DISMISS_GUILD_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_RIGHT = -1,
			RST_DEL_GUILD = -2,
			RST_DEL_GUILD_MEMBER = -3,
			RST_IN_GUILDWAR = -10,
			RST_IN_GLOBAL_MINE = -11
		}
	}
	public struct STC_GAMECMD_DRAW_LOTTERY_T
	{
		public int nRst1;

		public uint nAwardChanceType2;

		public uint nAwardType3;

		public uint nAwardID4;

		public ulong nEquipID5;

		public uint nDiamond6;

		/// <summary>
		/// A byte flag next to nDiamond6. As with the other byte flags, compare it with zero.
		/// </summary>
		public byte bUseDiamond7;

		public uint nCostItemNum8;

		public enum enum_rst
		{
			RST_OK,
			ERR_LOTTERY_TYPE = -1,
			ONLY_DIAMOND = -2,
			DIAMOND_NOT_ENOUGH = -10,
			ITEM_NOT_ENOUGH = -11,
			ADD_ITEM_FAIL = -20,
			ADD_EQUIP_FAIL = -21,
			ERR_AWARD_TYPE = -100
		}

		/// <summary>
		/// No member has an initializer, so the values are 0 (none), 1 (item) and 2 (equipment).
		/// Any uint field compared with them needs a cast to this int-based enum.
		/// </summary>
		public enum lottery_type
		{
			lottery_award_none,
			lottery_award_item,
			lottery_award_equipment
		}
	}
	internal struct STC_GAMECMD_EQUIP_EQUIPMENT_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_EQUIP = -1,
			RST_PUTBACK_OLD_EQUIP = -10
		}
	}
	internal struct STC_GAMECMD_EXIT_BURIED_TREASURE_T
	{
		public int nRst1;

		public ulong PlayerID2;

		public ulong NewLeader3;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_IN_INSTANCE = -1,
			RST_IN_COMBAT = -2,
			RST_START = -3,
			RST_CHANGE_PLAYER_INFO = -10,
			RST_REVERT_ARMY = -11,
			RST_HEAL_HURT_ARMY = -12,
			RST_CHANGE_PLAYER_NUM = -20,
			/// <summary>
			/// The failure groups step by tens: -1 to -3, -10 to -12, -20, -30 and -40. A result of
			/// -13 has no name.
			/// </summary>
			RST_DESTROY_INSTANCE = -30,
			RST_CHANGE_LEADER = -40
		}
	}
	internal struct STC_GAMECMD_EXIT_GUILD_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_GUILD = -1,
			RST_LEADER = -2,
			RST_JUST_JOIN = -3,
			RST_IN_GUILDWAR = -10,
			RST_IN_GLOBAL_MINE = -11
		}
	}
	internal struct STC_GAMECMD_EXPEL_GUILD_MEMBER_T
	{
		public int nRst1;

		public ulong nMemberID2;

		public enum enum_rst
		{
			RST_OK,
			RST_NO_RIGHT = -1,
			RST_DEL_MEMBER = -2,
			RST_JUST_JOIN = -3,
			RST_IN_GUILDWAR = -10,
			RST_IN_GLOBAL_MINE = -11
		}
	}
	internal struct STC_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T
	{
		public int nRst1;

		public uint nStage2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_FETCH_FREE_DIAMOND_T
	{
		public int nRst1;

		public uint nExcelID2;

		public uint nDiamond3;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXISTS = -1,
			RST_AWARD_OFF = -2,
			RST_FETCHED = -10,
			/// <summary>
			/// RST_NOT_IN_TIME is -20 and RST_FETCHED is -10, so the range -3 to -9 is unnamed.
			/// </summary>
			RST_NOT_IN_TIME = -20
		}
	}
	internal struct STC_GAMECMD_FETCH_MAIL_AWARD_T
	{
		public int nRst1;

		public uint nMailID2;

		public uint nDiamond3;

		public enum enum_rst
		{
			RST_OK,
			MAIL_NOT_EXISTS = -1,
			ERR_AWARD = -2,
			ADD_DIAMOND_FAIL = -10,
			ADD_ITEM_FAIL = -20,
			ADD_EQUIP_FAIL = -30,
			ERR_AWARD_TYPE = -100
		}
	}
	internal struct STC_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T
	{
		public int nRst1;

		public ulong nEventID2;

		public uint nItemUnitNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_FETCH_WISH_TREE_T
	{
		public int nRst1;

		public uint nDiamond2;

		public enum enum_rst
		{
			RST_OK,
			NOT_RIPE = -1
		}
	}
	internal struct STC_GAMECMD_FINISH_BUILDING_QUEST_T
	{
		public int nRst1;

		public uint nBuildingID2;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_FINISH = -1,
			RST_ADD_ITEM_FAIL = -2,
			RST_UPDATE_QUEST_FAIL = -10
		}
	}
	internal struct STC_GAMECMD_FINISH_CHAR_QUEST_T
	{
		public int nRst1;

		public uint nType2;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_FINISH = -1,
			RST_ADD_ITEM_FAIL = -2,
			RST_UPDATE_QUEST_FAIL = -10
		}
	}
	internal struct STC_GAMECMD_FINISH_DAILY_QUEST_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_FINISH = -1,
			RST_ADD_ITEM_FAIL = -2,
			RST_UPDATE_QUEST_FAIL = -10
		}
	}
	internal struct STC_GAMECMD_FINISH_NEWBIE_QUEST_T
	{
		public int nRst1;

		public enum enum_rst
		{
			RST_OK,
			RST_ALREADY_FINISHED = -1
		}
	}
	internal struct STC_GAMECMD_FINISH_ONLINE_QUEST_T
	{
		public int nRst1;

		public uint nType2;

		public uint nVal3;

		public uint nVip4;

		public uint nVipPoint5;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_FIRST_RECHARGE_AWARD_T
	{
		/// <summary>
		/// This notice has no result field. Its item count is signed, while the diamond amount is
		/// unsigned.
		/// </summary>
		public uint nAwardDiamond1;

		public int nItemUnitNum2;
	}
	internal struct STC_GAMECMD_FUSE_EQUIPMENT_T
	{
		public int nRst1;

		public ulong nEquipID2;

		public uint nLevel3;

		public uint nExp4;

		/// <summary>
		/// The count is kept apart from EquipArray6. Code reading the ids should not assume nNum5
		/// equals EquipArray6.Length, and copying the struct shares one ulong[] array.
		/// </summary>
		public int nNum5;

		public ulong[] EquipArray6;

		public enum enum_rst
		{
			RST_OK,
			EQUIP_NOT_EXISTS = -1,
			FUSED_EQUIP_NOT_EXISTS = -2,
			EQUIP_TYPE_NOT_SAME = -3,
			EQUIP_CLASS_LOW = -4,
			EQUIP_LEVEL_MAX = -5
		}
	}
	internal struct STC_GAMECMD_GET_ARENA_ARMY_DEPLOY_T
	{
		public int nRst1;

		public uint nNum2;

		public enum enum_rst
		{
			RST_OK,
			NOT_UPLOAD = -1
		}
	}
	internal struct STC_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T
	{
		public int nRst1;

		public uint nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ARENA_INFO_T
	{
		public int nRst1;

		public uint nRank2;

		public uint nTotalFightTimes3;

		public uint nLeftFightTimes4;

		public uint nBuyFightTimes5;

		public uint nFightLeftTime6;

		public uint nFightCD7;

		/// <summary>
		/// A byte flag beside the Multiple9 value. Test it against zero rather than treating it as
		/// a bool.
		/// </summary>
		public byte EventOpen8;

		public uint Multiple9;

		public uint nNum10;

		public enum enum_rst
		{
			RST_OK,
			NOT_UPLOAD = -1
		}
	}
	internal struct STC_GAMECMD_GET_ARENA_LIST_T
	{
		public int nRst1;

		public uint TotalNum2;

		public uint nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T
	{
		public int nRst1;

		public uint nPosX2;

		public uint nPosY3;

		public uint nNum4;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T
	{
		public int nRst1;

		public ulong nEventID2;

		public uint nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ARMY_T
	{
		public int nRst1;

		/// <summary>
		/// nNum2 and nHurtNum3 are signed counts with no array beside them, so whatever they count
		/// is not held in this struct.
		/// </summary>
		public int nNum2;

		public int nHurtNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T
	{
		public int nRst1;

		public ulong nEventID2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T
	{
		public int nRst1;

		public uint nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BUILDING_LIST_T
	{
		public int nRst1;

		/// <summary>
		/// This list reply declares only a count. The entries are not stored in this struct.
		/// </summary>
		public int nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BUILDING_QUEST_T
	{
		public int nRst1;

		public byte bCanFetch2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BUILDING_TE_LIST_T
	{
		public int nRst1;

		public int nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T
	{
		public int nRst1;

		public uint Level2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	public struct STC_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T
	{
		public int nRst1;

		public uint nMarchBackLeftTime2;

		public uint nInstanceStatus3;

		public uint nLevel4;

		public uint nLeftArmyForce5;

		/// <summary>
		/// nNum6 is a signed count with no array beside it. The level status is held only in the
		/// uint fields above.
		/// </summary>
		public int nNum6;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BURIED_TREASURE_LIST_T
	{
		public int nRst1;

		public uint nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	public struct STC_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T
	{
		public int nRst1;

		public ulong nObjID2;

		public const int Len3 = 32;

		public byte[] szObjName4;

		public uint nLeftArmyForce5;

		public int nNum6;

		public enum enum_rst
		{
			RST_OK,
			/// <summary>
			/// RST_NO_IN_TEAM (-1) is the only named failure. In that case the name and army fields
			/// have nothing to report.
			/// </summary>
			RST_NO_IN_TEAM = -1
		}
	}
	public struct STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T
	{
		public int nRst1;

		public ulong nInstanceID2;

		public uint nMaxStage3;

		public uint nStatus4;

		public uint nLeftNum5;

		public uint nResetNum6;

		public uint nStage7;

		public uint nLevel8;

		public uint nInstanceStatus9;

		public ulong nCreatorID10;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T
	{
		public int nRst1;

		public ulong nCreatorID2;

		public uint nEndLeftTime3;

		public uint nNum4;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_CHAR_ATB_T
	{
		/// <summary>
		/// This reply has an nRst1 but no nested enum_rst. The character data follows it in fixed
		/// fields.
		/// </summary>
		public int nRst1;

		public ulong nAccountID2;

		/// <summary>
		/// The three arrays have separate consts: szName4 and szGuildName27 are 32 each, and
		/// szSignature29 is 128. Each one must be allocated to its own size.
		/// </summary>
		public const int Len3 = 32;

		public byte[] szName4;

		public uint nLastLoginTime5;

		public uint nLastLogoutTime6;

		public uint nIron7;

		public uint nOil8;

		public uint nSilicon9;

		public uint nGold10;

		public uint nDiamond11;

		public uint nTotalDiamond12;

		public uint nLevel13;

		public uint nExp14;

		public uint nHeadID15;

		public uint nPosX16;

		public uint nPosY17;

		public uint nVip18;

		public uint nVipPoint19;

		/// <summary>
		/// bVipDisplay20, bBinded21 and bGuideQuestFinished32 are byte flags. C# will not use them
		/// as bools without a comparison.
		/// </summary>
		public byte bVipDisplay20;

		public byte bBinded21;

		public uint nNotificationID22;

		public uint nGuideStep23;

		public uint nAddBuildNum24;

		public ulong nGuildID25;

		public const int Len26 = 32;

		public byte[] szGuildName27;

		public const int Len28 = 128;

		public byte[] szSignature29;

		public uint nTotalBuildNum30;

		public uint nFriendBuyTimes31;

		public byte bGuideQuestFinished32;

		public uint nEnergy33;

		public uint nEnergyLeftTime34;
	}
	internal struct STC_GAMECMD_GET_CHAR_EQUIPMENT_T
	{
		public int nRst1;

		public int nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_CHAR_QUEST_T
	{
		public int nRst1;

		/// <summary>
		/// A byte flag in the same place as bCanFetch2 in the building quest reply, followed by a
		/// signed entry count.
		/// </summary>
		public byte CanFetch2;

		public int nNum3;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_CITY_CARD_T
	{
		/// <summary>
		/// There is only a result field and no enum, so no named success or failure value exists to
		/// compare it with.
		/// </summary>
		public int nRst1;
	}
	internal struct STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T
	{
		public int nRst1;

		public uint nNum2;

		public enum enum_rst
		{
			RST_OK
		}
	}
	internal struct STC_GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE_T
	{
		public int nRst1;

		/// <summary>
		/// The log size is separate from LogBuff3. When nRst1 is RST_NOT_EXISTS (-1), code should
		/// not assume the buffer is set or match its length to the size.
		/// </summary>
		public int nCombatLogSize2;

		public byte[] LogBuff3;

		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXISTS = -1
		}
	}
}

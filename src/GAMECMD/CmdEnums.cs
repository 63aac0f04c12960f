// Result codes and state numbers under the names the managers compare with. A result code is the
// nRst1 of the reply the handler reads, so each takes its value from that reply's enum_rst.
using GAMECMD;

internal enum REGACC_RST
{
	REGACC_RST_PASSERR = (int)STC_GAMECMD_REGISTER_ACCOUNT_T.enum_rst.RST_OLD_PASS_ERR,
	REGACC_RST_ACCEXIST = (int)STC_GAMECMD_REGISTER_ACCOUNT_T.enum_rst.RST_NAME_DUP,
	REGACC_RST_MAILERR = (int)STC_GAMECMD_REGISTER_ACCOUNT_T.enum_rst.RST_INVALID_NAME
}

internal enum USEEXI_CARD_RST
{
	USEEXI_CARD_ERRNOEXI_10 = (int)STC_GAMECMD_USE_CARD_T.enum_rst.RST_ALREADY_USED,
	USEEXI_CARD_LIMIT_20 = (int)STC_GAMECMD_USE_CARD_T.enum_rst.RST_ACCOUNT_USED_FULL,
	USEEXI_CARD_LIMIT_21 = (int)STC_GAMECMD_USE_CARD_T.enum_rst.RST_CHAR_USED_FULL
}

internal static class TcpProto
{
	public const int EC_SUCCESS = 0;
}

/// <summary>
/// Combat types of the marches (the numbers SoldierDeployWin starts them with).
/// </summary>
internal enum CTOS_PVE_TYPE
{
	COMBAT_PVP = (int)CombatTye.CombatTye_Collect,
	COMBAT_OCCUPY_CITY = (int)CombatTye.CombatTye_Rebel,
	COMBAT_RESCUE = (int)CombatTye.CombatTye_RepatriatePow,
	COMBAT_RESCUE_CITY = (int)CombatTye.CombatTye_InviteMassAttack
}

namespace GAMECMD
{
	internal enum RST_ID_ENUM { RST_OK = 0 }

	internal enum UI_RESULT_CODE
	{
		UI_RESULT_CODE_SUCCESSED = (int)STC_GAMECMD_START_COMBAT_GLOBAL_MINE_T.enum_rst.RST_OK,
		UI_RESULT_CODE_ARMY_EMPTY = (int)STC_GAMECMD_START_COMBAT_GLOBAL_MINE_T.enum_rst.RST_NO_ARMY
	}

	/// <summary>
	/// The guild replies' failures, one name for the same code across the guild commands.
	/// </summary>
	internal enum EN_RESULT_TYPE
	{
		RESULT_ERROR_GUILD_NAME_REPEAT = (int)STC_GAMECMD_CREATE_GUILD_T.enum_rst.RST_NAME_DUP,
		RESULT_ERROR_NOT_ENOUGH_GOLD = (int)STC_GAMECMD_CREATE_GUILD_T.enum_rst.RST_GOLD,
		RESULT_WOERD_IS_MASK = (int)STC_GAMECMD_CREATE_GUILD_T.enum_rst.RST_NAME_INVALID,
		RESULT_ERROR_UNION_APPLY_EXCEED_LIMIT = (int)STC_GAMECMD_JOIN_GUILD_T.enum_rst.RST_GUILD_FULL,
		RESULT_ERROR_MASTER_APPLY_EXCEED_LIMIT = (int)STC_GAMECMD_ACCEPT_GUILD_MEMBER_T.enum_rst.RST_MEMBER_FULL,
		RESULT_ERROR_NOT_HIMSELF = (int)STC_GAMECMD_EXPEL_GUILD_MEMBER_T.enum_rst.RST_JUST_JOIN,
		RESULT_ERROR_BIGGER_THAN = (int)STC_GAMECMD_EXIT_GUILD_T.enum_rst.RST_IN_GLOBAL_MINE,
		RESULT_ERROR_CHIEF_CANNOT_LEAVE_GUILD = (int)STC_GAMECMD_EXIT_GUILD_T.enum_rst.RST_LEADER,
		RESULT_ERROR_ABDICATE_PERMISSION = (int)STC_GAMECMD_ABDICATE_GUILD_T.enum_rst.RST_NOT_LEADER,
		RESULT_ERROR_MASTER_INVALID_OPTIONS = (int)STC_GAMECMD_SET_GUILD_POSITION_T.enum_rst.RST_FULL,
		RESULT_GUILD_DONATE_MAX_TIMES = (int)STC_GAMECMD_GUILD_DONATE_T.enum_rst.DONATE_TIMES_FULL,
		RESULT_ERROR_NOT_ENOUGH_DIAMOND = (int)STC_GAMECMD_GUILD_DONATE_T.enum_rst.DIAMOND_NOT_ENOUGH,
		RESULT_ERROR_USER_NOT_REACH_REQUIREMENT = (int)STC_GAMECMD_GUILD_DONATE_TECH_T.enum_rst.GUILD_LEVEL_LOW
	}

	/// <summary>
	/// MarchDetailWin's kinds of march (its combat_type): an attack, gathering ore, the city's own
	/// defence, mining crystal, an assist, the alliance-cave defence, a siege, a rescue.
	/// </summary>
	internal enum CombatTye
	{
		CombatTye_Collect = 1,
		CombatTye_marchCheckAnalog = 2,
		CombatTye_Rebel = 6,
		CombatTye_Snatch = 106,
		CombatTye_RepatriatePow = 108,
		CombatTye_InviteMassAttack = 109,
		CombatTye_SuperResource = 200,
		CombatTye_TributeTransport = (int)UI_MSG_TYPE_ENUM.UI_MSG_TYPE_GLOBAL_MINE
	}

	/// <summary>
	/// The alliance-cave defence deploy (SoldierDeployWin sends 300 as DefendArmy).
	/// </summary>
	internal enum UI_MSG_TYPE_ENUM { UI_MSG_TYPE_GLOBAL_MINE = 300 }

	/// <summary>
	/// AttackMarchStatus.nMarchType3: 1 marching out, 2 going home, 3 stationed.
	/// </summary>
	internal enum MARCHTYPE { MarchType_DepartureCity = 1 }

	internal enum QuestType
	{
		eQuestChar = (int)CMNCMD.QUEST_TYPE.CHAR,
		eQuestBuilding = (int)CMNCMD.QUEST_TYPE.BUILD
	}

	/// <summary>
	/// Reward type of the reward strings ("type*num*id"): 1 is the diamond, counted exactly.
	/// </summary>
	internal enum ResourceType { RESOURCE_COPPER = 1 }

	/// <summary>
	/// GuildUnit positions: 1 leader, 2 deputy, 3 elite, 4 member.
	/// </summary>
	internal enum EN_GUILD_POSITION { POSITION_MEMBER = 4 }

	internal enum ReceivedAssistType { TROOP_REPORT_AGREE = (int)ReceivedAssistDefender.assist_type.type_assist_defender }

	/// <summary>
	/// A hunt member after the fight began: resting once the troops are home, fighting until then.
	/// </summary>
	internal enum EM_TEAM_STATUS
	{
		EMTEAM_STATUS_REST = 2,
		EMTEAM_STATUS_CHALLENGING = 3
	}

	/// <summary>
	/// A hunt's state (as BuriedTreasureInstState): 0 the team forming, then fighting, 4 won.
	/// </summary>
	internal enum EM_BuriedTreasureStatus
	{
		EMBURIEDTREASURE_STATUS_TEAMING = 0,
		EMBURIEDTREASURE_STATUS_SUCCEED = 4
	}

	internal enum EM_LEVEL_STATUS
	{
		EMLEVEL_STATUS_READY = 2,
		EMLEVEL_STATUS_CHALLENGED = 3
	}

	/// <summary>
	/// Loot kinds of the hunt's drop list, as the reward strings number them.
	/// </summary>
	internal enum EM_BuriedTreasureType
	{
		EMBURIEDTREASURETYPE_ITEM = 2,
		EMBURIEDTREASURETYPE_EQUIP = 3
	}
}

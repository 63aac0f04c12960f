// The game's small enums: the client's own kinds, and the numbers it shares with the server and the
// tables, each worked out from its callers (noted where a number rests on less).

/// <summary>Battle SoldierID of each troop kind (see SoldierSystem.SoldierType).</summary>
public enum SOLDIER_DATA_T
{
	SDT_TANK = 1,
	SDT_HOWITZER = 2,
	SDT_AIRCRAFT = 3,
	SDT_ROCKET = 4,
	SDT_FLEET_MISSILE = 16,
	SDT_FLEET_ARTILLERY = 17,
}

/// <summary>Combat types of the collecting marches: ore is a world resource tile (type 2, as
/// MarchManager marks it), crystal the crystal mine (the march SoldierDeployWin sends as 106), siege 6.</summary>
public enum CaveType
{
	CAVE_TYPE_ORE = 2,
	CAVE_TYPE_SIEGE = 6,
	CAVE_TYPE_CRYSTAL = 106,
}

/// <summary>Combat types of the march targets (SoldierDeployWin: 1 a city, 6 a siege, 108 an assist,
/// 109 a rescue).</summary>
public enum ArmyTargetType
{
	ARMYTARGETTYPE_PLAYER = 1,
	ARMYTARGETTYPE_SIEGE = 6,
	ARMYTARGETTYPE_RUNE = 108,
	ARMYTARGETTYPE_BUILD = 109,
}

/// <summary>Combat type of the diamond (crystal) ore march.</summary>
public enum PVE_TYPE
{
	COMBAT_DIAMOND_ORE = (int)CaveType.CAVE_TYPE_CRYSTAL,
}

/// <summary>Combat type of the treasure hunt's deploy (SoldierDeployWin 103).</summary>
public enum BT_STRIKE_TYPE
{
	BURIED_TREASURE_STRIKE = 103,
}

/// <summary>A treasure hunt's state: 0 idle or a team forming (looting; no team while the instance id is 0),
/// 1 the fight begun (set after a start and after a march back), 2 the fight ready.</summary>
public enum BuriedTreasureInstState
{
	BURRIED_TREASURE_INST_STATE_IDLE = 0,
	BURRIED_TREASURE_INST_STATE_LOOTING = 0,
	BURRIED_TREASURE_INST_STATE_READY = 2,
	BURRIED_TREASURE_INST_STATE_BEGING = 1,
}

/// <summary>The hunt states in which the march list shows the hunt.</summary>
public enum BOSS_TYPE
{
	BOSS_TYPE_BT_DEFENCE = (int)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_READY,
	BOSS_TYPE_BT_ATTACK = (int)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_BEGING,
}

/// <summary>A team member's state after 0 (not deployed) and 1 (deployed), as BTMemberItem shows them.</summary>
public enum BuriedTreasureMemberStatus
{
	BURRIED_TREASURE_MEMBER_STATE_LOOTING = 2,
	BURRIED_TREASURE_MEMBER_STATE_MARCH_TO_MAIN_FAIL = 3,
}

/// <summary>Why a hunt ended; the normal finish is the default.</summary>
public enum BuriedTreasureDestroyReason
{
	BURIED_TREASURE_DESTROY_FINISH = 0,
}

/// <summary>The hunt replies' errors (nRst1; 0 is success).</summary>
public enum BuriedTreasureRest
{
	BURIED_TREASURE_REST_ERROR_NO_CITY = -1,
	BURIED_TREASURE_REST_ERROR_INVALID_INST_ID = -2,
	BURIED_TREASURE_REST_ERROR_INVALID_INST_STAGE = -3,
	BURIED_TREASURE_REST_ERROR_INST_FULL = -4,
	BURIED_TREASURE_REST_ERROR_INST_STAT_NOT_READY = -5,
	BURIED_TREASURE_REST_ERROR_INST_STAT_BEGING = -6,
	BURIED_TREASURE_REST_ERROR_INST_STAT_FINISH = -7,
	BURIED_TREASURE_REST_ERROR_NOTENOUGH_TIMES = -8,
	BURIED_TREASURE_REST_ERROR_NOTENOUGH_GOLD = -9,
	BURIED_TREASURE_REST_ERROR_NOTENOUGH_VIP = -10,
	BURIED_TREASURE_REST_ERROR_NO_ITEM = -11,
	BURIED_TREASURE_REST_ERROR_ATTACK_MYSELF = -12,
}

/// <summary>Resource kinds of PlayerInfoManager.SubRes (SoldierManager passes 1 to 4).</summary>
public enum MAPGRID_RESTYPE
{
	MAPGRID_RESTYPE_IRON = 1,
	MAPGRID_RESTYPE_OIL = 2,
	MAPGRID_RESTYPE_SILICON = 3,
	MAPGRID_RESTYPE_GOLD = 4,
}

/// <summary>The gold that the map actions cost.</summary>
public enum GOLD_TYPE
{
	GOLD_TYPE_LUMBER = (int)MAPGRID_RESTYPE.MAPGRID_RESTYPE_GOLD,
}

/// <summary>Status ids of the attack and defence boosts (CMNCMD.STATUS_DETAIL_TYPE).</summary>
public enum BonusType
{
	BONUS_ATTACK_POWER = (int)CMNCMD.STATUS_DETAIL_TYPE.ATK_BOOST,
	BONUS_DEFENCE_POWER = (int)CMNCMD.STATUS_DETAIL_TYPE.DEF_BOOST,
}

/// <summary>The building speed-up status, which halves building times (BuildingManager's TimeHalfIcon).</summary>
public enum Player_Status_Define
{
	STATUS_SPEED = (int)CMNCMD.STATUS_DETAIL_TYPE.BUILDING_ACC,
}

/// <summary>Time event kind that AccelerateWin speeds up for a march.</summary>
public enum AccelerateType
{
	ACCELERAT_TYPE_MARCH = (int)CMNCMD.TIME_EVENT.te_type_combat,
}

/// <summary>Time event kind that AccelerateWin speeds up for the arena's cooldown.</summary>
public enum ASPEEDCT
{
	ASC_ARENA = (int)CMNCMD.TIME_EVENT.te_type_arena,
}

/// <summary>The tech that raises the protected and stored resources (the tech id 5 of KingdomStatusWin).</summary>
public enum MB_TECH_BASE
{
	TBASE_PILFER_PROTECT = 5,
}

/// <summary>Server event id of Rise of Empire (its development ranking).</summary>
public enum SERVERACTIVITY
{
	SERVERACTIVITY_DEVELOP = (int)CMNCMD.SERVER_EVENT_TYPE.RISEOFEMPIRE,
}

/// <summary>Setting FREE_MEDAL_OPEN's value when the free medals are on.</summary>
public enum FreeMedalConst
{
	START_FREE_MEDAL = 1,
}

/// <summary>PlayerOnlineInfo.BindMail once a mail account is bound.</summary>
public enum ISRegister
{
	BINDED = 1,
}

/// <summary>Why LoadingManager warns: a send that failed (else a reply that did not come).</summary>
public enum WarnErrType
{
	NET_Send = 1,
}

/// <summary>The parts of a personal reward, "type*number*id".</summary>
public enum CSVPersonalRewardInfo
{
	ResourceType,
	ResourceNumber,
	ResourceID,
	Max,
}

/// <summary>The tabs of the rank window.</summary>
public enum RankType
{
	NONE,
	MAX_POWER,
	TOTAL_POWER,
	CAMPAIGN,
	TROOP_KILL,
}

namespace CMNCMD
{
	/// <summary>Layouts: phone (3:2 and wider) or iPad (4:3).</summary>
	public enum DEVICE_TYPE
	{
		IPHONE = 1,
		IPAD = 2,
	}

	/// <summary>EventInfo.Eventtype of the first and the total top-up events (EventWin shows type 1
	/// only before any top-up), and the resource buildings as a resource's kind (BuildingManager's
	/// CalResCapacity takes them).</summary>
	public enum EVENT_TYPE
	{
		EVENT_TYPE_FIRST_BUY = 1,
		EVENT_TYPE_TOTAL_BUY = 2,
		RESOURCE_IRON = (int)BuildingDefine.BUILDING_GOLDMINE,
		RESOURCE_OIL = (int)BuildingDefine.BUILDING_JUNMING,
		RESOURCE_SILICON = (int)BuildingDefine.BUILDING_JUNYONG,
		RESOURCE_GOLD = (int)BuildingDefine.BUILDING_QIANKUN,
	}

	/// <summary>Combat results (1 is a win, as CombatData.nCombatResult; then lose, draw).</summary>
	public enum COMBAT_RESULT
	{
		COMBAT_WIN = 1,
		COMBAT_DRAW = 3,
	}

	/// <summary>Bookmark kinds (PositionMark.nType3; 0 is none) and what CollectPosWin does.</summary>
	public enum CollectType
	{
		RES = 1,
		FRIEND = 2,
		ENEMY = 3,
		SAVE,
		MODIFY,
	}

	/// <summary>The lotteries (GetLotteryInfo: 1 free, 2 paid).</summary>
	public enum DrawType
	{
		NORMAL_DRAW = 1,
		HIGH_DRAW = 2,
	}

	/// <summary>Whose army a saved formation fills: the march's or the city defence's.</summary>
	public enum FormationType
	{
		MARCH = 1,
		DEFENSE = 2,
	}

	/// <summary>Status ids of the attack and defence boosts.</summary>
	public enum StatusType
	{
		ATTACK = (int)STATUS_DETAIL_TYPE.ATK_BOOST,
		DEFENSE = (int)STATUS_DETAIL_TYPE.DEF_BOOST,
	}

	/// <summary>Status id of the march speed-up.</summary>
	public enum STAT
	{
		MarshalSpeedup = (int)STATUS_DETAIL_TYPE.MARCH_ACC,
	}

	/// <summary>Tech id of the faster building (BuildingStatusItem uses 6).</summary>
	public enum TECHNOLOGY
	{
		TECHNOLOGY_BUILDING = 6,
	}

	/// <summary>Tech id of the faster march (7, as the other march times use).</summary>
	public enum TECH_EFFECT_TYPE
	{
		MarchSpeed = 7,
	}

	/// <summary>Combat type of the march on a summoned dragon's city (SoldierDeployWin 131; the world boss is 130).</summary>
	public enum ACTION_TYPE
	{
		BossCity = 131,
	}

	/// <summary>BuildState of an idle (finished) building; 1 and 2 are building.</summary>
	public enum BuildState
	{
		BUILD_COMPLETED = 0,
	}

	/// <summary>AutoID of the trade station, whose first button keeps its own label. The single
	/// buildings' AutoIDs are their ids (the first barrack's is 4, see BuildingDefine).</summary>
	public enum MBAutoID
	{
		SALES = (int)BuildingDefine.BUILDING_TRADE_STATION,
	}
}

// Ids that are keys of the design tables (src/Resources/MB); each value is a row id there.

namespace CMNCMD
{
    /// <summary>
    /// CmnDef ids.
    /// </summary>
    public enum CMNDEF
    {
        MarchArmySpeed = 3
    }

    /// <summary>
    /// ChampionDesc ids.
    /// </summary>
    public enum CHAMPION_DESC
    {
        RULE = 1,
        SCORE,
        GETSCORE
    }

    /// <summary>
    /// SkillInfo ids; COM is the command skill.
    /// </summary>
    public enum SKILL_ID
    {
        COM = 100
    }

    /// <summary>
    /// Item ids: the item a skill upgrade uses.
    /// </summary>
    public enum ITEM_WRITE_TABLE
    {
        TECH = 8001
    }

    /// <summary>
    /// Building ids of the resource plots (BuildingInfo, CityResInfo).
    /// </summary>
    public enum BuildingSort
    {
        BUILD_HIDE_IRON = 100,
        BUILD_HIDE_OIL,
        BUILD_HIDE_SILICON,
        BUILD_SAVING_VESSEL = 200
    }
}

/// <summary>
/// Building ids (BuildingInfo, BuildingDesc); BARRACK_1 and BARRACK_2 are the AutoIDs of the two barracks.
/// </summary>
public enum BuildingDefine
{
    BUILDING_CASTLE = 1,
    BUILDING_UNIVERSITY = 2,
    BUILDING_MAGAZEN = 3,
    BUILDING_BARRACK = 4,
    BARRACK_1 = 4,
    BARRACK_2 = 5,
    BUILDING_LABORATORY = 6,
    BUILDING_TRADE_STATION = 7,
    BULIDING_TRADE_STATION = 7,
    BULIDING_MECH_PLANT = 9,
    BULIDING_AIR_CARRIER = 10,
    BUILDING_GOLDMINE = 100,
    BUILDING_JUNMING = 101,
    BUILDING_JUNYONG = 102,
    BUILDING_QIANKUN = 200
}

/// <summary>
/// Building ids, as BuildingDefine.
/// </summary>
public enum BuildSort
{
    BUILD_HQ = 1,
    BUILD_SCIENCE = 2,
    BUILD_WAREHOUSE = 3,
    BUILD_BARRACK = 4,
    BUILD_WORKSHOP = 6,
    BUILD_MARKET = 7,
    BUILD_WALL = 8,
    BUILD_MECH_PLANT = 9,
    BUILD_HIDE_IRON = 100,
    BUILD_HIDE_OIL = 101,
    BUILD_HIDE_SILICON = 102,
    BUILD_SAVING_VESSEL = 200
}

// CmnDef ids.
public enum CmnId
{
    WC_RECALL_SIEGE_CONSUME = 39
}

/// <summary>
/// CmnDef ids, and the kinds of the timed store's goods.
/// </summary>
public enum CommonCmnDef
{
    STORE_TYPE_ITEM = 1,
    STORE_TYPE_EQUIP = 2,
    FREE_MEDAL_OPEN = 40,
    BOSSTOWER_OPEN = 41,
    POINTARENA_OPEN = 42,
    SEND_CUTDOWN = 43
}

public enum COMMONDEFINE
{
    BURIED_TREASURE_LEVEL = 44
}

public enum GameDefine_Globle_WORDPARAM
{
    GD_APPSFLYER = 50,
    GD_ADCOLONY_NOTIFY = 51,
    GD_TAPJOY_NOTIFY = 52,
    GD_TALNOTORFEEDBACK_NOTIFY = 53
}

public enum GameDefine_Globle_VALUE
{
    GD_LEVELASKHELP = 54
}

// ServerControl ids.
public enum UPGRADE_TYPE
{
    UPGRADE_TYPE_MECHPLANT = 5
}

public enum ServerClose
{
    CLOSEREVEAL_STOPMOVE = 6
}

public enum ServerControlCmnDef
{
    MECHPANT = 8
}

// Item ids.
public enum ITEM_TYPE
{
    ITEM_BURIED_TREASURE = 8007
}

// WarnErrTip ids past the MB_TEXT ones.
public enum WarnErrDynId
{
    GS_SPEED = 500,
    GS_LEVELED_NAME,
    GS_RECAIL,
    GS_ASSIT_DEFENDER_SOMEBODY,
    GS_DEFENSE_NOW,
    GS_CITY_ARMY_IN_BT,
    GS_SEIZE_CRYSTAL_DEFERSE,
    GS_MOVING_TIME,
    GS_RETURNING_TIME,
    GS_GETRES_TIME,
    GS_CRYSTAL_EXTRACTED_RES,
    GS_INTERRUPTIONLOCK,
    GS_RECAIL_SIEGE_TIP
}

public enum ErrTipsManager
{
    warn_no_bt_times = 520,
    warn_bt_min,
    warn_bt_team_dismiss,
    warn_bt_reset,
    warn_diamonds_lack,
    warn_bt_lvl_max,
    warn_bt_lvl,
    warn_bt_not_ready,
    warn_bt_attack,
    warn_bt_mirror,
    warn_bt_srv_ended
}

public static class AllErrorCode
{
    public const uint HolyGrailPersonalRankCurrent = 540;
    public const uint HolyGrailPersonalRankHistory = 541;
    public const uint HolyGrailLeftTimeZero = 542;
}

public enum WarnTipId
{
    WT_CRYSTAL_MINE = 550
}

public enum WARN_ERR_TIP
{
    WET_CHAR_VIP_SUFFIX = 551
}

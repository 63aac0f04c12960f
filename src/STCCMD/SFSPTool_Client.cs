/*
 * Declares plain value structs that describe server-to-client game command replies and the records
 * they mention (items, loot, marches, quests, production and research timers), along with nested
 * result-code enums. The structs hold only fields and no methods, so callers fill or read them
 * directly. Most reply structs start with an int nRst1 that is compared against that struct's own
 * enum_rst, where 0 means success and negative values name failures. C# structs default to
 * sequential layout, so the declared field order fixes the marshalled byte layout, and the numeric
 * suffixes on field names follow that order. No reply struct here embeds the records that its
 * count fields such as nNum refer to.
 */
namespace STCCMD
{
    /// <summary>
    /// Public item record with a signed ExcelID and count. ItemUnit below has the same three names
    /// but unsigned types, so copying between them needs explicit casts. A negative nNum3 here
    /// becomes a large uint there; for example, -1 turns into 4294967295 under an unchecked cast.
    /// </summary>
    public struct ItemDesc
    {
        public ulong nItemID1;
        public int nExcelID2;
        public int nNum3;

    };
    struct ItemUnit
    {
        public ulong nItemID1;
        public uint nExcelID2;
        public uint nNum3;

    };
    /// <summary>
    /// Unlike the enum_rst result codes, success here is 1 rather than 0, so a zero-initialised
    /// result never matches any named login outcome. Values 4 and 5 are two distinct
    /// already-logged-in outcomes and must stay separate.
    /// </summary>
    enum LOGIN_RST : int
    {
        TTY_LOGIN_RST_SUCCEED = 1,
        TTY_LOGIN_RST_BADACCOUNT = 2,
        TTY_LOGIN_RST_BADPASS = 3,
        TTY_LOGIN_RST_ALREADYINTHIS = 4,
        TTY_LOGIN_RST_ALREADYINOTHER = 5,

    };
    struct LootDesc
    {
        public int nExcelID1;
        public int nNum2;

    };
    /// <summary>
    /// Marked serializable, so runtime serialization can process it. The unmarked structs in this
    /// namespace lack that attribute and would be rejected by serializers that require it.
    /// </summary>
    [System.SerializableAttribute]
    public struct LootUnitOld
    {
        public uint nType1;
        public uint nExcelID2;
        public uint nNum3;

        /// <summary>
        /// Members after loot_type_none take implicit consecutive values: loot_type_gold is 1,
        /// loot_type_item is 5 and loot_type_cup is 8. Inserting a member in the middle would
        /// renumber every later one and change the meaning of any number already stored or sent.
        /// </summary>
        public enum enum_rst : int
        {
            loot_type_none = 0,
            loot_type_gold,
            loot_type_medal,
            loot_type_diamond,
            loot_type_pop,
            loot_type_item,
            loot_type_char_exp,
            loot_type_hero_exp,
            loot_type_cup
        }
    };
    /// <summary>
    /// With sequential layout and default packing, the uint is aligned to 4. The marshalled entry
    /// therefore takes 12 bytes: nType1 at offset 0, nData2 at 4, and bTopReward3 at 8 followed by
    /// trailing padding.
    /// </summary>
    struct LotteryEntry
    {
        public byte nType1;
        public uint nData2;
        public byte bTopReward3;

    };
    [System.SerializableAttribute]
    public struct MarchStatus
    {
        public uint nType1;
        public ulong nEventID2;
        public uint nCombatType3;
        public uint nMarchType4;
        public uint nMarchTime5;
        public uint nPosX6;
        public uint nPosY7;
        /// <summary>
        /// nLen8 is a compile-time constant so it can feed the MarshalAs SizeConst below. Changing
        /// it changes the fixed size of szName9 in the marshalled layout and shifts nExtData11
        /// after it.
        /// </summary>
        public const int nLen8 = 32;
        /// <summary>
        /// A default-constructed MarchStatus leaves szName9 null, so assign an array before
        /// marshalling. The unmanaged form reserves exactly nLen8 (32) bytes inline for the name,
        /// whatever the managed array's length.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = nLen8)]
        public byte[] szName9;
        /// <summary>
        /// Two uints are held inline after the name, which adds 8 bytes to the marshalled struct.
        /// Like szName9, the array is null until assigned.
        /// </summary>
        public const int nLen10 = 2;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = nLen10)]
        public uint[] nExtData11;

    };
    /// <summary>
    /// Four uint fields with no padding between them, so the marshalled record is 16 bytes with
    /// nArmyType1 at 0 and nCol4 at 12.
    /// </summary>
    [System.SerializableAttribute]
    public struct OldArmyUnitOld
    {
        public uint nArmyType1;
        public uint nForce2;
        public uint nRow3;
        public uint nCol4;

    };
    /// <summary>
    /// Holds a single signed count and nothing else. The other OldCombatLog_* structs below are
    /// likewise flat integer records with no result code.
    /// </summary>
    struct OldCombatLog_InstanceLoot
    {
        public int nNum1;

    };
    struct OldCombatLog_PVE_Raid
    {
        public int nExcelID1;
        public int nNum2;

    };
    struct OldCombatLog_PVP
    {
        public int nGold1;
        public int nPopulation2;
        public int nAddPopulation3;
        public int nCup4;

    };
    struct OldCombatLog_WorldGoldMine
    {
        public int nArea1;
        public int nClass2;
        public int nIdx3;

    };
    /// <summary>
    /// bFetched3 is a byte rather than a bool, so it keeps a fixed one-byte size in the sequential
    /// layout.
    /// </summary>
    [System.SerializableAttribute]
    public struct OnlineQuest
    {
        public uint nType1;
        public uint nVal2;
        public byte bFetched3;

    };
    struct ProductionEvent
    {
        public uint nAutoID1;
        public uint nProduction2;
        public uint nType3;

    };
    /// <summary>
    /// Extends the field set of ProductionEvent with two uint time fields appended at the end. The
    /// first three fields therefore sit at the same offsets (0, 4, 8) in both structs.
    /// </summary>
    struct ProductionTimeEvent
    {
        public uint nAutoID1;
        public uint nProduction2;
        public uint nType3;
        public uint nBeginTime4;
        public uint nEndTime5;

    };
    struct ResearchTimeEvent
    {
        public uint nExcelID1;
        public uint nBeginTime2;
        public uint nEndTime3;

    };
    /// <summary>
    /// The ulong nID4 comes after three uints that end at offset 12. Under default packing, 4 bytes
    /// of padding push nID4 to offset 16, for a 24-byte marshalled size.
    /// </summary>
    struct RewardUnit
    {
        public uint nType1;
        public uint nNum2;
        public uint nData3;
        public ulong nID4;

    };
    struct STC_GAMECMD_ABANDON_DAILY_QUEST_T
    {
        public int nRst1;
        /// <summary>
        /// The codes -200 (RST_DB_ERR) and -201 (RST_SQL_ERR) recur across most replies, while
        /// command-specific failures use small negatives counting down from -1.
        /// </summary>
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_REWARD_NOT_FETCH = -1,
            RST_NO_ACCEPTED_QUEST = -2,
            RST_REFRESH_FAIL = -3,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_ACCELERATE_MARCH_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nTime3;
        public uint nDiamond4;
        /// <summary>
        /// Each reply nests its own enum_rst, so RST_OK and the shared error names are distinct
        /// types per struct. Compare nRst1 after casting to the matching struct's enum, not another
        /// struct's.
        /// </summary>
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_NO_NEED_ACCE = -2,
            RST_CANNOT_ACCE = -3,
            RST_DISCOUNT_ERR = -4,
            RST_DIAMOND_NOT_ENOUTH = -5,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_ACCEPT_DAILY_QUEST_T
    {
        public int nRst1;
        public uint nType2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_ACCEPTED = -1,
            RST_NO_FREE_TIMES = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Carries no nRst1 field, so this reply has no result code to check.
    /// </summary>
    struct STC_GAMECMD_ADCOLONY_AWARD_T
    {
        public uint nMoneyType1;
        public uint nMoneyNum2;

    };
    struct STC_GAMECMD_ADD_ITEM_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_ARENA_GET_DEPLOY_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_UPLOAD = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// nTotalNum2 and nPage3 are unsigned while nNum4 is a signed int. A count read from nNum4 can
    /// therefore be negative and should be checked before use as a length.
    /// </summary>
    [System.SerializableAttribute]
    public struct STC_GAMECMD_ARENA_GET_RANK_LIST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nPage3;
        public int nNum4;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    [System.SerializableAttribute]
    public struct STC_GAMECMD_ARENA_GET_STATUS_T
    {
        public int nRst1;
        public uint nChallengeTimesLeft2;
        public uint nUploadTimeLeft3;
        public uint nPayTimesLeft4;
        public uint nRank5;
        public int nNum6;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_UPLOAD = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Has no result field; it only identifies a building record by nAutoID1, nExcelID2 and nType3.
    /// </summary>
    struct STC_GAMECMD_BUILDING_TE_T
    {
        public uint nAutoID1;
        public uint nExcelID2;
        public uint nType3;

    };
    struct STC_GAMECMD_BUILD_ITEM_USE_OUT_T
    {
        public int nCurrentBuildNum1;

    };
    struct STC_GAMECMD_BUY_ENERGY_T
    {
        public int nRst1;
        public uint nEnergy2;
        public uint nPrice3;
        public uint nBoughtNum4;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_CANNOT_BUY = -1,
            RST_DIAMOND_NOT_ENOUGH = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// A byte followed by a ulong: under default packing the byte is followed by 7 padding bytes,
    /// so nAccountID2 lands at offset 8 and the marshalled struct is 16 bytes.
    /// </summary>
    struct STC_GAMECMD_CHAR_IS_ONLINE_T
    {
        public byte bOnline1;
        public ulong nAccountID2;

    };
    struct STC_GAMECMD_CHRISTMAS_TREE_READY_RIPE_T
    {
        public uint nBeginTime1;
        public uint nEndTime2;

    };
    struct STC_GAMECMD_COMBAT_NOTIFY_PVP_T
    {
        public ulong nEventID1;

    };
    struct STC_GAMECMD_COMBAT_RESULT_GOLDMINE_T
    {
        public uint nCombatResult1;
        public uint nArea2;
        public uint nLevel3;
        public uint nIdx4;

    };
    /// <summary>
    /// RST_NO_RECORD is -220, outside the -1/-2 range and the -200/-201 pair. A check that only
    /// treats -200 and -201 as errors would miss it.
    /// </summary>
    [System.SerializableAttribute]
    public struct STC_GAMECMD_COMBAT_RESULT_INSTANCE_T
    {
        public int nRst1;
        public uint nBackLeftTime2;
        public uint nCombatType3;
        public uint nCombatResult4;
        public uint nInstanceLevel5;
        public ulong nObjID6;
        public ulong nEventID7;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
            RST_NO_RECORD = -220,
        }

    };
    struct STC_GAMECMD_COMBAT_RESULT_PVP_T
    {
        public ulong nEventID1;
        public uint nCombatResult2;
        public uint nMarchTime3;

    };
    struct STC_GAMECMD_COMBAT_RESULT_VALORCITY_T
    {
        public ulong nEventID1;
        public uint nCombatResult2;
        public uint nMarchTime3;

    };
    /// <summary>
    /// Has no nRst1, so every field is a plain value with no success flag.
    /// </summary>
    struct STC_GAMECMD_COMBAT_RESULT_VICTORPATH_T_OLD
    {
        public uint nCombatResult1;
        public uint nLevel2;
        public uint nCharExp3;
        public uint nHeroExp4;
        public uint nMedal5;

    };
    struct STC_GAMECMD_COMBAT_RESULT_WORLDRES_T
    {
        public ulong nEventID1;
        public uint nCombatResult2;
        public uint nMarchTime3;

    };
    struct STC_GAMECMD_COMPOS_ITEM_T
    {
        public int nRst1;
        public ulong nItemID2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Besides the shared database codes, it defines two hero-configuration failures: -1
    /// (RST_HERO_TOO_MANY) and -2 (RST_HERO_NOT_SELF).
    /// </summary>
    struct STC_GAMECMD_CONFIG_CITY_DEFENSE_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_HERO_TOO_MANY = -1,
            RST_HERO_NOT_SELF = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_CONFIG_INSTANCEHERO_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_HERO_ERR = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_DELETE_MAIL_ALL_T
    {
        public int nRst1;
        public uint nMailType2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_ERR_TYPE = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// The mail count nTotalMailNum2 is signed, while the mail id nMailID3 is unsigned.
    /// </summary>
    struct STC_GAMECMD_DELETE_MAIL_T
    {
        public int nRst1;
        public int nTotalMailNum2;
        public uint nMailID3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_DEL_ITEM_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// nPrice2 is returned alongside nRst1. RST_DIAMOND_NOT_ENOUGH here is -3, whereas the same
    /// name is -2 in STC_GAMECMD_BUY_ENERGY_T, so the numeric value depends on which struct's enum
    /// is used.
    /// </summary>
    struct STC_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T
    {
        public int nRst1;
        public uint nPrice2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_ACCEPT = -1,
            RST_FINISHED = -2,
            RST_DIAMOND_NOT_ENOUGH = -3,
            RST_FINISH_FAIL = -4,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_DISCOMPOS_ITEM_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_DISEQUIP_ITEM_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_DONATE_SOLDIER_TE_T
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nNum4;
        public uint nType5;

    };
    struct STC_GAMECMD_DROP_GOLDMINE_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_GOLDMINE = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_EQUIP_ITEM_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// RST_UPDATE_QUEST_FAIL jumps to -10, leaving -3 through -9 unused. The two quest-finish
    /// replies below use the same numbering.
    /// </summary>
    struct STC_GAMECMD_FINISH_BUILDING_QUEST_T
    {
        public int nRst1;
        public uint nType2;
        public uint nNextVal3;
        public uint nNextCharLevel4;
        public byte bNextFinished5;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_FINISH = -1,
            RST_ADD_ITEM_FAIL = -2,
            RST_UPDATE_QUEST_FAIL = -10,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Identical to the building-quest reply except that it lacks nNextCharLevel4. This shifts
    /// bNextFinished4 up to offset 12.
    /// </summary>
    struct STC_GAMECMD_FINISH_CHAR_QUEST_T
    {
        public int nRst1;
        public uint nType2;
        public uint nNextVal3;
        public byte bNextFinished4;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_FINISH = -1,
            RST_ADD_ITEM_FAIL = -2,
            RST_UPDATE_QUEST_FAIL = -10,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_FINISH_DAILY_QUEST_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_FINISH = -1,
            RST_ADD_ITEM_FAIL = -2,
            RST_UPDATE_QUEST_FAIL = -10,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_FINISH_NEWBIE_QUEST_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_ALREADY_FINISHED = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_FINISH_ONLINE_QUEST_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_ALLIANCE_BUILDING_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_ALLIANCE_BUILDING_TE_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Only two codes exist here, 0 and -1. There are no -200/-201 database codes, so any other
    /// nRst1 value matches no named member.
    /// </summary>
    struct STC_GAMECMD_GET_ALLIANCE_CARD_BY_ID_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_EXIST = -1,
        }

    };
    /// <summary>
    /// Has no result field; it carries only a total count and a returned count.
    /// </summary>
    struct STC_GAMECMD_GET_ALLIANCE_CARD_BY_RANK_T
    {
        public uint nTotalNum1;
        public uint nNum2;

    };
    struct STC_GAMECMD_GET_ALLIANCE_JOIN_EVENT_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_ALLIANCE_MEMBER_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Here RST_DB_ERR and RST_SQL_ERR are -1 and -2, not -200 and -201 as in most replies. Test
    /// nRst1 against this struct's own enum, because a shared -200 check would miss these failures.
    /// </summary>
    struct STC_GAMECMD_GET_BUILDING_LIST_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -1,
            RST_SQL_ERR = -2,
        }

    };
    struct STC_GAMECMD_GET_BUILDING_QUEST_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Uses the same -1/-2 database error numbering as STC_GAMECMD_GET_BUILDING_LIST_T. nTimeNow2
    /// is returned beside the count.
    /// </summary>
    struct STC_GAMECMD_GET_BUILDING_TE_LIST_T
    {
        public int nRst1;
        public uint nTimeNow2;
        public int nNum3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -1,
            RST_SQL_ERR = -2,
        }

    };
    struct STC_GAMECMD_GET_CHAR_QUEST_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    [System.SerializableAttribute]
    public struct STC_GAMECMD_GET_CHRISTMAS_TREE_INFO_T
    {
        public int nRst1;
        /// <summary>
        /// nState2 is stored as a byte but enum_state below is int-based, so reading it needs a
        /// cast such as (enum_state)nState2. Values above 3 match no named state.
        /// </summary>
        public byte nState2;
        public uint nCountDownTime3;
        public uint nCanWaterCountDownTime4;
        public uint nWateredNum5;
        public byte bICanWater6;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        /// <summary>
        /// Values count up from 0 by position: state_ripe is 1, state_can_watering is 2 and
        /// state_ready_ripe is 3. Reordering the members changes how a stored nState2 byte is read.
        /// </summary>
        public enum enum_state : int
        {
            state_none = 0,
            state_ripe,
            state_can_watering,
            state_ready_ripe
        }

    };
    struct STC_GAMECMD_GET_CITY_DEFENSE_T
    {
        public int nRst1;
        public byte bAutoSupply2;
        public int nNum3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    [System.SerializableAttribute]
    public struct STC_GAMECMD_GET_COMBAT_LOG_INSTANCE_T
    {
        public int nRst1;
        public ulong nObjID2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
            RST_NO_RECORD = -220,
        }

    };
    /// <summary>
    /// The same layout is shared by the ValorCity and WorldRes log replies below. The int sits at
    /// offset 0, the ulong at 8 after padding, and the byte flag at 16, for 24 bytes under default
    /// packing. bLogExist3 is a separate flag from nRst1.
    /// </summary>
    struct STC_GAMECMD_GET_COMBAT_LOG_PVP_T
    {
        public int nRst1;
        public ulong nEventID2;
        public byte bLogExist3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_COMBAT_LOG_VALORCITY_T
    {
        public int nRst1;
        public ulong nEventID2;
        public byte bLogExist3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_COMBAT_LOG_WORLDRES_T
    {
        public int nRst1;
        public ulong nEventID2;
        public byte bLogExist3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Carries both nUsedNum2 and the entry count nNum3 as signed ints after the result code.
    /// </summary>
    struct STC_GAMECMD_GET_DAILY_QUEST_T
    {
        public int nRst1;
        public int nUsedNum2;
        public int nNum3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// RST_NOT_EXISTS is -1 here and in the VictorPath deploy reply below. nExcelID2, nStageID3 and
    /// nLevel4 identify the deploy, and nNum5 gives its count.
    /// </summary>
    struct STC_GAMECMD_GET_DEFENDER_DEPLOY_INSTANCE_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nStageID3;
        public uint nLevel4;
        public uint nNum5;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_EXISTS = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_DEFENDER_DEPLOY_VICTORPATH_T
    {
        public int nRst1;
        public uint nLevel2;
        public uint nNum3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NOT_EXISTS = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Like the other list replies, it pairs nRst1 with a count. Here the count is unsigned, while
    /// the equip, gem and goldmine replies use a signed int.
    /// </summary>
    struct STC_GAMECMD_GET_ENEMY_LIST_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_EQUIP_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_FINISHED_QUEST_NUM_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_FRIEND_LIST_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    struct STC_GAMECMD_GET_GEM_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
    /// <summary>
    /// Same shape as STC_GAMECMD_GET_GEM_T: a result code and a signed count with the shared
    /// -200/-201 database codes.
    /// </summary>
    struct STC_GAMECMD_GET_GOLDMINE_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }

    };
}

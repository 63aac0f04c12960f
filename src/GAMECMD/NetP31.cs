/*
 * Declares plain structs, one per GAMECMD name, with fields only and no methods, so other code
 * fills and reads them directly. Most start with an int nRst1 result code and nest an enum_rst
 * naming its values, where RST_OK is 0 and failures are negative. Field names end in a running
 * number that follows declaration order, and Len constants take a number too, so the suffixes show
 * position rather than how many values an instance stores. Count fields such as nNum and nTotalNum
 * sit beside the result code, while the counted items themselves have no field in these structs.
 */
using Lib.Net;
using LuaInterface;
using System;

namespace GAMECMD
{
    internal struct STC_GAMECMD_GET_DAILY_QUEST_T
    {
        /// <summary>
        /// nRst1 is int and enum_rst keeps the default int underlying type, so a check needs a
        /// cast, e.g. nRst1 == (int)enum_rst.RST_OK. A default-initialised struct has nRst1 0,
        /// which already reads as RST_OK.
        /// </summary>
        public int nRst1;
        /// <summary>
        /// bCanFetch2 is a byte, not a bool: C# has no implicit byte-to-bool conversion, so a test
        /// must compare it numerically, such as bCanFetch2 != 0.
        /// </summary>
        public byte bCanFetch2;
        public int nUsedNum3;
        public int nResetNum4;
        public int nNum5;

        public enum enum_rst
        {
            /// <summary>
            /// RST_OK has no explicit value, so as the first member it is 0. The same holds in
            /// every enum_rst here that starts with RST_OK.
            /// </summary>
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_DEFEND_MARCH_STATUS_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T
    {
        public int nRst1;
        public uint nStage2;
        public uint nNumCombatArmyInfo3;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// Failure codes are negative, so here 0 means success and -1 is the only named
            /// failure. Casting any other int to enum_rst still succeeds and just yields an unnamed
            /// value.
            /// </summary>
            NOT_IN_GUILD=-1
        }
    }

    internal struct STC_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T
    {
        public int nRst1;
        public uint nLeftNum2;
        public uint nResetNum3;
        public uint nStageStatusNum4;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_EQUIPMENT_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_FINISHED_QUEST_NUM_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_FREE_DIAMOND_STATUS_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_FRIEND_APPLY_T
    {
        public int nRst1;
        /// <summary>
        /// TotalNum2 lacks the n prefix used by its siblings but is used as it stands. Nothing in
        /// the struct keeps nNum3 at or below TotalNum2.
        /// </summary>
        public uint TotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_FRIEND_LIST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_CARD_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_COMBAT_STATUS_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T
    {
        public int nRst1;
        public uint nMaxID2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_COMMENT_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_EVENT_T
    {
        public int nRst1;
        public uint nTotalNum2;
        /// <summary>
        /// nNum3 is int while nTotalNum2 is uint. C# widens an int/uint mix to long in arithmetic
        /// and comparisons, so nNum3 &lt; nTotalNum2 is evaluated as long and a negative nNum3
        /// compares as smaller.
        /// </summary>
        public int nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_INFO_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_JOIN_EVENT_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_LIST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        /// <summary>
        /// Same int count beside a uint total as the guild event struct, so the long widening
        /// applies here too.
        /// </summary>
        public int nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_MEMBER_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_GUILD_TECH_T
    {
        public int nRst1;
        public uint nGuildLevel2;
        public uint nGuildDev3;
        /// <summary>
        /// Two separate counts follow the level and development values. Each describes its own
        /// collection, and neither is bounded by the other in this struct.
        /// </summary>
        public uint nGuildTechUnitNum4;
        public uint nResDonationNum5;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_HATCH_ARMY_QUEUE_T
    {
        public int nRst1;
        public uint nUnitNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T
    {
        public int nRst1;
        /// <summary>
        /// Another byte flag, with its field name spelled as it stands. Test it numerically, since
        /// C# will not treat a byte as a bool.
        /// </summary>
        public byte bIsRechageGuildAward2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_ITEM_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_KICK_CLIENT_ALL_T
    {
        public int nRst1;
        /// <summary>
        /// nLength2 is stored independently of Buff3.Length. Nothing here keeps the two equal, and
        /// in a default struct Buff3 is null while nLength2 is 0.
        /// </summary>
        public int nLength2;
        public byte[] Buff3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_LOTTERY_CONTENT_T
    {
        public int nRst1;
        public uint nType2;
        public uint nLotteryUnitNum3;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// The only failure code is -1, so any other negative nRst1 has no name in this enum.
            /// </summary>
            REFRESH_AWARD_FAIL=-1
        }
    }

    internal struct STC_GAMECMD_GET_MAGIC_QUEUE_T
    {
        public int nRst1;
        public int nResearchingNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_MAGIC_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_MAIL_T
    {
        public int nRst1;
        public uint nMailType2;
        /// <summary>
        /// Both mail counts are signed ints, while nMailType2 is uint. The struct does not relate
        /// nUnreadMailNum4 to nTotalMailNum3.
        /// </summary>
        public int nTotalMailNum3;
        public int nUnreadMailNum4;
        public int nNum5;

        public enum enum_rst
        {
            RST_OK=0,
            /// <summary>
            /// RST_ERR_TYPE sits at -1000, far from the small negative codes used elsewhere, so
            /// code values from other structs must not be assumed to carry over.
            /// </summary>
            RST_ERR_TYPE=-1000
        }
    }

    internal struct STC_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_MAKE_ITEM_QUEUE_T
    {
        public int nRst1;
        public uint nTEUnitNum2;
        public uint nWaitUnitNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Holds only a uint ID, with no result code and no enum_rst.
    /// </summary>
    internal struct STC_GAMECMD_GET_NEXT_GUIDE_QUEST_T
    {
        public uint nID1;
    }

    internal struct STC_GAMECMD_GET_NOTIFICATION_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// RST_NOT_EXIST is -1, the only failure named for this struct.
            /// </summary>
            RST_NOT_EXIST=-1
        }
    }

    internal struct STC_GAMECMD_GET_ONLINE_QUEST_T
    {
        public int nRst1;
        public uint nNum2;
        public uint nRecordNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Public, unlike most structs here, so it is visible outside the assembly. It has no nRst1,
    /// and its numbering starts at nObjID1.
    /// </summary>
    public struct STC_GAMECMD_GET_OTHER_WISH_TREE_T
    {
        public ulong nObjID1;
        public byte bCanWater2;
        public byte bRipe3;
        public uint nWateredNum4;
        public uint nRipeLeftTime5;
        /// <summary>
        /// A const is implicitly static and takes no room in an instance, yet it still takes suffix
        /// 6, so szName7 is only the sixth stored field.
        /// </summary>
        public const Int32 Len6 = 32;
        /// <summary>
        /// Byte[] is a reference: the array is null in a default struct, and copying the struct
        /// copies the reference, so both copies share one array. Len6 is 32, but nothing here
        /// allocates or sizes the array.
        /// </summary>
        public Byte[] szName7;
    }

    /// <summary>
    /// Public struct with a result code. Its two name arrays follow constants of 32 each, and each
    /// constant shifts the suffixes of the fields after it.
    /// </summary>
    public struct STC_GAMECMD_GET_PLAYER_CARD_T
    {
        public int nRst1;
        public ulong nAccountID2;
        public const Int32 Len3 = 32;
        public Byte[] szName4;
        public uint nLevel5;
        public uint nHeadID6;
        public uint nVip7;
        public byte bVipDisplay8;
        public uint nArmyForce9;
        /// <summary>
        /// nGuildID10 and nAccountID2 are 64-bit unsigned, so they cannot be stored in an int or
        /// uint without losing high bits.
        /// </summary>
        public ulong nGuildID10;
        public const Int32 Len11 = 32;
        public Byte[] szGuildName12;

        public enum enum_rst
        {
            RST_OK=0,
            /// <summary>
            /// RST_NOCHAR is -1 and RST_OK is given an explicit 0, which is the same value it would
            /// get implicitly.
            /// </summary>
            RST_NOCHAR=-1
        }
    }

    internal struct STC_GAMECMD_GET_RANK_ALL_CHAMPION_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RANK_ARMY_FORCE_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Shares the int result plus uint nTotalNum/nNum layout of the other rank structs. They are
    /// still distinct types, so a value of one cannot be assigned to another without copying field
    /// by field.
    /// </summary>
    internal struct STC_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Same three-field layout as the other rank structs, with its own enum_rst holding only
    /// RST_OK.
    /// </summary>
    internal struct STC_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Same shape as the deploy variant above: an int result and a uint count, with no other
    /// fields.
    /// </summary>
    internal struct STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RECHARGE_GUILD_AWARD_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_RESEARCH_TE_T
    {
        public int nRst1;
        /// <summary>
        /// Both queue counts are signed ints here, while several other structs use uint for similar
        /// counts.
        /// </summary>
        public int nResearchingNum2;
        public int nWaitNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_SELF_GUILD_JOIN_EVENT_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// No result code. nTime1 is uint, but nTimeIntervalLocalToGMT2 is a signed int, so it can hold
    /// a negative interval.
    /// </summary>
    internal struct STC_GAMECMD_GET_SERVER_TIME_T
    {
        public uint nTime1;
        public int nTimeIntervalLocalToGMT2;
    }

    internal struct STC_GAMECMD_GET_SHADOW_LIST_T
    {
        public int nRst1;
        public uint nTotalTime2;
        public uint nLeftTime3;
        public uint nNum4;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// nRst1 has no enum_rst in this struct, so no code values are named for it.
    /// </summary>
    internal struct STC_GAMECMD_GET_SIMPLE_CHAR_ATB_T
    {
        public int nRst1;
        public ulong nAccountID2;
        /// <summary>
        /// The resource fields are uint. In an unchecked context their sum can wrap: uint.MaxValue
        /// + 1 gives 0.
        /// </summary>
        public uint nIron3;
        public uint nOil4;
        public uint nSilicon5;
        public uint nGold6;
        public uint nDiamond7;
        public uint nLevel8;
        public uint nExp9;
        public uint nEnergy10;
        public uint nEnergyLeftTime11;
    }

    internal struct STC_GAMECMD_GET_SKILL_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_STATUS_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_SYSTEM_STATUS_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Result code with no enum_rst, like the simple attribute struct.
    /// </summary>
    internal struct STC_GAMECMD_GET_TECHNOLOGY_T
    {
        public int nRst1;
        public int nNum2;
    }

    internal struct STC_GAMECMD_GET_TIMED_STORE_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_TRAIN_ARMY_TE_T
    {
        public int nRst1;
        /// <summary>
        /// Mirrors the research queue struct: two signed counts after the result code.
        /// </summary>
        public int nTrainingNum2;
        public int nWaitNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_VICTOR_PATH_STAR_T
    {
        public int nRst1;
        public uint nStage2;
        public int nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_VICTOR_PATH_STATUS_T
    {
        public int nRst1;
        public uint nLeftNum2;
        public uint nResetNum3;
        /// <summary>
        /// nStage4 and nLevel5 are stored separately from the nLeftNum2 and nResetNum3 counters,
        /// and no field ties them together.
        /// </summary>
        public uint nStage4;
        public uint nLevel5;
        public uint nNum6;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_VICTOR_PATH_TOTAL_STAR_T
    {
        public int nRst1;
        public uint nTotalStar2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_WALL_T
    {
        public int nRst1;
        /// <summary>
        /// Two byte flags precede the count. Each needs a numeric test, such as != 0.
        /// </summary>
        public byte bAutoSupply2;
        public byte bAutoUseAssist3;
        public int nNum4;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GET_WISH_TREE_LOG_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Public and without nRst1. Numbering starts at bCanWater1, and its flags are bytes.
    /// </summary>
    public struct STC_GAMECMD_GET_WISH_TREE_T
    {
        public byte bCanWater1;
        public byte bCanFetch2;
        public uint nWateredNum3;
        public uint nRipeLeftTime4;
        public uint nWaterLeftTime5;
    }

    /// <summary>
    /// Public struct with seven uint values after the result code. The enum names only RST_OK, so
    /// no failure value has a name.
    /// </summary>
    public struct STC_GAMECMD_GET_WORLD_CONQUEST_STATUS_T
    {
        public int nRst1;
        public uint nMaxStage2;
        public uint nCurStage3;
        public uint nStatus4;
        public uint nLeftRetryTimes5;
        public uint nLeftNum6;
        public uint nResetNum7;
        public uint nLeftArmyForce8;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// RST_ACTIVITY_CLOSED is -1 in all four global mine enums that name it. Each enum_rst is still
    /// a distinct nested type, so values need a cast to move between them.
    /// </summary>
    internal struct STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T
    {
        public int nRst1;
        public uint nID2;
        public uint nArmyForce3;
        public uint nNum4;

        public enum enum_rst
        {
            RST_OK,
            RST_ACTIVITY_CLOSED=-1
        }
    }

    internal struct STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T
    {
        public int nRst1;
        public uint nID2;
        public uint nPosition3;
        public ulong nCharID4;
        public uint nArmyForce5;
        /// <summary>
        /// Len6 sits between nArmyForce5 and szName7 and takes a suffix, so nNum8 is the seventh
        /// stored field.
        /// </summary>
        public const Int32 Len6 = 32;
        public Byte[] szName7;
        public uint nNum8;

        public enum enum_rst
        {
            RST_OK,
            RST_ACTIVITY_CLOSED=-1
        }
    }

    internal struct STC_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T
    {
        public int nRst1;
        /// <summary>
        /// nID2 is int here, while the other global mine structs declare nID2 or nID3 as uint.
        /// </summary>
        public int nID2;
        public uint nAwardLeftTime3;
        public ulong nGuildID4;
        public const Int32 Len5 = 32;
        public Byte[] szGuildName6;
        public uint nMineLevel7;
        public uint nNum8;

        public enum enum_rst
        {
            RST_OK,
            RST_ACTIVITY_CLOSED=-1
        }
    }

    internal struct STC_GAMECMD_GLOBAL_MINE_GET_LIST_T
    {
        public int nRst1;
        public uint nRegenMineLeftTime2;
        public uint nRefreshBufLeftTime3;
        public uint nNum4;

        public enum enum_rst
        {
            RST_OK,
            RST_ACTIVITY_CLOSED=-1
        }
    }

    /// <summary>
    /// This mine struct names only RST_OK, with no RST_ACTIVITY_CLOSED member.
    /// </summary>
    internal struct STC_GAMECMD_GLOBAL_MINE_GET_STATUS_T
    {
        public int nRst1;
        public uint nLeftTime2;
        public uint nID3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GUILD_DONATE_T
    {
        public int nRst1;
        public uint nResType2;
        public byte bUseDiamond3;
        public uint nDevAdd4;
        public uint nDevCur5;
        public uint nLevelCur6;
        public uint nResCost7;
        public uint nDiamond8;
        /// <summary>
        /// nItemUnitNum9 is int here, while the tech donation struct declares its item count as
        /// uint.
        /// </summary>
        public int nItemUnitNum9;

        public enum enum_rst
        {
            RST_OK,
            NOT_IN_GUILD=-1,
            DONATE_TIMES_FULL=-2,
            ALLIANCE_TOP_LEVEL=-3,
            /// <summary>
            /// The explicit codes jump from -3 to -10 and -20, so values such as -5 cast to an
            /// unnamed enum_rst member.
            /// </summary>
            ADD_ITEM_FAIL=-10,
            DIAMOND_NOT_ENOUGH=-20
        }
    }

    internal struct STC_GAMECMD_GUILD_DONATE_TECH_T
    {
        public int nRst1;
        public uint nResType2;
        public uint nExcelID3;
        public byte bUseDiamond4;
        public uint nDevAdd5;
        public uint nDevCur6;
        public uint nLevelCur7;
        public uint nResCost8;
        public uint nDiamond9;
        public uint nItemUnitNum10;

        public enum enum_rst
        {
            RST_OK,
            NOT_IN_GUILD=-1,
            DONATE_TIMES_FULL=-2,
            /// <summary>
            /// -10 means GUILD_LEVEL_LOW here but ADD_ITEM_FAIL in the plain donate struct, so a
            /// code must be read with the enum of its own struct.
            /// </summary>
            GUILD_LEVEL_LOW=-10,
            ADD_ITEM_FAIL=-11,
            DIAMOND_NOT_ENOUGH=-20,
            RES_NOT_ENOUGH=-21
        }
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            TODAY_REQUIRE_FULL=-1,
            REQUIRE_RES_NUM_TOO_MUCH=-2,
            /// <summary>
            /// Three distinct failures, -1 to -3, with no gaps between them.
            /// </summary>
            REQUIRE_RES_TYPE_ERR=-3
        }
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T
    {
        public int nRst1;
        public uint nLeftToolNum2;
        public uint nCurDealNum3;
        public uint nTradedNum4;
        public uint nTotalNum5;
        public uint nNum6;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T
    {
        public int nRst1;
        public ulong nEventID2;

        public enum enum_rst
        {
            RST_OK,
            DEAL_NOT_EXISTS=-1
        }
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_GET_DEAL_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T
    {
        public int nRst1;
        public uint nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    /// <summary>
    /// Holds only a 64-bit event ID, like the trade notify structs that follow, with no result
    /// code.
    /// </summary>
    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_SYSTEM_CANCEL_DEAL_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_MARCH_NOTIFY_T
    {
        public ulong nEventID1;
        public uint nMarchType2;
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_NOTIFY_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            DEAL_NOT_EXISTS=-1,
            TOOL_NOT_ENOUGH=-2,
            SELF_TRADE=-3,
            /// <summary>
            /// NOT_ONE_GUILD (-4) has no counterpart in the plain market trade enum below, which
            /// otherwise shares these names and values.
            /// </summary>
            NOT_ONE_GUILD=-4,
            RES_NOT_ENOUGH=-10
        }
    }

    internal struct STC_GAMECMD_HATCH_ARMY_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nNum4;
        public ulong nEventID5;
        public uint nTime6;
        /// <summary>
        /// Signed int here, while the upgrade struct declares its item unit count as uint.
        /// </summary>
        public int nCostItemUnitNum7;

        public enum enum_rst
        {
            RST_OK,
            CANNOT_HATCH=-1,
            RST_QUEUE_FULL=-2,
            NUM_CANNOT_0=-3,
            BUILDING_LEVEL_LOW=-4,
            RES_NOT_ENOUGH=-10,
            ITEM_NOT_ENOUGH=-11
        }
    }

    internal struct STC_GAMECMD_HATCH_ARMY_UPGRADE_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nToLevel3;
        public uint nFromLevel4;
        public uint nNum5;
        public ulong nEventID6;
        public uint nTime7;
        public uint nCostItemUnitNum8;

        public enum enum_rst
        {
            RST_OK,
            CANNOT_HATCH=-1,
            RST_QUEUE_FULL=-2,
            NUM_CANNOT_0=-3,
            BUILDING_LEVEL_LOW=-4,
            /// <summary>
            /// SRC_ARMY_NUM (-5) is the only code absent from the plain hatch enum. The other codes
            /// share names and values.
            /// </summary>
            SRC_ARMY_NUM=-5,
            RES_NOT_ENOUGH=-10,
            ITEM_NOT_ENOUGH=-11
        }
    }

    internal struct STC_GAMECMD_HEAL_ARMY_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nNum4;
        public uint nDiamond5;
        public uint nGold6;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// The failure codes start at -10, so -1 to -9 have no names in this enum.
            /// </summary>
            RST_NO_HURT_ARMY=-10,
            RST_DIAMOND=-11,
            RST_GOLD=-12
        }
    }

    /// <summary>
    /// Only a 64-bit guild ID, with no result code.
    /// </summary>
    internal struct STC_GAMECMD_IN_GUILD_T
    {
        public ulong nGuildID1;
    }

    internal struct STC_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T
    {
        /// <summary>
        /// A single byte flag, so tests must be numeric.
        /// </summary>
        public byte bInCombat1;
    }

    internal struct STC_GAMECMD_JOIN_BURIED_TREASURE_T
    {
        public int nRst1;
        public ulong nAccountID2;
        public ulong nInstanceID3;

        public enum enum_rst
        {
            /// <summary>
            /// Declaration order does not follow numeric order; every member has an explicit value,
            /// so order has no effect. RST_TEAM_FULL (-1011) and RST_TEAM_FULL_1 (-10) are
            /// different values.
            /// </summary>
            RST_OK,
            RST_IN_INSTANCE=-1001,
            RST_STAGE_TOO_BIG=-1002,
            RST_NO_LEFT_NUM=-1003,
            RST_INSTANCE_NOT_EXISTS=-1010,
            RST_TEAM_FULL=-1011,
            RST_INSTANCE_START=-1012,
            RST_NEED_CREATE=-1,
            RST_TEAM_FULL_1=-10,
            RST_CHANGE_PLAYER_INFO=-11
        }
    }

    internal struct STC_GAMECMD_JOIN_GUILD_BY_NAME_T
    {
        public int nRst1;
        public ulong nGuildID2;

        public enum enum_rst
        {
            /// <summary>
            /// Has no RST_OK, so 0 has no name. Enum.IsDefined(typeof(enum_rst), 0) is false, and
            /// ((enum_rst)0).ToString() gives "0".
            /// </summary>
            RST_NO_GUILD=-1,
            RST_ALREADY_GUILD=-2,
            RST_ALREADY_APPLY=-3,
            RST_GUILD_FULL=-4
        }
    }

    internal struct STC_GAMECMD_JOIN_GUILD_T
    {
        public int nRst1;
        public ulong nGuildID2;

        public enum enum_rst
        {
            RST_OK,
            RST_NO_GUILD=-1,
            RST_ALREADY_GUILD=-2,
            RST_ALREADY_APPLY=-3,
            RST_GUILD_FULL=-4
        }
    }

    internal struct STC_GAMECMD_MAKE_DIAMOND_T
    {
        public int nRst1;
        public uint nNum2;
        public ulong nEventID3;
        public uint nTime4;
        public uint nCostItemUnitNum5;

        public enum enum_rst
        {
            RST_OK,
            CANNOT_MAKE=-1,
            /// <summary>
            /// -2 has no name here, so the codes go 0, -1, -3, -11.
            /// </summary>
            NUM_CANNOT_0=-3,
            ITEM_NOT_ENOUGH=-11
        }
    }

    internal struct STC_GAMECMD_MAKE_EQUIPMENT_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nNum3;
        public ulong nEventID4;
        public uint nIron5;
        public uint nOil6;
        public uint nSilicon7;
        public uint nGold8;
        public uint nTime9;
        public uint nCostItemUnitNum10;

        public enum enum_rst
        {
            RST_OK,
            CANNOT_MAKE=-1,
            NUM_CANNOT_0=-3,
            RES_NOT_ENOUGH=-10,
            ITEM_NOT_ENOUGH=-11
        }
    }

    internal struct STC_GAMECMD_MAKE_ITEM_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nNum3;
        public ulong nEventID4;
        /// <summary>
        /// nQueueID5 appears only in this make struct. The diamond and equipment make structs have
        /// no queue ID.
        /// </summary>
        public uint nQueueID5;
        public uint nTime6;
        public uint nIron7;
        public uint nOil8;
        public uint nSilicon9;
        public uint nGold10;
        public uint nCostItemUnitNum11;

        public enum enum_rst
        {
            RST_OK,
            CANNOT_MAKE=-1,
            RST_WAIT_QUEUE_FULL=-2,
            RES_NOT_ENOUGH=-10,
            ITEM_NOT_ENOUGH=-11
        }
    }

    /// <summary>
    /// Each of the notify and march-back structs that carry only nEventID1 has no result code, so
    /// receiving one is the whole content.
    /// </summary>
    internal struct STC_GAMECMD_MARCH_ADVANCE_NOTIFY_RESCUE_DEFEND_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_ADVANCE_NOTIFY_RESCUE_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_ASSIST_DEFENDER_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_BURIED_TREASURE_T
    {
        public byte bDestroyed1;
        public uint nDestroyReason2;
        /// <summary>
        /// nLootLen3 is an int stored apart from szLoot4. A default struct has szLoot4 null and
        /// nLootLen3 0.
        /// </summary>
        public int nLootLen3;
        public byte[] szLoot4;

        /// <summary>
        /// Named enum_rst but lists destroy reasons with implicit values 0, 1 and 2.
        /// nDestroyReason2 is uint, so comparing needs a cast, e.g. nDestroyReason2 ==
        /// (uint)enum_rst.destroy_reason_win.
        /// </summary>
        public enum enum_rst
        {
            destroy_reason_none,
            destroy_reason_win,
            destroy_reason_fail
        }
    }

    internal struct STC_GAMECMD_MARCH_BACK_CALL_BOSS_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_CUP_WAR_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_DIAMOND_ORE_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_PVP_T
    {
        public ulong nEventID1;
        /// <summary>
        /// A second ulong follows the event ID, so this is the only march-back struct with two
        /// fields.
        /// </summary>
        public ulong nAttackerID2;
    }

    internal struct STC_GAMECMD_MARCH_BACK_RESCUE_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_WORLDRES_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARCH_BACK_WORLD_BOSS_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// RES_TYPE_ERR is -1 and REQUIRE_RES_TYPE_ERR is -2 here, while the guild market enum
            /// uses -3 for REQUIRE_RES_TYPE_ERR.
            /// </summary>
            RES_TYPE_ERR=-1,
            REQUIRE_RES_TYPE_ERR=-2,
            BENEFIT_ERR=-3,
            TOOL_NOT_ENOUGH=-4,
            RES_SAME_TYPE=-5,
            DEL_RES_FAIL=-10
        }
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_BROWSE_T
    {
        public int nRst1;
        public uint nLeftToolNum2;
        public uint nTotalNum3;
        /// <summary>
        /// nNum4 is int beside a uint nTotalNum3, so comparisons between them widen to long.
        /// </summary>
        public int nNum4;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T
    {
        public int nRst1;
        public ulong nEventID2;

        public enum enum_rst
        {
            RST_OK,
            DEAL_NOT_EXISTS=-1
        }
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_GET_DEAL_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_GET_TRADE_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK
        }
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_SYSTEM_CANCEL_DEAL_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_TRADE_MARCH_NOTIFY_T
    {
        public ulong nEventID1;
        public uint nMarchType2;
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_TRADE_NOTIFY_T
    {
        public ulong nEventID1;
    }

    internal struct STC_GAMECMD_MARKET_RESOURCE_TRADE_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            DEAL_NOT_EXISTS=-1,
            TOOL_NOT_ENOUGH=-2,
            SELF_TRADE=-3,
            RES_NOT_ENOUGH=-10
        }
    }

    internal struct STC_GAMECMD_NEW_EQUIPMENT_T
    {
        /// <summary>
        /// nNum1 is int, while the other NEW_ structs declare nNum1 as uint.
        /// </summary>
        public int nNum1;
    }

    internal struct STC_GAMECMD_NEW_FINISHED_BUILDING_QUEST_T
    {
        public uint nNum1;
    }

    internal struct STC_GAMECMD_NEW_FINISHED_CHAR_QUEST_T
    {
        public uint nNum1;
    }

    internal struct STC_GAMECMD_NEW_FINISHED_DAILY_QUEST_T
    {
        public uint nNum1;
    }

    internal struct STC_GAMECMD_NEW_GUILD_POSITION_T
    {
        /// <summary>
        /// A single uint position value, with no result code.
        /// </summary>
        public uint nPosition1;
    }

    internal struct STC_GAMECMD_NEW_ITEM_T
    {
        public uint nNum1;
    }

    internal struct STC_GAMECMD_NEW_STATUS_T
    {
        public uint nNum1;
    }

    internal struct STC_GAMECMD_POSITION_MARK_ADD_RECORD_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            RST_FULL=-1,
            /// <summary>
            /// RST_PROMPT_TOO_LONG is -220 in both the add and delete enums, and -1 differs:
            /// RST_FULL here, RST_FAIL there.
            /// </summary>
            RST_PROMPT_TOO_LONG=-220
        }
    }

    internal struct STC_GAMECMD_POSITION_MARK_DEL_RECORD_T
    {
        public int nRst1;

        public enum enum_rst
        {
            RST_OK,
            RST_FAIL=-1,
            RST_PROMPT_TOO_LONG=-220
        }
    }

    internal struct STC_GAMECMD_POSITION_MARK_GET_RECORD_T
    {
        public int nRst1;
        public int nNum2;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// These codes (-200, -201) lie in a range no other enum in this file uses.
            /// </summary>
            RST_DB_ERR=-200,
            RST_SQL_ERR=-201
        }
    }

    internal struct STC_GAMECMD_READ_MAIL_ALL_T
    {
        public int nRst1;
        public uint nMailType2;

        public enum enum_rst
        {
            RST_OK,
            /// <summary>
            /// Matches the RST_ERR_TYPE value in the mail list struct, though the two enums are
            /// separate types.
            /// </summary>
            RST_ERR_TYPE=-1000
        }
    }

    internal struct STC_GAMECMD_READ_MAIL_T
    {
        public int nRst1;
        /// <summary>
        /// Carries the uint ID of a single mail, where the read-all struct carries a mail type.
        /// </summary>
        public uint nMailID2;

        public enum enum_rst
        {
            RST_OK
        }
    }
}

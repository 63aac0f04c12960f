/*
 * Declares plain value types for the results of game commands. Each struct may nest an enum_rst of
 * result codes, then lists its payload fields in an order marked by the trailing number on every
 * field and length constant. The structs do nothing beyond fixing names, widths and order, so
 * changing a field's type or position changes what the code that fills them must produce. Most
 * begin with an int nRst1 that is read against that struct's own enum_rst, where RST_OK is 0 and
 * every other member is negative. The same number can carry a different meaning in different
 * structs.
 */
using UnityEngine;
using System;
using DataAccess;
using GAMECMD;
using QueryStruct;

namespace GAMECMD
{
    #region stc


    /// <summary>
    /// nObjID2 is 64 bits wide and nID3 is 32, so the two IDs cannot be stored in one variable type
    /// without widening. The -20 and -21 codes match STC_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T, but
    /// each enum is its own type, so a value is cast to the enum of the struct it arrived in.
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER_T
    {
        /// <summary>
        /// nRst1 is a plain int, so comparing it needs a cast. For example, (enum_rst)(-21) gives
        /// RST_OBJ_LOCKED. An unlisted value such as -5 still casts without error, matches no
        /// member, and falls through to the default branch of a switch.
        /// </summary>
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_OBJ_NOT_EXIST = -20, // 对象不存在
            RST_OBJ_LOCKED = -21, // 对象已经被锁定
        }
        public int nRst1;
        public UInt64 nObjID2;
        public UInt32 nID3;
    }

    /// <summary>
    /// RST_NO_EVENT is -21 here but -1 in STC_GAMECMD_RECALL_ARMY_COLLECT_T below, so code handling
    /// both replies tests each against its own enum rather than one shared constant.
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_EVENT = -21, // 不存在该事件ID
        }
        public int nRst1;
        /// <summary>
        /// Coordinates are unsigned. A difference such as nPosX2 - otherX with otherX larger wraps
        /// to a value near 4,294,967,295 in unchecked code unless both are first cast to a signed
        /// type.
        /// </summary>
        public UInt32 nPosX2;
        public UInt32 nPosY3;
        public UInt64 nEventID4;
        public UInt32 nMarchTime5;
    }

    /// <summary>
    /// Same five-field layout and widths as the diamond-ore recall reply above. Here the position
    /// fields are named PosX2 and PosY3 without the n prefix, so code copying between the two
    /// structs maps those names by hand.
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_COLLECT_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_EVENT = -1, // 不存在该事件ID
        }
        public int nRst1;
        public UInt32 PosX2;
        public UInt32 PosY3;
        public UInt64 nEventID4;
        public UInt32 nMarchTime5;
    }

    /// <summary>
    /// Codes come in groups of ten: -10 and -11, -20 and -21, then -30.
    /// STC_GAMECMD_RETURN_ARMY_GLOBAL_MINE_T repeats all six members with the same values and adds
    /// -1 to -3. Neither struct carries an event ID, only the 32-bit nID2 and nPosition3.
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_IN_COMBAT = -10, // PVP战斗中，不能被召回
            RST_NOT_SELF_GUILD = -11, // 该矿不在自己联盟
            RST_NOT_EXISTS = -20, // 该矿已经不存在
            RST_ADD_ARMY_FAIL = -21, // 回城军队增加失败
            RST_INIT_ERR = -30, // 没有初始化
        }
        public int nRst1;
        public UInt32 nID2;
        public UInt32 nPosition3;
    }

    /// <summary>
    /// Carries no result code, only a 64-bit event ID and a 32-bit combat type. No enum in this
    /// file lists the values nCombatType2 can take, so any interpretation of it lives outside these
    /// declarations.
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_NOTIFY_T
    {
        public UInt64 nEventID1;
        public UInt32 nCombatType2;
    }

    /// <summary>
    /// Failure codes run -1 to -3, then jump to -10 and -11. Since RST_OK is the only non-negative
    /// member, a test of nRst1 &lt; 0 catches every listed failure, while exact values separate
    /// RST_RECALL_FAIL (-10) from the diamond shortage (-11).
    /// </summary>
    struct STC_GAMECMD_RECALL_ARMY_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_EVENT = -1, // 没有这个事件
            RST_NOT_ADVANCE = -2, // 不能提前召回
            RST_CANNOT_RECALL = -3, // 该事件的类型不可召回
            RST_RECALL_FAIL = -10, // 召回事件失败
            RST_DIAMOND_NOT_ENOUGH = -11, // 钻石不足
        }
        public int nRst1;
        public UInt64 nEventID2;
        public UInt32 nMarchTime3;
        public UInt32 nDiamond4;
    }

    /// <summary>
    /// No result code, only three unsigned counts. Each is capped at 4,294,967,295, so adding
    /// nAddedDiamond1 and nGiftDiamond2 near that limit wraps in unchecked code unless summed as
    /// UInt64.
    /// </summary>
    struct STC_GAMECMD_RECHARGE_DIAMOND_T
    {
        public UInt32 nAddedDiamond1;
        public UInt32 nGiftDiamond2;
        public UInt32 nVip3;
    }

    /// <summary>
    /// RST_DIAMOND_NOT_ENOUGH is -2 here, -3 in STC_GAMECMD_RESET_DAILY_QUEST_T and -11 in
    /// STC_GAMECMD_RECALL_ARMY_T. The name repeats across enums but the value does not.
    /// </summary>
    struct STC_GAMECMD_REFRESH_DAILY_QUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_REWARD_NOT_FETCH = -1, // 奖励未领取
            RST_DIAMOND_NOT_ENOUGH = -2, // 钻石不足
        }
        public int nRst1;
        public UInt32 nPrice2;
    }

    /// <summary>
    /// The failure member lacks the RST_ prefix, so a text search for RST_DIAMOND_NOT_ENOUGH misses
    /// it. Its value is -1, and nDiamond2 is unsigned.
    /// </summary>
    struct STC_GAMECMD_REFRESH_SHADOW_LIST_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            DIAMOND_NOT_ENOUGH = -1, // 钻石不足
        }
        public int nRst1;
        public UInt32 nDiamond2;
    }

    /// <summary>
    /// A single failure code, -1. nObjID2 is 64 bits and keeps the same width as the other object
    /// and account IDs in this file.
    /// </summary>
    struct STC_GAMECMD_REFUSE_FRIEND_APPLY_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_EVENT = -1, // 没有这个申请
        }
        public int nRst1;
        public UInt64 nObjID2;
    }

    /// <summary>
    /// Failures run -1 to -3 with no gaps. nAccountID2 is UInt64, matching the account IDs in the
    /// scout replies.
    /// </summary>
    struct STC_GAMECMD_REFUSE_JOIN_GUILD_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_MGR_NOT_IN_GUILD = -1, // 管理者没有加入联盟
            RST_EVENT_NOT_EXIST = -2, // 先关事件不存在
            RST_NO_RIGHT = -3, // 没有权限
        }
        public int nRst1;
        public UInt64 nAccountID2;
    }

    /// <summary>
    /// Only nRst1 is returned. Its codes fall in two bands, 0 to -21 and -10000 to -10003. A lookup
    /// table sized for small negatives would miss a value such as -10002, so mapping by range must
    /// cover both bands.
    /// </summary>
    struct STC_GAMECMD_REGISTER_ACCOUNT_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
            RST_NOT_EXIST = -1,		// 账号不存在
            RST_OLD_PASS_ERR = -10, // 旧密码错误
            RST_NAME_DUP = -20,      // 名字重复
            RST_REGISTER_FAIL = -21, // 注册失败

            RST_PASS_TOO_LONG = -10000,// 密码太长了
            RST_PASS_INVALID_LEN = -10001,// 密码长度不对

            RST_CONNECT_GS_FAIL = -10002,//连接GS失败
            RST_INVALID_NAME = -10003,//名称不合法
        }
        public int nRst1;
    }

    /// <summary>
    /// The four resource fields nIron7 to nGold10 use the same iron, oil, silicon, gold order as
    /// nIron9 to nGold12 in STC_GAMECMD_UPGRADE_ARMY_T and nIron11 to nGold14 in
    /// STC_GAMECMD_SCOUT_PLAYER_T. Code reading all three can share one ordering.
    /// </summary>
    struct STC_GAMECMD_RESEARCH_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_TECH = -1, // 科技不存在
            RST_UNIVERSITY_LEVEL = -2,	// 研究院等级不足
            RST_ALREADY_RESEARCH = -3,	// 研究的科技已经研究完毕
            RST_WAIT_QUEUE_FULL = -10, // 等待队列满
            RST_RES_NOT_ENOUGH = -20,	// 资源不够
        }
        public int nRst1;
        public UInt64 nEventID2;
        public UInt32 nQueueID3;
        public UInt32 nExcelID4;
        public UInt32 nLevel5;
        public UInt32 nTime6;
        public UInt32 nIron7;
        public UInt32 nOil8;
        public UInt32 nSilicon9;
        public UInt32 nGold10;
    }

    /// <summary>
    /// No result code. The struct holds two groups: nEventID1 with nExcelID2 and nLevel3, then an
    /// nNew group with its own 64-bit nNewEventID4. The new group puts queue and time before excel
    /// ID and level, so the two groups do not line up field for field.
    /// </summary>
    struct STC_GAMECMD_RESEARCH_TE_T
    {
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
        public UInt32 nLevel3;
        public UInt64 nNewEventID4;
        public UInt32 nNewQueueID5;
        public UInt32 nNewTime6;
        public UInt32 nNewExcelID7;
        public UInt32 nNewLevel8;
    }

    /// <summary>
    /// The enum declares -20 before -10. Declaration order does not affect values, so switch cases
    /// match on values, not on position. The three payload fields after nRst1 have the same names
    /// and types as in the victor-path and world-conquest resets.
    /// </summary>
    struct STC_GAMECMD_RESET_BURIED_TREASURE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_HAVE_LEFT_NUM = -1, // 还有剩余重新挖宝次数
            RST_NO_RESET_NUM = -2, // 没有重新挖宝次数
            RST_DIAMOND_NOT_ENOUGH = -20, // 钻石不够
            RST_ITEM_NOT_ENOUGH = -10, // 道具不足
            RST_RESET_FAIL = -11, // 添加重置挖宝次数失败
        }
        public int nRst1;
        /// <summary>
        /// A byte rather than a bool. A test written as == 1 and one written as != 0 give different
        /// answers if a value such as 2 is stored.
        /// </summary>
        public byte bUseDiamond2;
        public UInt32 nDiamond3;
        public UInt32 nNum4;
    }

    /// <summary>
    /// Failure codes run -1 to -4 without gaps, so a range check from -4 to -1 covers every listed
    /// failure.
    /// </summary>
    struct STC_GAMECMD_RESET_DAILY_QUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_REWARD_NOT_FETCH = -1, // 奖励未领取
            RST_FREE_TIMES_LEFT = -2, // 仍然有免费重置次数
            RST_DIAMOND_NOT_ENOUGH = -3, // 钻石不足
            RST_NO_RESET_TIMES_LEFT = -4, // 没有剩余重置次数
        }
        public int nRst1;
        public UInt32 nPrice2;
    }

    /// <summary>
    /// NO_RESET_NUM_LEFT and DIAMOND_NOT_ENOUGH carry no RST_ prefix. The jump from -1 to -10
    /// leaves -2 to -9 unnamed.
    /// </summary>
    struct STC_GAMECMD_RESET_ELITE_CHALLENGE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            NO_RESET_NUM_LEFT = -1, // 没剩余次数
            DIAMOND_NOT_ENOUGH = -10, // 钻石不足
        }
        public int nRst1;
        public UInt32 nDiamond2;
    }

    /// <summary>
    /// nNum3 is a signed int, while most counts in this file are UInt32. A value read from here
    /// into a UInt32 count needs an explicit cast, and a negative value would wrap under that cast.
    /// </summary>
    struct STC_GAMECMD_RESET_SKILL_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            DIAMOND_NOT_ENOUGH = -10, // 钻石不足
            ADD_ITEM_FAIL = -11, // 添加道具失败
        }
        public int nRst1;
        public UInt32 nDiamond2;
        public int nNum3;
    }

    /// <summary>
    /// Same payload as the buried-treasure reset. The enum holds -1, -2, -10 and -11 and has no -20
    /// member, so a -20 here matches no name.
    /// </summary>
    struct STC_GAMECMD_RESET_VICTOR_PATH_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            LEFT_NUM_NOT_0 = -1, // 还有剩余次数
            RESET_NUM_0 = -2, // 没有重置次数
            ITEM_NOT_ENOUGH = -10, // 道具不足
            RESET_FAIL = -11, // 添加重置次数失败
        }
        public int nRst1;
        public byte bUseDiamond2;
        public UInt32 nDiamond3;
        public UInt32 nNum4;
    }

    /// <summary>
    /// Members carry no notes. Their values line up one for one with
    /// STC_GAMECMD_RESET_VICTOR_PATH_T (-1, -2, -10, -11), but the enums are distinct types, so
    /// shared handling casts to each struct's own enum first.
    /// </summary>
    struct STC_GAMECMD_RESET_WORLD_CONQUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            HAVE_LEFT_NUM = -1,
            CANNOT_RESET = -2,
            RESET_ITEM_NOT_ENOUGH = -10,
            RESET_FAIL = -11,
        }
        public int nRst1;
        public byte bUseDiamond2;
        public UInt32 nDiamond3;
        public UInt32 nNum4;
    }

    /// <summary>
    /// Same codes as the recall reply at the top of this file. The 64-bit ID field is named
    /// nDefenderID2 here instead of nObjID2, so code reading both replies picks the field by
    /// struct.
    /// </summary>
    struct STC_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_OBJ_NOT_EXIST = -20, // 对象不存在
            RST_OBJ_LOCKED = -21, // 对象已经被锁定
        }
        public int nRst1;
        public UInt64 nDefenderID2;
        public UInt32 nID3;
    }

    /// <summary>
    /// Two pairs of members share the same note with different values: -2 and -11, and -3 and -20.
    /// A handler keyed on one value of a pair does not catch the other.
    /// </summary>
    struct STC_GAMECMD_RETURN_ARMY_GLOBAL_MINE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NOT_LEADER = -1, // 不是队长不能召回
            RST_NOT_SELF_GUILD_1 = -2, // 该矿不在自己联盟
            RST_NOT_EXISTS_1 = -3, // 该矿已经不存在
            RST_IN_COMBAT = -10, // PVP战斗中，不能被召回
            RST_NOT_SELF_GUILD = -11, // 该矿不在自己联盟
            RST_NOT_EXISTS = -20, // 该矿已经不存在
            RST_ADD_ARMY_FAIL = -21, // 回城军队增加失败
            RST_INIT_ERR = -30, // 没有初始化
        }
        public int nRst1;
        public UInt32 nID2;
        public UInt32 nPosition3;
    }

    /// <summary>
    /// Public and marked Serializable, unlike most structs here. Len9 and Len12 are const, so they
    /// are static, take no instance storage and are never part of a serialized instance. Each holds
    /// 32 and is declared just before the array it accompanies. The trailing numbers count these
    /// constants too, so positions run nAccountID8, Len9, szName10 and on to nNum14.
    /// </summary>
    [System.Serializable]
    public struct STC_GAMECMD_SCOUT_DIAMOND_ORE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            OBJ_NOT_EXIST = -1, // 对象不存在
            GOLD_NOT_ENOUGH = -2, // 金钱不足
        }
        public int nRst1;
        public UInt32 nGoldCost2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public UInt32 nLevel5;
        public UInt32 nItemNum6;
        public UInt32 nCapacity7;
        public UInt64 nAccountID8;
        public const int Len9 = 32;
        /// <summary>
        /// Arrays are reference fields, so a default instance has szName10 and szGuildName13 as
        /// null, and nothing here sizes them to Len9 or Len12. Copying the struct copies the
        /// references, so two copies share one array and a write through either is seen by both.
        /// </summary>
        public byte[] szName10;
        public UInt32 nPlayerLevel11;
        public const int Len12 = 32;
        public byte[] szGuildName13;
        public int nNum14;
    }

    /// <summary>
    /// Holds three byte arrays, each preceded by a const of 32. It also has two lone byte fields
    /// between UInt32 fields. Field types and order here fix what any code reading or writing an
    /// instance must follow.
    /// </summary>
    [System.Serializable]
    public struct STC_GAMECMD_SCOUT_PLAYER_T
    {
        /// <summary>
        /// Values start at 1, so default(city_status_rst) is 0 and matches none of the three
        /// members. No field in this struct is declared with this enum type.
        /// </summary>
        public enum city_status_rst
        {
            defender_type_self = 1,
            defender_type_assist = 2,
            defender_type_occupier = 3,
        };
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            OBJ_NOT_EXIST = -1, // 对象不存在
            GOLD_NOT_ENOUGH = -2, // 金钱不足
            OBJ_CANNOT_SCOUT = -3, // 对象不能被侦查
        }
        public int nRst1;
        public UInt32 nGoldCost2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public UInt64 nAccountID5;
        public const int Len6 = 32;
        public byte[] szName7;
        public UInt32 nLevel8;
        public const int Len9 = 32;
        public byte[] szGuildName10;
        public UInt32 nIron11;
        public UInt32 nOil12;
        public UInt32 nSilicon13;
        public UInt32 nGold14;
        public byte OpenHolyGrailWar15;
        public UInt32 nHolyGrailNum16;
        public byte bAssistDefender17;
        public const int Len18 = 32;
        /// <summary>
        /// A third array reference, null on a default instance like szName7 and szGuildName10.
        /// Length 32 comes only from Len18, which the struct itself never applies.
        /// </summary>
        public byte[] szObjName19;
        public int nNum20;
    }

    /// <summary>
    /// Shares its opening with the diamond-ore scout reply: result, gold cost, X, Y. It also shares
    /// nAccountID8, the two 32-length constants and arrays at positions 9, 10, 12 and 13, and
    /// nNum14. Only fields 5 to 7 and the name of field 11 differ.
    /// </summary>
    [System.Serializable]
    public struct STC_GAMECMD_SCOUT_WORLDRES_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            OBJ_NOT_EXIST = -1, // 对象不存在
            GOLD_NOT_ENOUGH = -2, // 金钱不足
        }
        public int nRst1;
        public UInt32 nGoldCost2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public UInt32 nResType5;
        public UInt32 nResLevel6;
        public UInt32 nResNum7;
        public UInt64 nAccountID8;
        public const int Len9 = 32;
        public byte[] szName10;
        public UInt32 nLevel11;
        public const int Len12 = 32;
        public byte[] szGuildName13;
        public int nNum14;
    }

    /// <summary>
    /// The enum holds only RST_OK. Any nonzero nRst1 falls outside the enum, and a switch over it
    /// reaches only its default branch.
    /// </summary>
    struct STC_GAMECMD_SEARCH_GUILD_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
        }
        public int nRst1;
        public int nNum2;
    }

    /// <summary>
    /// RST_INTRO_TOO_LONG has no note and sits far from -1 at -220. The reply carries nothing but
    /// the code.
    /// </summary>
    struct STC_GAMECMD_SET_GUILD_INTRO_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
            RST_NO_RIGHT = -1,			// 没有权限
            RST_INTRO_TOO_LONG = -220,
        }
        public int nRst1;
    }

    /// <summary>
    /// The last member has no trailing comma, so appending a new member requires adding one.
    /// nMemberID2 is 64 bits and nPosition3 is 32.
    /// </summary>
    struct STC_GAMECMD_SET_GUILD_POSITION_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
            RST_NO_RIGHT = -1,			// 没有权限
            RST_NO_POSITION = -2,			// 没有这个职位
            RST_FULL = -3			// 副团长已满
        }
        public int nRst1;
        public UInt64 nMemberID2;
        public UInt32 nPosition3;
    }

    /// <summary>
    /// Byte is the System alias of byte, so bIsRechageGuildAward2 has the same one-byte width as
    /// the other flag fields here.
    /// </summary>
    struct STC_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
        }
        public int nRst1;
        public Byte bIsRechageGuildAward2;
    }

    /// <summary>
    /// Like the guild search reply, only RST_OK is named, so any nonzero result matches no member.
    /// </summary>
    struct STC_GAMECMD_SET_VIP_DISPLAY_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
        }
        public int nRst1;
    }

    /// <summary>
    /// Not one of the START_COMBAT replies and has no -200 member. Failures run -1 to -3 and -10 to
    /// -11.
    /// </summary>
    struct STC_GAMECMD_START_BURIED_TREASURE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NOT_LEADER = -1, // 不是队长
            RST_INSTANCE_START = -2, // 副本已经开始
            RST_PLAYER_NOT_READY = -3, // 有玩家没有准备好
            RST_CHANGE_INSTANCE_STATUS = -10, // 改变副本状态失败
            RST_GEN_LEVEL_FAIL = -11, // 生成关卡信息失败
        }
        public int nRst1;
    }

    /// <summary>
    /// -200 appears as RST_COST_ENERGY_FAIL in every START_COMBAT enum in this file. In contrast,
    /// -10 here means ADD_TE_ERR, while most START_COMBAT enums use -10 for the army shortage.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_ARENA_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NOT_UPLOAD = -1, // 没有上传军队
            RST_NO_LEFT_NUM = -2, // 没有剩余挑战次数了
            RST_IN_CD = -3, // 还在CD时间内
            RST_NOT_IN_FIGHT_LIST = -4, // 没有在挑战列表里面
            RST_ADD_TE_ERR = -10, // 增加事件失败
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// No member is defined for -5 or -9, so those values cast to enum_rst match no name. -99 is
    /// shared with several other START_COMBAT enums as the occupied-city code.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_ASSIST_DEFENDER_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有摆军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 摆放军队的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_OBJ_NOT_SAME_GUILD = -6, // 对象不在同盟内
            RST_SELF = -7, // 不能援助自己 
            RST_DEFENDER_FULL = -8, // 该城池最多3个援兵
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_SELF_CANNOT_ASSIST = -20, // 自己不能援助
            RST_OBJ_CANNOT_ASSIST = -21, // 对象不能援助
            RST_CITY_OCCUPIED = -99, // 城池被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// RST_ADD_TE_1 (-12) has no note. nObjID2 is the only payload beside the result.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_BURIED_TREASURE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NOT_LEADER = -1, // 不是队长
            RST_INSTANCE_STATUS = -2, // 副本状态不对
            RST_OBJ_NOT_IN_TEAM = -3, // 对象不在队伍内
            RST_NO_ARMY_LEFT = -4, // 已经没有军队了
            RST_CHG_INSTANCE_STATUS = -10, // 改变副本状态失败
            RST_ADD_TE = -11, // 增加事件失败
            RST_ADD_TE_1 = -12,
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt64 nObjID2;
    }

    /// <summary>
    /// The CITY_OCCUPIED code is -99 and the energy code -200, as in the other march-based
    /// START_COMBAT replies. nMarchTime2 is the only payload.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_CALL_BOSS_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_NO_GUILD = -5, // 没有加入联盟
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
    }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// Unlike most START_COMBAT replies, it has no nMarchTime2. Its -1 and -2 codes are swapped
    /// relative to CALL_BOSS: object missing is -1 here and -2 there.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_COUNTER_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_OBJ_NOT_EXIST = -1, // 对象不存在
            RST_NO_ARMY = -2, // 没有军队
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_ASSIT_NOT_EXISTS = -4, // 援军begin不存在
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_LOCK_ASSIST_FAIL = -11, // 试图锁定援军begin失败
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// Same codes and the same nMarchTime2 field as the world-boss reply, with -99 and -200 at
    /// their usual places in these enums.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_CUP_WAR_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// -98 here names a besieged node. The same -98 names a different case in the PVP and rescue
    /// replies, so values between -98 and -101 need the struct's own enum to read.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_DIAMOND_ORE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_ACTIVITY_NOT_VALID = -5, // 活动结束
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_NODE_BESIEGED = -98, // 城市被围困
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// RST_NO_LEVEL is -1, -2 is unnamed, and the list continues at -3.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_ELITECHALLENGE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_LEVEL = -1, // 没开启
            RST_NO_LEFT_NUM = -3, // 没剩余次数了
            RST_NEED_ARMY = -4, // 军队数量不对
            RST_ERR_POSITION = -5, // 军队位置错误
            RST_NOT_IN_GUILD = -6, // 不在联盟内
            RST_ARMY_NOT_ENOUGH = -10, // 军队数量不足
            RST_ADD_TE_ERR = -11, // 增加事件失败
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// Order differs from the PVP-style enums: army shortage stays at -10, but -4 to -6 cover army
    /// and queue checks here, where others use -1 to -4.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_GLOBAL_MINE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_ACTIVITY_CLOSED = -1, // 活动关闭了
            RST_NO_GUILD = -2, // 没有联盟
            RST_IN_SAME_GUILD = -3, // 在同一个联盟内
            RST_NO_ARMY = -4, // 没有军队
            RST_ERR_ARMY_POSITION = -5, // 军队位置错误
            RST_MARCH_QUEUE_FULL = -6, // 行军队列已满
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_ADD_EVENT_ERR_1 = -11, // 增加事件失败
            RST_ADD_EVENT_ERR_2 = -12, // 增加事件失败
            RST_GUILD_HAVE_MINE = -20, // 联盟已经有一个矿了
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// The largest START_COMBAT enum. It adds -100 and -101 beyond the usual -99, and -98 here
    /// names a different case than in the worldres reply.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_PVP_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_OBJ_IN_PROTECT = -5, // 对象在保护中
            RST_CAN_NOT_ATTACK_GUILD = -6, // 对象守护联盟不能攻打
            RST_OBJ_OCCUPIED_BY_SELF = -8, // 对象被自己占领，不能攻击
            RST_OBJ_OCCUPIED_BY_ALLY = -9, // 对象被盟友占领，不能攻击
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_CANNOT_ATTACK_OCCUPIER = -98, // 不能攻打占领方
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_SAME_IP = -100, // 相同IP
            RST_SAME_DEVICE_ID = -101, // 相同设备ID
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// -2 and -3 differ from PVP: occupier missing is -2 and object missing is -3, so the object
    /// code cannot be read with PVP's value.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_RESCUE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OCCUPIER_NOT_EXISTS = -2, // 占领方不存在
            RST_OBJ_NOT_EXIST = -3, // 对象不存在
            RST_ERR_ARMY_POSITION = -4, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -5, // 行军队列已满
            RST_OBJ_NOT_SAME_GUILD = -6, // 对象不在同盟内
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_CITY_BESIEGE = -98, // 城市被围
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// Public and Serializable, but holds only nRst1, so there are no arrays or constants to watch
    /// for.
    /// </summary>
    [System.Serializable]
    public struct STC_GAMECMD_START_COMBAT_VICTORPATH_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_LEVEL = -1, // 没开启
            RST_CANNOT_ATTACK = -2, // 对象不能攻击
            RST_NO_LEFT_NUM = -3, // 没剩余次数了
            RST_NEED_ARMY = -4, // 军队数量不对
            RST_ERR_POSITION = -5, // 军队位置错误
            RST_ARMY_NOT_ENOUGH = -10, // 军队数量不足
            RST_ADD_TE_ERR = -11, // 增加事件失败
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
    }

    /// <summary>
    /// Army shortage is -20 here rather than -10, because -10 to -12 are taken by lock, event and
    /// team-creation failures. nShadowID2 is 64 bits and nHireDiamond3 is 32.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_WORLDCONQUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_ERR_STATUS = -1, // 活动状态不对
            RST_LEFT_RETRY_TIMES = -2, // 剩余重试次数不足
            RST_NEED_ARMY = -3, // 没有军队
            RST_ERR_POSITION = -4, // 军队摆放的位置不对
            RST_NEED_CREATE_FIRST = -5, // 需要先创建队伍
            RST_ERR_STAGE = -6, // 不在当前阶段
            RST_LOCK_FAIL = -10, // 锁定失败
            RST_ADD_TE_ERR = -11, // 增加事件失败
            RST_CREATE_FAIL = -12, // 创建队伍失败
            RST_ARMY_NOT_ENOUGH = -20, // 军队不足
            RST_HIRE_SHADOW_FAIL = -21, // 召唤分身出错
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt64 nShadowID2;
        public UInt32 nHireDiamond3;
    }

    /// <summary>
    /// Identical in codes and fields to the diamond-ore combat reply except for the missing -5
    /// member.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_WORLDRES_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_NODE_BESIEGED = -98, // 城市被围困
            RST_CITY_OCCUPIED = -99, // 城池正被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// Same members and values as the cup-war reply, so both can share a handler once each is cast
    /// to its own enum.
    /// </summary>
    struct STC_GAMECMD_START_COMBAT_WORLD_BOSS_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有军队
            RST_OBJ_NOT_EXIST = -2, // 对象不存在
            RST_ERR_ARMY_POSITION = -3, // 军队摆放的位置不对
            RST_MARCH_QUEUE_FULL = -4, // 行军队列已满
            RST_ARMY_NOT_ENOUGH = -10, // 军队不足
            RST_CITY_OCCUPIED = -99, // 城池被占领
            RST_COST_ENERGY_FAIL = -200, // 消耗体力失败
        }
        public int nRst1;
        public UInt32 nMarchTime2;
    }

    /// <summary>
    /// No result code: a 64-bit event ID followed by a 32-bit nExcelID2.
    /// </summary>
    struct STC_GAMECMD_STATUS_TE_T
    {
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
    }

    /// <summary>
    /// ADD_BILL_ERR (-1) is the only failure, and the code is the whole payload.
    /// </summary>
    struct STC_GAMECMD_STORE_BILL_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
            ADD_BILL_ERR = -1,			// 添加账单失败
        }
        public int nRst1;
    }

    /// <summary>
    /// Fields run event ID, then excel ID, level and count. All counts are unsigned 32-bit.
    /// </summary>
    struct STC_GAMECMD_TE_HATCH_ARMY_T
    {
        public enum enum_rst
        {
            RST_OK = 0,				// 没有错误
        }
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
        public UInt32 nLevel3;
        public UInt32 nNum4;
    }

    /// <summary>
    /// No result code: an event ID and an unsigned count.
    /// </summary>
    struct STC_GAMECMD_TE_MAKE_DIAMOND_T
    {
        public UInt64 nEventID1;
        public UInt32 nNum2;
    }

    /// <summary>
    /// Event ID, excel ID and count. This shape repeats as the first three fields of
    /// STC_GAMECMD_TE_MAKE_ITEM_T.
    /// </summary>
    struct STC_GAMECMD_TE_MAKE_EQUIPMENT_T
    {
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
    }

    /// <summary>
    /// Two groups again: the first three fields, then an nNew group. In that group the queue ID
    /// comes first and the 64-bit nNewEventID7 comes before nNewTime8.
    /// </summary>
    struct STC_GAMECMD_TE_MAKE_ITEM_T
    {
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public UInt32 nNewQueueID4;
        public UInt32 nNewExcelID5;
        public UInt32 nNewNum6;
        public UInt64 nNewEventID7;
        public UInt32 nNewTime8;
    }

    /// <summary>
    /// nItemUnitNum3 is a signed int while the two diamond totals are UInt32, so mixing them in
    /// arithmetic needs a cast.
    /// </summary>
    struct STC_GAMECMD_TOTAL_RECHARGE_AWARD_T
    {
        public UInt32 nTotalDiamond1;
        public UInt32 nAwardDiamond2;
        public int nItemUnitNum3;
    }

    /// <summary>
    /// The nNew group is the longest here, nNewQueueID5 through nNewTime11, and nAutoID12 closes
    /// the struct after it.
    /// </summary>
    struct STC_GAMECMD_TRAIN_ARMY_TE_T
    {
        public UInt64 nEventID1;
        public UInt32 nExcelID2;
        public UInt32 nLevel3;
        public UInt32 nNum4;
        public UInt32 nNewQueueID5;
        public UInt32 nNewType6;
        public UInt32 nNewExcelID7;
        public UInt32 nNewLevel8;
        public UInt32 nNewNum9;
        public UInt64 nNewEventID10;
        public UInt32 nNewTime11;
        public UInt32 nAutoID12;
    }

    /// <summary>
    /// Two 32-bit IDs, nAutoID2 and nDstExcelID3, precede the cost. The -1 to -4 codes cover the
    /// source and destination checks, and -10 covers the diamond shortage.
    /// </summary>
    struct STC_GAMECMD_TRANSFER_RESOURCE_BUILDING_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            DST_NOT_RESOURCE = -1, // 目标位置的建筑不存在，或者不是资源建筑
            BUILDING_NOT_EXISTS = -2, // 建筑ID不存在
            SRC_NOT_RESOURCE = -3, // 源建筑不是资源建筑类型
            DST_SRC_SAME = -4, // 目标建筑类型与源建筑类型一样
            DIAMOND_NOT_ENOUGH = -10, // 钻石不足
        }
        public int nRst1;
        public UInt32 nAutoID2;
        public UInt32 nDstExcelID3;
        public UInt32 nDiamond4;
    }

    /// <summary>
    /// A single failure code, -1. The code is the whole payload.
    /// </summary>
    struct STC_GAMECMD_UNEQUIP_EQUIPMENT_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_EQUIP = -1, // 没有装备
        }
        public int nRst1;
    }

    /// <summary>
    /// nFromLevel3 and nToLevel4 are separate unsigned fields, so a level difference computed from
    /// them wraps in unchecked code if the source level is the larger one.
    /// </summary>
    struct STC_GAMECMD_UPGRADE_ARMY_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_ARMY_LEVEL_ERR = -1, // 军队不是最高等级
            RST_BARRACK_LEVEL = -2, // 兵营不是最高等级
            RST_SRC_ARMY_NUM = -3, // 源军队数量不够
            RST_WAIT_QUEUE_FULL = -4, // 等待队列已满
            RST_RES = -10, // 资源不足
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nFromLevel3;
        public UInt32 nToLevel4;
        public UInt32 nNum5;
        public UInt64 nEventID6;
        public UInt32 nQueueID7;
        public UInt32 nUseTime8;
        public UInt32 nIron9;
        public UInt32 nOil10;
        public UInt32 nSilicon11;
        public UInt32 nGold12;
        public UInt32 nAutoID13;
    }

    /// <summary>
    /// The -10 and -20 codes match the research reply. nCostItemUnitNum6 is signed while the other
    /// counts are UInt32.
    /// </summary>
    struct STC_GAMECMD_UPGRADE_MAGIC_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_TECH = -1, // 科技不存在
            RST_CASTLE_LEVEL = -2, // 城堡等级不足
            RST_ALREADY_RESEARCH = -3, // 研究的科技已经研究完毕
            RST_TE_QUEUE_FULL = -10, // 等待队列满
            RST_RES_NOT_ENOUGH = -20, // 资源不够
        }
        public int nRst1;
        public UInt64 nEventID2;
        public UInt32 nExcelID3;
        public UInt32 nLevel4;
        public UInt32 nTime5;
        public int nCostItemUnitNum6;
    }

    /// <summary>
    /// bUseDiamond4, nDiamond5 and nNum6 follow the same byte-then-two-UInt32 pattern as the reset
    /// replies, but sit after the excel ID and level fields here.
    /// </summary>
    struct STC_GAMECMD_UPGRADE_SKILL_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_SKILL_TOP = -1, // 技能等级满了
            RST_NO_ITEM = -2, // 没有学习书
            RST_CHAR_LEVEL_LOW = -3, // 角色等级比技能等级-1小
            RST_LACK_DIAMOND = -20, // 钻石不足
            RST_LACK_ITEM = -21, // 道具不足
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nLevel3;
        public byte bUseDiamond4;
        public UInt32 nDiamond5;
        public UInt32 nNum6;
    }

    /// <summary>
    /// Failures run -1 to -4 without gaps, and nRst1 is the only field.
    /// </summary>
    struct STC_GAMECMD_UPLOAD_ARENA_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_NO_ARMY = -1, // 没有摆军队
            RST_POS_TOO_MANY = -2, // 摆放站位总数不对
            RST_ERR_POSITION = -3, // 站位不对
            RST_ARMY_NOT_ENOUGH = -4, // 军队数量不足
        }
        public int nRst1;
    }

    /// <summary>
    /// nNewForce2 and nNewTotalForce3 are both UInt32, so their sum can wrap in unchecked code near
    /// the UInt32 limit.
    /// </summary>
    struct STC_GAMECMD_UPLOAD_SHADOW_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ARMY_POS_EMPTY = -1, // 军队布阵不能为空
            ARMY_POS_TOO_MANY = -2, // 布阵太多
            ARMY_POS_ERR = -3, // 布阵位置不对
            ARMY_FORCE_LOW = -4, // 军队战力值不足
        }
        public int nRst1;
        public UInt32 nNewForce2;
        public UInt32 nNewTotalForce3;
    }

    /// <summary>
    /// Codes span three bands: -1, then -10 to -12 and -20 to -21, then -1010 and -1011. Two
    /// members share the already-used note at -10 and -1010, so a handler keyed on one misses the
    /// other.
    /// </summary>
    struct STC_GAMECMD_USE_CARD_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            RST_CHECK_ERROR = -1, // 检测不通过
            RST_ALREADY_USED = -10, // 已经使用过了
            RST_TYPE_NOT_EXISTS = -11, // 类型不存在
            RST_ALREADY_USED_1 = -12, // 已经使用过类似的了
            RST_ACCOUNT_USED_FULL = -20, // 账号已经使用满了，不能再用了
            RST_CHAR_USED_FULL = -21, // 角色使用满了，不能再使用了
            RST_ALREADY_USED_2 = -1010, // 已经使用过了
            RST_ADD_MAIL_FAIL = -1011, // 增加邮件失败
        }
        public int nRst1;
    }

    /// <summary>
    /// nEventID4 is the only 64-bit field. The byte bBuyFirst7 sits between UInt32 fields, and
    /// nTEType5 has no enum in this file.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_ACCELERATE_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            NO_NEED_ACCE = -3, // 不需要加速
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            RST_LACK_DIAMOND = -20, // 钻石不足
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public UInt64 nEventID4;
        public UInt32 nTEType5;
        public UInt32 nTime6;
        public byte bBuyFirst7;
        public UInt32 nDiamond8;
    }

    /// <summary>
    /// The item codes -1, -2, -10 and -11 match the box reply. nExcelID2 and nNum3 follow the
    /// result.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_ARMY_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            ADD_ARMY_FAIL = -11, // 增加军队失败
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
    }

    /// <summary>
    /// Adds -3 and -12 to the plain army-item codes. nExtCostItemUnitNum4 is signed.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_ARMY_WITH_COST_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_CFG_ERR = -3, // 道具Lua配置有问题
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            ADD_ARMY_FAIL = -11, // 增加军队失败
            EXT_COST_ITEM_NUM_NOT_ENOUGH = -12, // 额外使用道具不存在或者数量不足
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public int nExtCostItemUnitNum4;
    }

    /// <summary>
    /// Two unit counts follow the item fields. ADD_EQUIP_FAIL (-12) is the code not shared with the
    /// plain box reply.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_BOX_RAND_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_CFG_ERR = -3, // 道具Lua配置有问题
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            ADD_ITEM_FAIL = -11, // 增加道具失败
            ADD_EQUIP_FAIL = -12, // 增加装备失败
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public UInt32 nItemUnitNum4;
        public UInt32 nEquipUnitNum5;
    }

    /// <summary>
    /// Same layout as the random-box reply minus nEquipUnitNum5 and the -3 and -12 codes.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_BOX_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            ADD_ITEM_FAIL = -11, // 增加道具失败
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public UInt32 nItemUnitNum4;
    }

    /// <summary>
    /// BUY_FAIL is -20. The byte bBuyFirst4 precedes the diamond count, as in the exp reply.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_ENERGY_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            BUY_FAIL = -20, // 购买体力失败
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public byte bBuyFirst4;
        public UInt32 nDiamond5;
    }

    /// <summary>
    /// Same fields as the energy reply, but the enum has no -20 member.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_EXP_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nNum3;
        public byte bBuyFirst4;
        public UInt32 nDiamond5;
    }

    /// <summary>
    /// -99 here names the occupied-city case, as in several START_COMBAT enums. nPosX3 and nPosY4
    /// are unsigned, like the other coordinates in this file.
    /// </summary>
    struct STC_GAMECMD_USE_ITEM_MOVE_RAND_T
    {
        public enum enum_rst
        {
            RST_OK = 0, // 成功
            ITEM_NOT_EXIST = -1, // 道具不存在
            ITEM_TYPE_ERR = -2, // 道具属性不对
            NO_AVAIL_POS = -3, // 没有可用位置
            ITEM_NUM_NOT_ENOUGH = -10, // 道具不足
            RST_CITY_OCCUPIED = -99, // 城池正被占领
        }
        public int nRst1;
        public UInt32 nExcelID2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
    }
    #endregion
}

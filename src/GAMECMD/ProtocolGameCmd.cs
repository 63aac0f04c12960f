/*
 * Declares plain value-type records with public fields and no methods, so nothing here reads,
 * writes or checks data itself. Some records start with a byte nCmd1. Others hold a signed int
 * nRst1 with a nested enum_rst that names its codes. The rest are element records such as rank
 * entries, city entries and timed units. Text is held in byte arrays rather than strings, mostly
 * with an int constant declared beside them. Arrays are references, so a default struct holds null
 * in each one, and copying a struct shares the same array rather than duplicating it.
 */
namespace GAMECMD
{
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly, unlike the records marked public
    /// below. Its three byte arrays must be allocated before they are written, because a new
    /// instance leaves them null.
    /// </summary>
    struct TTY_CLIENT_LPGAMEPLAY_CREATEACCOUNT_T
    {
        public byte nCmd1;
        /// <summary>
        /// A const in a struct takes no space in instances and is read through the type name, as
        /// TTY_CLIENT_LPGAMEPLAY_CREATEACCOUNT_T.len2.
        /// </summary>
        public const int len2 = 32;
        public byte[] szAccountName3;
        /// <summary>
        /// Set to 33, one more than len2, so the two constants cannot be swapped for each other.
        /// </summary>
        public const int len4 = 33;
        public byte[] szPass5;
        public const int len6 = 64;
        public byte[] szDeviceID7;
        public uint nDeviceType8;
        public byte bUseRandomName9;
        public int nAppID10;
    };

    struct TTY_CLIENT_LPGAMEPLAY_CREATECHAR_T
    {
        public byte nCmd1;
        public const int szNameLen2 = 32;
        public byte[] szName3;
        public uint nHeadID4;
    }

    struct TTY_CLIENT_LPGAMEPLAY_LOGIN_BY_DEVICEID_T
    {
        public byte nCmd1;
        public const int Len2 = 64;
        public byte[] szDeviceID3;
        public uint nDeviceType4;
        public uint nAppID5;
    };

    /// <summary>
    /// Holds only the command byte and no payload.
    /// </summary>
    struct TTY_CLIENT_LPGAMEPLAY_LOGOUT_T
    {
        public byte nCmd1;
    };

    struct STC_GAMECMD_USE_ITEM_MOVE_T
    {
        /// <summary>
        /// Signed so that it can hold the negative codes of enum_rst. To compare, cast the enum:
        /// nRst1 == (int)enum_rst.NO_AVAIL_POS tests for -3.
        /// </summary>
        public int nRst1;
        public uint nExcelID2;
        public uint nPosX3;
        public uint nPosY4;
        public byte bBuyFirst5;
        public uint nDiamond6;
        /// <summary>
        /// The codes are not contiguous: -1 to -3, then -10 and -99. A value such as -4 therefore
        /// names no member.
        /// </summary>
        public enum enum_rst{
			RST_OK               =            0,
			ITEM_NOT_EXIST       =           -1,
			ITEM_TYPE_ERR        =           -2,
			NO_AVAIL_POS         =           -3,
			ITEM_NUM_NOT_ENOUGH  =          -10,
			RST_CITY_OCCUPIED    =          -99
		};
    };

    struct STC_GAMECMD_USE_ITEM_RESOURCE_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nNum3;
        public byte bBuyFirst4;
        public uint nDiamond5;
        /// <summary>
        /// A separate nested type from the one in STC_GAMECMD_USE_ITEM_MOVE_T, even where names and
        /// numbers match. It adds RST_LACK_DIAMOND (-20) and has neither NO_AVAIL_POS nor
        /// RST_CITY_OCCUPIED.
        /// </summary>
        public enum enum_rst{
			RST_OK               =            0,
			ITEM_NOT_EXIST       =           -1,
			ITEM_TYPE_ERR        =           -2,
			ITEM_NUM_NOT_ENOUGH  =          -10,
			RST_LACK_DIAMOND     =          -20
		};
    };

    struct STC_GAMECMD_USE_ITEM_STATUS_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nNum3;
        public byte bBuyFirst4;
        public uint nDiamond5;
        /// <summary>
        /// This is the only field beyond those of STC_GAMECMD_USE_ITEM_RESOURCE_T, and the two
        /// enum_rst lists hold the same codes.
        /// </summary>
        public uint nStatusUnitNum6;
        public enum enum_rst{
			RST_OK               =            0,
			ITEM_NOT_EXIST       =           -1,
			ITEM_TYPE_ERR        =           -2,
			ITEM_NUM_NOT_ENOUGH  =          -10,
			RST_LACK_DIAMOND     =          -20
		};
    };

    struct STC_GAMECMD_WATER_WISH_TREE_T
    {
        public int nRst1;
        public ulong nObjID2;
        /// <summary>
        /// The failure codes run -1 to -4 with no gaps, and success is 0.
        /// </summary>
        public enum enum_rst{
			RST_OK           =            0,
			ALREADY_RIPE     =           -1,
			BEGIN_RIPEN      =           -2,
			WATER_IN_CD      =           -3,
			ALREADY_WATERED  =           -4
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T
    {
        public int nRst1;
        /// <summary>
        /// Signed int here, while the matching count in
        /// STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T is uint.
        /// </summary>
        public int nNum2;
        /// <summary>
        /// RST_OK is the only name, so any nonzero nRst1 has no member in this enum.
        /// </summary>
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T
    {
        public int nRst1;
        public uint nNum2;
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_GET_CITY_T
    {
        public int nRst1;
        /// <summary>
        /// Carries only the result code.
        /// </summary>
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    struct STC_GAMECMD_WORLD_BOSS_GET_STATUS_T
    {
        public int nRst1;
        public uint nScore2;
        public uint nEndLeftTime3;
        public enum enum_rst{
			RST_OK  =  0
		};
    };

    /// <summary>
    /// Public, so it can appear in public signatures, which the internal records cannot.
    /// </summary>
    public struct ShadowUnit
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        public byte[] szName3;
        public uint nLevel4;
        public uint nArmyForce5;
        public uint nHeadID6;
    };

    public struct WorldBossRankPlayer
    {
        public uint nRank1;
        public ulong nCharID2;
        public uint nScore3;
        public const int Len4 = 32;
        public byte[] szName5;
        public const int Len6 = 32;
        public byte[] szGuildName7;
    };

    public struct WorldBossCityListUnit
    {
        /// <summary>
        /// Set to 33, while the other name constants in these rank records are 32.
        /// </summary>
        public const int Len1 = 33;
        public byte[] szName2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nLevel5;
        public uint nArmyForce6;
        public uint nTotalArmyForce7;
    };

    /// <summary>
    /// Same fields as WorldBossCityListUnit plus nCombatArmyUnitNum8. The two are unrelated types
    /// with no conversion between them.
    /// </summary>
    public struct WorldBossCityDetail
    {
        public const int Len1 = 33;
        public byte[] szName2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nLevel5;
        public uint nArmyForce6;
        public uint nTotalArmyForce7;
        public uint nCombatArmyUnitNum8;
    };

    public struct WorldBossCityRankGuild
    {
        public uint nRank1;
        public ulong nGuildID2;
        public uint nScore3;
        public const int Len4 = 32;
        public byte[] szName5;
        public uint Bonus6;
    };

    public struct WorldBossCityRankGuildMember
    {
        public ulong nCharID1;
        public uint nScore2;
        public const int Len3 = 32;
        public byte[] szName4;
    };

    /// <summary>
    /// szText4 has no length constant beside it, and nothing here keeps nTextLen3 equal to
    /// szText4.Length. Whoever fills one field must set the other to match.
    /// </summary>
    struct STC_GAMECMD_WORLD_NOTIFY_T
    {
        public uint nChatID1;
        public uint nTime2;
        public int nTextLen3;
        public byte[] szText4;
    };

    public struct SkillUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
    };

    /// <summary>
    /// nLeftTime2 is a signed int, while StatusUnit uses uint for its left time.
    /// </summary>
    struct SystemStatus
    {
        public uint nExcelID1;
        public int nLeftTime2;
    };

    public struct StatusUnit
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLeftTime3;
    };

    struct STC_UPGRADE_MAGIC_TE_NOTIFY_T
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLevel3;
    };

    /// <summary>
    /// bProtected8, bOccupied11 and Friend12 are single bytes rather than bool.
    /// </summary>
    struct SimpleCityCard
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        public byte[] szName3;
        public const int Len4 = 32;
        public byte[] szGuildName5;
        public uint nPosX6;
        public uint nPosY7;
        public byte bProtected8;
        public uint CharLevel9;
        public uint nTotalArmyForce10;
        public byte bOccupied11;
        public byte Friend12;
    };

    public struct SelfOccupy
    {
        public ulong nCharID1;
        public const int Len2 = 32;
        public byte[] szName3;
        public uint nPosX4;
        public uint nPosY5;
        public uint nLoad6;
        public uint nIronProduce7;
        public uint nOilProduce8;
        public uint nSiliconProduce9;
        public uint nGoldProduce10;
        public uint nLeftTime11;
        public uint nTotalTime12;
    };

    public struct WishTreeLog
    {
        public ulong AccountID1;
        public uint nTime2;
        public const int Len3 = 32;
        public byte[] szName4;
        public const int Len5 = 32;
        public byte[] szGuildName6;
        public byte bCanWater7;
    };

    struct SelfGuildJoinEvent
    {
        public ulong nGuildID1;
        public const int Len2 = 32;
        public byte[] szGuildName3;
    };

    /// <summary>
    /// Like the other TE unit records below, it begins with ulong nEventID1 and ends with a
    /// left-time and total-time pair. Structs cannot inherit, so these records share no base type.
    /// </summary>
    public struct TEHatchArmyUnit
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nNum4;
        public uint nLeftTime5;
        public uint nTotalTime6;
    };

    public struct TEMakeEquipUnit
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nNum3;
        public uint nLeftTime4;
        public uint nTotalTime5;
    };

    public struct TEMakeItemUnit
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nNum3;
        public uint nLeftTime4;
        public uint nTotalTime5;
    };

    public struct TEMakeDiamondUnit
    {
        public ulong nEventID1;
        public uint nNum2;
        public uint nLeftTime3;
        public uint nTotalTime4;
    }

    public struct TechnologyUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
    };

    /// <summary>
    /// Internal, unlike most element records here.
    /// </summary>
    struct WorldResSimpleInfo
    {
        public uint nPosX1;
        public uint nPosY2;
        public uint nType3;
        public uint nLevel4;
        /// <summary>
        /// A byte, while state_type has int as its underlying type. Cast to compare: State5 ==
        /// (byte)state_type.state_occupy_other tests for 2.
        /// </summary>
        public byte State5;
        public enum state_type{
			state_occupy_none  =  0,
			state_occupy_self  =  1,
			state_occupy_other =  2
		};
    };

    public struct VictorPathLevelStar
    {
        public uint nLevel1;
        public uint nStar2;
    };

    public struct TimedStoreUnit
    {
        public uint nType1;
        public uint nExcelID2;
        public uint nLeftNum3;
        public uint nMaxNum4;
        public uint nBoughtNum5;
        public uint nLimitNum6;
        public uint nLeftTime7;
        public uint Price8;
        public byte Flag9;
        /// <summary>
        /// Numbered from 1, so an nType1 of 0 names no member.
        /// </summary>
        public enum enum_type{
			ts_type_item  =  1,
			ts_type_equip  =  2
		};
    };

    /// <summary>
    /// Internal, while VictorPathLevelStar, which has the same shape, is public.
    /// </summary>
    struct VictorPathStageStar
    {
        public uint nStage1;
        public uint nStar2;
    };

    /// <summary>
    /// A single public record; its name array is null until assigned.
    /// </summary>
    public struct SentAssistDefender
    {
        public ulong nAccountID1;
        public uint nID2;
        public const int Len3 = 32;
        public byte[] szName4;
        public uint nPosX5;
        public uint nPosY6;
    };
}

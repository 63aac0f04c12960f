/*
 * Declares plain data structs whose field order, field widths and MarshalAs byte arrays fix a
 * binary layout, so the interop marshaler can copy them between managed values and raw memory. No
 * methods are declared; all reading and writing happens in callers that marshal these types.
 * Structs without a StructLayout attribute get a sequential layout with natural alignment, while
 * those marked Pack=1, including every STC_ struct, place fields back to back with no padding. All
 * but two STC_ structs open with a signed nRst1 whose nested enum_rst uses zero or negative codes.
 */
namespace GAMECMD
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With no StructLayout attribute the layout is sequential with natural alignment: the two
    /// uints fill offsets 0 to 8, nGuildID3 sits at 8, and the fields before szGuildName8 end at
    /// 28, so 28 + 32 = 60 bytes round up to 64 for the 8-byte ulong alignment.
    /// </summary>
    public struct GlobalMine
    {
        public uint nID1;
        public uint nLevel2;
        public ulong nGuildID3;
        public uint nStatus4;
        public float fAtkBuf5;
        public float fDefBuf6;
        /// <summary>
        /// ByValArray makes the marshaler treat this as 32 inline bytes rather than a pointer; when
        /// reading from unmanaged memory it allocates a new 32-element array for the field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName8;
        /// <summary>
        /// Holds the same 0x20 as the SizeConst on szGuildName8; if the buffer size changes, both
        /// must change together or sizes derived from this constant will disagree with the
        /// marshaled layout.
        /// </summary>
        public const int Len7 = 0x20;
    }

    /// <summary>
    /// Marshaled layout: nCharID1 at 0, the 32-byte name at 8 to 40, then four uints to 60, rounded
    /// up to 64 because the ulong sets 8-byte alignment.
    /// </summary>
    public struct GlobalMinePlayer
    {
        public ulong nCharID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        public uint nHeadID4;
        public uint nPosition5;
        public uint nArmyForce6;
        public uint nAwardItemNum7;
        public const int Len2 = 0x20;
    }

    /// <summary>
    /// Marshaled layout runs ulong, 32-byte name, ulong, 32-byte name, five uints to offset 100,
    /// then the byte, padding, the int and the 256-byte buffer, ending at 364 and rounded up to
    /// 368.
    /// </summary>
    public struct GuildCard
    {
        public ulong nGuildID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName3;
        public ulong nLeaderID4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szLeaderName6;
        public uint nRank7;
        public uint nArmyForce8;
        public uint nLevel9;
        public uint nMemberNum10;
        public uint nMaxMemberNum11;
        /// <summary>
        /// Being a single byte, bApplyJoin12 leaves offset 101, so natural alignment inserts three
        /// padding bytes and nIntroLength13 starts at 104.
        /// </summary>
        public byte bApplyJoin12;
        /// <summary>
        /// A separate count placed just before Initro14; the marshaler always copies all 256 bytes
        /// of the buffer no matter what value this count holds.
        /// </summary>
        public int nIntroLength13;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] Initro14;
        /// <summary>
        /// Len2 and Len5 both equal the 0x20 SizeConst used by szGuildName3 and szLeaderName6.
        /// </summary>
        public const int Len2 = 0x20;
        public const int Len5 = 0x20;
    }

    /// <summary>
    /// Marshaled layout: uint at 0, four padding bytes so nObjID2 can sit at 8, a 32-byte name to
    /// 48, a ulong to 56 and a second 32-byte name ending at 88.
    /// </summary>
    public struct GuildCombatStatus
    {
        public uint nStatus1;
        public ulong nObjID2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szObjName4;
        public ulong nAttackerID5;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szAttackerName7;
        public const int Len3 = 0x20;
        public const int Len6 = 0x20;

        /// <summary>
        /// These members have no explicit values, so they come from declaration order: status_none
        /// 0, status_marching 1, status_occupying 2; inserting or reordering a member shifts every
        /// later value.
        /// </summary>
        public enum enum_status
        {
            status_none,
            status_marching,
            status_occupying
        }
    }

    /// <summary>
    /// Marshaled layout: ulong, 32-byte name to 40, two uints to 48, the int count to 52 and the
    /// 256-byte text to 308, rounded up to 312.
    /// </summary>
    public struct GuildComment
    {
        public ulong nCharID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        public uint nID4;
        public uint nTime5;
        /// <summary>
        /// nTextLen6 is a separate count; szText7 is always marshaled as the full 256 bytes.
        /// </summary>
        public int nTextLen6;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] szText7;
        public const int Len2 = 0x20;
    }

    /// <summary>
    /// Every field before Content5 is four bytes wide, so there is no padding: 16 bytes of header
    /// plus 256 bytes of content give 272.
    /// </summary>
    public struct GuildEvent
    {
        public uint nID1;
        public uint nType2;
        public uint nTime3;
        public int nLength4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] Content5;
    }

    /// <summary>
    /// Marshaled size is 56: ulong 0 to 8, name 8 to 40, three uints to 52, rounded up to a
    /// multiple of 8.
    /// </summary>
    public struct GuildJoinEvent
    {
        public ulong nAccountID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        public uint nLevel4;
        public uint nHeadID5;
        public uint nArmyForce6;
        public const int Len2 = 0x20;
    }

    /// <summary>
    /// Two ulongs fill 0 to 16, three uints reach 28, and szName7 ends at 60, which rounds up to
    /// 64.
    /// </summary>
    public struct GuildMarketResourceDeal_Browse
    {
        public ulong nEventID1;
        public ulong nCharID2;
        public uint nRequireResType3;
        public uint nRequireResNum4;
        public uint nTradeTime5;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName7;
        public const int Len6 = 0x20;
    }

    /// <summary>
    /// Three ulongs and eight uints take 56 bytes with no gaps, and Objname13 ends at exactly 88,
    /// already a multiple of 8.
    /// </summary>
    public struct GuildMarketResourceTrade
    {
        public ulong nEventID1;
        public ulong nTransactionID2;
        public ulong nCharID3;
        public uint nMarchType4;
        public uint nToolNum5;
        public uint nResType6;
        public uint nResNum7;
        public uint nLeftTime8;
        public uint nTotalTime9;
        public uint nHeadID10;
        public uint nObjHeadID11;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] Objname13;
        public const int Len12 = 0x20;
    }

    /// <summary>
    /// Marshaled size is 64: ulong, 32-byte name to 40, five uints to 60, rounded up for 8-byte
    /// alignment.
    /// </summary>
    public struct GuildMemberUnit
    {
        public ulong nAccountID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        public uint nPosition4;
        public uint nDev5;
        public uint nLevel6;
        public uint nLastLoginTime7;
        public uint nArmyForce8;
        public const int Len2 = 0x20;
    }

    /// <summary>
    /// Pack=1 changes nothing here because both fields are four-byte uints; the struct is 8 bytes
    /// either way.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct GuildResDonationUnit
    {
        public uint nResType1;
        public uint nTimes2;
    }

    /// <summary>
    /// Layout: ulong, two 32-byte names to 72, five uints to 92, then the single byte bApplyJoin11
    /// at 92, rounded up from 93 to 96.
    /// </summary>
    public struct GuildSmpInfo
    {
        public ulong nGuildID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szLeaderName5;
        public uint nRank6;
        public uint nMemberNum7;
        public uint nMemberMaxNum8;
        public uint nLevel9;
        public uint nTotalForce10;
        public byte bApplyJoin11;
        public const int Len2 = 0x20;
        public const int Len4 = 0x20;
    }

    /// <summary>
    /// Three uints, 12 bytes, with no padding.
    /// </summary>
    public struct GuildTechUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
        public uint nDev3;
    }

    /// <summary>
    /// Marshaled layout: ulong, name, ulong, name to offset 80, eight uints to 112, nIntroLength15
    /// to 116 and szIntro16 to 372, rounded up to 376.
    /// </summary>
    public struct GuildUnit
    {
        public ulong nGuildID1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName3;
        public ulong nLeaderID4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szLeaderName6;
        public uint nDev7;
        public uint nRank8;
        public uint nArmyForce9;
        public uint nMemberNum10;
        public uint nMemberMaxNum11;
        public uint nLevel12;
        public uint nSelfPosition13;
        public uint nSelfDev14;
        /// <summary>
        /// As in GuildCard, the count is a separate field and szIntro16 is always marshaled at its
        /// full 256 bytes.
        /// </summary>
        public int nIntroLength15;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] szIntro16;
        public const int Len2 = 0x20;
        public const int Len5 = 0x20;
    }

    /// <summary>
    /// Every member has an explicit value, from 3 to 8, so the listing order, which is alphabetical
    /// rather than numeric, does not affect any value.
    /// </summary>
    internal enum HEAD_MSG
    {
        TTY_CLIENT_LPGAMEPLAY_CREATEACCOUNT = 5,
        TTY_CLIENT_LPGAMEPLAY_CREATECHAR = 4,
        TTY_CLIENT_LPGAMEPLAY_GAME_CMD = 6,
        TTY_CLIENT_LPGAMEPLAY_LOGIN = 3,
        TTY_CLIENT_LPGAMEPLAY_LOGIN_BY_DEVICEID = 8,
        TTY_CLIENT_LPGAMEPLAY_LOGOUT = 7
    }

    /// <summary>
    /// Three uints, 12 bytes, no padding.
    /// </summary>
    public struct HurtArmyUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
        public uint nNum3;
    }

    /// <summary>
    /// Two uints, 8 bytes.
    /// </summary>
    public struct ItemUnit
    {
        public uint nExcelID1;
        public uint nNum2;
    }

    /// <summary>
    /// nNum3 is a signed int, unlike the uint counts in most other structs here, so it can hold
    /// negative values.
    /// </summary>
    public struct LootUnit
    {
        public uint nType1;
        public uint nExtData2;
        public int nNum3;
        /// <summary>
        /// No explicit values, so each member takes its position: loot_type_none 0, loot_type_iron
        /// 1, up to loot_type_call_boss_score 12; nType1 is a uint and needs a cast to compare, and
        /// inserting a member shifts the later values.
        /// </summary>
        public enum enum_rst
        {
            loot_type_none,
            loot_type_iron,
            loot_type_oil,
            loot_type_silicon,
            loot_type_gold,
            loot_type_diamond,
            loot_type_item,
            loot_type_exp,
            loot_type_equip,
            loot_type_championship_score,
            loot_type_cup_war_score,
            loot_type_world_boss_score,
            loot_type_call_boss_score
        }
    }

    public struct LotteryUnit
    {
        public uint nChanceType1;
        public uint nAwardType2;
        public uint nAwardID3;
    }

    /// <summary>
    /// One ulong then four uints, 24 bytes with no padding.
    /// </summary>
    public struct MagicTimeEvent
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nLeftTime4;
        public uint nTotalTime5;
    }

    public struct MagicUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
    }

    /// <summary>
    /// Marshaled layout: nMailID1 at 0, four padding bytes, nSenderID2 at 8, three bytes at 16 to
    /// 18, one padding byte, nTime6 at 20, the two 32-byte names to 88, then count-and-buffer pairs
    /// ending at 124, 384 and 644, rounded up to 648.
    /// </summary>
    public struct MailUnit
    {
        public uint nMailID1;
        public ulong nSenderID2;
        /// <summary>
        /// These three single-byte fields end at offset 19, so one padding byte is added and nTime6
        /// starts at the four-byte boundary 20.
        /// </summary>
        public byte nType3;
        public byte nFlag4;
        public byte bReaded5;
        public uint nTime6;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szSender8;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName10;
        /// <summary>
        /// Each of the three counts precedes its buffer; the title is 32 bytes and the text and
        /// extra data are 256 each, always copied in full.
        /// </summary>
        public int nTitleLen11;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szTitle12;
        public int nTextLen13;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] szText14;
        public int nExtDataLen15;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
        public byte[] szExtData16;
        /// <summary>
        /// Len7 and Len9 match the 0x20 SizeConst of szSender8 and szGuildName10.
        /// </summary>
        public const int Len7 = 0x20;
        public const int Len9 = 0x20;
    }

    public struct MakeItemWaitQueueUnit
    {
        public uint nQueueID1;
        public uint nExcelID2;
        public uint nNum3;
    }

    /// <summary>
    /// Two ulongs, five uints, a float and a uint give 44 bytes, rounded up to 48 under natural
    /// alignment.
    /// </summary>
    public struct MarketResourceDeal_Browse
    {
        public ulong nEventID1;
        public ulong nAccountID2;
        public uint nToolNum3;
        public uint nResType4;
        public uint nResNum5;
        public uint nRequireResType6;
        public uint nRequireResNum7;
        public float fBenefit8;
        public uint nTradeTime9;
    }

    /// <summary>
    /// With Pack=1 the ulong is followed by six uints for exactly 32 bytes, the same size default
    /// packing would give, since no field is misaligned.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct MarketResourceDeal_Self
    {
        public ulong nEventID1;
        public uint nToolNum2;
        public uint nResType3;
        public uint nResNum4;
        public uint nRequireResType5;
        public uint nRequireResNum6;
        public uint nLeftTime7;
    }

    /// <summary>
    /// Three ulongs and eleven uints take 68 bytes, rounded up to 72 under natural alignment.
    /// </summary>
    public struct MarketResourceTrade
    {
        public ulong nEventID1;
        public ulong nTransactionID2;
        public ulong nAccountID3;
        public uint nMarchType4;
        public uint nToolNum5;
        public uint nResType6;
        public uint nResNum7;
        public uint nLeftTime8;
        public uint nTotalTime9;
        public uint nHeadID10;
        public uint nObjHeadID11;
        public uint nObjResType12;
        public uint nObjResNum13;
        public uint nObjToolNum14;
        /// <summary>
        /// Explicit values GO 1 and BACK 2; nMarchType4 is a uint, so comparing against these needs
        /// a cast.
        /// </summary>
        public enum march_enum
        {
            BACK = 2,
            GO = 1
        }
    }

    /// <summary>
    /// OnlineQuest and OnlineQuestRecord have the same two-uint, 8-byte layout but are distinct
    /// types, so converting one to the other means copying field by field.
    /// </summary>
    public struct OnlineQuest
    {
        public uint nType1;
        public uint nVal2;
    }

    public struct OnlineQuestRecord
    {
        public uint nType1;
        public uint nVal2;
    }

    /// <summary>
    /// Four four-byte fields fill 16 bytes with no gaps, followed by the 32-byte szName5 for a
    /// total of 48.
    /// </summary>
    public struct PositionMark
    {
        public uint nPosX1;
        public uint nPosY2;
        public uint nType3;
        public int nLength4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName5;
        /// <summary>
        /// Explicit values res 1, friend 2, enemy 3, stored in the uint nType3.
        /// </summary>
        public enum mark_type
        {
            enemy = 3,
            friend = 2,
            res = 1
        }
    }

    /// <summary>
    /// nRank1 and the two names end at 68, two uints reach 76, then four padding bytes are added so
    /// nAccountID8 sits at 80, ending at 88.
    /// </summary>
    public struct RankArmyForceUnit
    {
        public uint nRank1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName5;
        public uint nLevel6;
        public uint nArmyForce7;
        public ulong nAccountID8;
        public const int Len2 = 0x20;
        public const int Len4 = 0x20;
    }

    /// <summary>
    /// nType1 at 0, padding to 8, nCharID2 at 8, szName4 to 48 and nData5 to 56.
    /// </summary>
    public struct RankChampion
    {
        public uint nType1;
        public ulong nCharID2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName4;
        public ulong nData5;
        /// <summary>
        /// Every member has an explicit value from 1 to 6, so the listing order is irrelevant;
        /// nType1 is a uint and needs a cast.
        /// </summary>
        public enum enum_type
        {
            rank_army_force = 3,
            rank_killed_force_all = 4,
            rank_killed_force_last_week = 6,
            rank_killed_force_this_week = 5,
            rank_total_army_force = 1,
            rank_victor_path_star = 2
        }
        public const int Len3 = 0x20;
    }

    /// <summary>
    /// Same opening as RankArmyForceUnit up to offset 72, but the two ulongs that follow already
    /// sit on 8-byte boundaries, so there is no padding and the size is 88.
    /// </summary>
    public struct RankKilledArmyForceUnit
    {
        public uint nRank1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName5;
        public uint nLevel6;
        public ulong nKilledArmyForce7;
        public ulong nCharID8;
        public const int Len2 = 0x20;
        public const int Len4 = 0x20;
    }

    /// <summary>
    /// nStar7 ends at 76, so four padding bytes come before nAccountID8 at 80, giving 88 bytes.
    /// </summary>
    public struct RankVictorPathStarUnit
    {
        public uint nRank1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szGuildName5;
        public uint nLevel6;
        public uint nStar7;
        public ulong nAccountID8;
        public const int Len2 = 0x20;
        public const int Len4 = 0x20;
    }

    /// <summary>
    /// Layout: ulong, uint, 32-byte name to 44, five uints to 64, two bytes at 64 and 65, six
    /// padding bytes, then nEventID12 at 72 for 80 in total.
    /// </summary>
    public struct ReceivedAssistDefender
    {
        public ulong nAccountID1;
        public uint nID2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public byte[] szName4;
        public uint nArmyForce5;
        public uint nLeftTime6;
        public uint nTotalTime7;
        public uint nPosX8;
        public uint nPosY9;
        public byte nStatus10;
        public byte nType11;
        public ulong nEventID12;
        public const int Len3 = 0x20;
        /// <summary>
        /// Explicit values 1 and 2, small enough for the byte field nType11; a cast is needed both
        /// ways.
        /// </summary>
        public enum assist_type
        {
            type_assist_defender = 1,
            type_resuce = 2
        }
    }

    /// <summary>
    /// ulong, uint and one byte end at 13, rounded up to 16.
    /// </summary>
    public struct RechargeGuildAward
    {
        public ulong nEventID1;
        public uint nLeftTime2;
        public byte bFetched3;
    }

    /// <summary>
    /// Same 24-byte shape as MagicTimeEvent: one ulong and four uints.
    /// </summary>
    public struct ResearchTimeEvent
    {
        public ulong nEventID1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nLeftTime4;
        public uint nTotalTime5;
    }

    public struct ResearchWaitUnit
    {
        public uint nID1;
        public uint nExcelID2;
        public uint nLevel3;
    }

    /// <summary>
    /// Four bytes: only the signed result, so negative codes survive intact.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ABANDON_DAILY_QUEST_T
    {
        public int nRst1;
        
        /// <summary>
        /// Each member has an explicit value, so the non-numeric order of listing does not change
        /// any value.
        /// </summary>
        public enum enum_rst
        {
            RST_NO_ACCEPTED_QUEST = -2,
            RST_OK = 0,
            RST_REFRESH_FAIL = -3,
            RST_REWARD_NOT_FETCH = -1
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ABDICATE_GUILD_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_MEMBER_NOT_IN = -2,
            RST_NOT_LEADER = -1,
            RST_OK = 0
        }
    }

    /// <summary>
    /// Pack=1 puts nEventID2 straight after the four-byte nRst1 at offset 4, so the struct is 4 + 8
    /// + 4 + 4 = 20 bytes; default packing would move the ulong to offset 8 and give 24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACCELERATE_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nType3;
        public uint nDiamond4;
        
        /// <summary>
        /// Result codes belong to their own struct: here -10 means DIAMOND_NOT_ENOUGH, while in
        /// STC_GAMECMD_BUY_BUILD_QUEUE_T -10 is CANNOT_BUY, so nRst1 must be read only against the
        /// enum nested in the same struct.
        /// </summary>
        public enum enum_rst
        {
            DIAMOND_NOT_ENOUGH = -10,
            NO_NEED_ACCE = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACCEPT_DAILY_QUEST_T
    {
        public int nRst1;
        public uint nType2;
        
        public enum enum_rst
        {
            RST_ACCEPTED = -1,
            RST_OK = 0,
            RST_NO_FREE_TIMES = -2
        }
    }

    /// <summary>
    /// nRst1 plus a packed ulong, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACCEPT_GUILD_MEMBER_T
    {
        public int nRst1;
        public ulong nMemberID2;
        
        public enum enum_rst
        {
            RST_ADD_MEMBER = -6,
            RST_DELETE_EVENT = -5,
            RST_MEMBER_FULL = -4,
            RST_NO_JOIN_EVENT = -2,
            RST_NO_RIGHT = -3,
            RST_NOT_IN_GUILD = -1,
            RST_OK = 0
        }
    }

    /// <summary>
    /// These 12 bytes carry only the result and two counts; no list entries are fields of this
    /// struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_ARENA_GET_STATUS_T
    {
        public int nRst1;
        public uint nScore2;
        public uint nEndLeftTime3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T
    {
        public int nRst1;
        public uint nScore2;
        public uint nEndLeftTime3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// nNum3 is signed here, unlike the uint counts in the rank replies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_GET_CHAMPION_T
    {
        public int nRst1;
        public uint nExcelID2;
        public int nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ACTIVITY_GET_STATUS_T
    {
        public int nRst1;
        public int nNum2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// -1000 is used as RST_TEXT_TOO_LONG here, in STC_GAMECMD_ADD_GUILD_MAIL_T and in
    /// STC_GAMECMD_ADD_MAIL_T, but each is a separate enum type, so comparisons go through the int
    /// nRst1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ADD_GM_MAIL_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_OK = 0,
            RST_TEXT_TOO_LONG = -1000
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ADD_GUILD_COMMENT_T
    {
        public int nRst1;
        public uint nID2;
        
        public enum enum_rst
        {
            RST_NO_GUILD = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ADD_GUILD_MAIL_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_NO_GUILD = -1,
            RST_OK = 0,
            RST_TEXT_TOO_LONG = -1000
        }
    }

    /// <summary>
    /// Codes range from -1 to -4, then -10, then -1000 and -1001, each set explicitly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ADD_MAIL_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_BLACK_LIST = -10,
            RST_CANNOT_SEND_SELF = -1001,
            RST_MGSID_NOT_EXIST = -4,
            RST_OK = 0,
            RST_RECEIVER_MAIL_FULL = -3,
            RST_RECEIVER_NOT_EXIST = -1,
            RST_SENDER_SEND_MAX = -2,
            RST_TEXT_TOO_LONG = -1000
        }
    }

    /// <summary>
    /// nRst1 and a packed ulong, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_APPLY_FRIEND_T
    {
        public int nRst1;
        public ulong nObjID2;
        
        public enum enum_rst
        {
            RST_ALREADY_EVENT = -2,
            RST_ALREADY_FRIEND = -1,
            RST_OK = 0,
            RST_PEER_MAX_FRIEND = -5,
            RST_SELF_MAX_FRIEND = -4,
            RST_YOURSELF = -3
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_APPROVE_FRIEND_T
    {
        public int nRst1;
        public ulong AccountID2;
        
        public enum enum_rst
        {
            RST_MY_FRIEND_MAX = -2,
            RST_NO_EVENT = -1,
            RST_OK = 0,
            RST_PEER_FRIEND_MAX = -3,
            RST_YOURSELF = -4
        }
    }

    /// <summary>
    /// Pack=1 leaves no padding after the byte, so the struct is 5 bytes rather than the 8 default
    /// packing would give.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T
    {
        public int nRst1;
        public byte bAutoAssist2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// int, uint and byte packed into 9 bytes; default packing would round up to 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T
    {
        public int nRst1;
        public uint nID2;
        public byte nStatus3;
        
        public enum enum_rst
        {
            RST_OBJ_LOCKED = -10,
            RST_OBJ_NOT_EXIST = -1,
            RST_OK = 0,
            RST_SELF_OCCUPIED = -2
        }
    }

    /// <summary>
    /// No result field; a packed ulong and uint make 12 bytes rather than 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_AUTO_RECALL_ARMY_NOTIFY_T
    {
        public ulong nEventID1;
        public uint nCombatType2;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BIND_DEVICE_T
    {
        public int nRst1;
        
        /// <summary>
        /// This enum declares no zero member, so a zero in nRst1 has no name here and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        public enum enum_rst
        {
            RST_BIND_FAIL = -1,
            RST_BINDED_IN_GROUP = -2
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BLACK_LIST_ADD_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_ALREADY_EXIST = -2,
            RST_OBJ_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BLACK_LIST_DEL_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BLACK_LIST_GET_T
    {
        public int nRst1;
        public uint nNum2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// nRst1 and seven uints, 32 bytes; the struct holds counts only, with no city, resource or
    /// tile entries as fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BROWSE_WORLD_T
    {
        public int nRst1;
        public uint nPosXBegin2;
        public uint nPosYBegin3;
        public uint nPosXEnd4;
        public uint nPosYEnd5;
        public uint nCityNum6;
        public uint nResNum7;
        public uint nExtTileUnitNum8;
        
        public enum enum_rst
        {
            POSITION_ERR = -1
        }
    }

    /// <summary>
    /// No result field; one ulong and four uints packed into 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUILDING_TE_T
    {
        public ulong nEventID1;
        public uint nAutoID2;
        public uint nExcelID3;
        public uint nLevel4;
        public uint nType5;
    }

    /// <summary>
    /// Public like the element structs but packed: nEventID2 sits at offset 4, so the nine
    /// four-byte fields and the ulong total 44 bytes, against 48 under default packing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct STC_GAMECMD_BUILD_BUILDING_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nUseTime3;
        public uint nExcelID4;
        public uint nAutoID5;
        public uint nLevel6;
        public uint nType7;
        public uint nIron8;
        public uint nOil9;
        public uint nSilicon10;
        
        public enum enum_rst
        {
            RST_ADD_TE_DATA_ERR = -21,
            RST_ADD_TE_ERR = -22,
            RST_BUILD_QUEUE_FULL = -11,
            RST_BUILDING_LEVEL_ERR = -10,
            RST_BUILDING_LEVEL_MAX = -5,
            RST_BUILDING_NUM_MAX = -2,
            RST_CANNOT_BUILD = -3,
            RST_EVENT_EXIST = -1,
            RST_EXCEL_ID_ERR = -4,
            RST_OK = 0,
            RST_RES_NOT_ENOUGH = -20
        }
    }

    /// <summary>
    /// int, ulong and uint packed into 16 bytes, with the ulong at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BURIED_TREASURE_CONFIG_ARMY_T
    {
        public int nRst1;
        public ulong nAccountID2;
        public uint nArmyForce3;
        
        public enum enum_rst
        {
            RST_ARMY_NOT_ENOUGH = -11,
            RST_ARMY_POS_ERR = -3,
            RST_CHANGE_ARMY_DEPLOY = -12,
            RST_INSTANCE_START = -2,
            RST_NOT_IN_INSTANCE = -1,
            RST_OK = 0,
            RST_REVERT_ARMY_FAIL = -10
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BURIED_TREASURE_KICK_PLAYER_T
    {
        public int nRst1;
        public ulong nObjID2;
        
        public enum enum_rst
        {
            RST_EXIT_FAIL = -10,
            RST_INSTANCE_START = -2,
            RST_NOT_IN_TEAM = -3,
            RST_NOT_LEADER = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BURIED_TREASURE_READY_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_CHANGE_STATUS_FAIL = -10,
            RST_ERR_STATUS = -1,
            RST_INSTANCE_START = -3,
            RST_NOT_IN_INSTANCE = -2,
            RST_OK = 0,
            RST_READY_NEED_ARMY = -4
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUY_ARENA_FIGHT_T
    {
        public int nRst1;
        public uint nDiamond2;
        
        public enum enum_rst
        {
            BUY_FAIL = -11,
            DIAMOND_NOT_ENOUGH = -10,
            FREE_FIGHT_LEFT = -2,
            NOT_UPLOAD = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUY_BUILD_QUEUE_T
    {
        public int nRst1;
        public uint nBuildQueue2;
        public uint nDiamond3;
        
        /// <summary>
        /// Here -10 is CANNOT_BUY and -11 DIAMOND_NOT_ENOUGH, the reverse of
        /// STC_GAMECMD_BUY_ARENA_FIGHT_T, where -10 is DIAMOND_NOT_ENOUGH and -11 BUY_FAIL.
        /// </summary>
        public enum enum_rst
        {
            CANNOT_BUY = -10,
            DIAMOND_NOT_ENOUGH = -11,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUY_FRIEND_LIST_T
    {
        public int nRst1;
        public uint nDiamond2;
        
        public enum enum_rst
        {
            LACK_DIAMOND = -1,
            RST_OK = 0
        }
    }

    /// <summary>
    /// Five four-byte fields, 20 bytes, with codes spread from -1 down to -100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUY_IN_TIMED_STORE_T
    {
        public int nRst1;
        public uint nDiamond2;
        public uint nType3;
        public uint nExcelID4;
        public uint nNum5;
        
        public enum enum_rst
        {
            ADD_EQUIP_ERR = -21,
            ADD_ITEM_ERR = -20,
            DIAMOND_NOT_ENOUGH = -10,
            LEFT_NUM_NOT_ENOUGH = -2,
            NOT_IN_STORE = -1,
            REACH_BUY_LIMIT = -3,
            RST_OK = 0,
            TYPE_ERR = -100
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_BUY_ITEM_T
    {
        public int nRst1;
        public uint nExcelID2;
        public uint nNum3;
        public uint nDiamond4;
        
        public enum enum_rst
        {
            DIAMOND_NOT_ENOUGH = -10,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// The byte bIsBossGen2 is followed directly by nScore3 at offset 5 because of Pack=1, so the
    /// struct is 17 bytes; default packing would place nScore3 at 8 and total 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_DONATE_T
    {
        public int nRst1;
        public byte bIsBossGen2;
        public uint nScore3;
        public uint nCurResNum4;
        public uint nMaxResNum5;
        
        public enum enum_rst
        {
            ACTIVITY_NOT_OPEN = -1,
            BOSS_NOT_DEAD = -4,
            DONATION_FULL = -10,
            NO_POSITION = -5,
            NOT_IN_GUILD = -3,
            RES_TYPE_ERR = -2,
            RST_OK = 0,
            SUB_RES_FAIL = -11
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_CITY_LIST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_CITY_T
    {
        public int nRst1;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T
    {
        public int nRst1;
        public uint nNum2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// Eight four-byte fields fill 32 bytes and the trailing byte makes 33, with no padding at the
    /// end under Pack=1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct STC_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T
    {
        public int nRst1;
        public uint nPosX2;
        public uint nPosY3;
        public uint nLevel4;
        public uint nArmyForce5;
        public uint nTotalArmyForce6;
        public uint nMaxResNum7;
        public uint nCurResNum8;
        public byte bIsBossGen9;
        
        public enum enum_rst
        {
            ACTIVITY_NOT_OPEN = -2,
            NOT_IN_GUILD = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CALL_BOSS_GET_STATUS_T
    {
        public int nRst1;
        public uint nScore2;
        public uint nEndLeftTime3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// int plus six uints, 28 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_ARMY_WAIT_QUEUE_T
    {
        public int nRst1;
        public uint nQueueID2;
        public uint nType3;
        public uint nExcelID4;
        public uint nLevel5;
        public uint nNum6;
        public uint nAutoID7;
        
        public enum enum_rst
        {
            RST_OK = 0
        }

        /// <summary>
        /// Explicit values 1 and 2 for the uint nType3; the same enum shape appears again in
        /// STC_GAMECMD_CANCEL_TE_TRAIN_ARMY_T as a separate type.
        /// </summary>
        public enum enum_type
        {
            tarin_army = 1,
            upgrade_army = 2
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_BUILD_BUILDING_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nExcelID3;
        public uint nAutoID4;
        
        public enum enum_rst
        {
            EVENT_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_JOIN_GUILD_T
    {
        public int nRst1;
        public ulong nGuildID2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T
    {
        public int nRst1;
        public uint nQueueID2;
        
        public enum enum_rst
        {
            RST_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_RESEARCH_WAIT_QUEUE_T
    {
        public int nRst1;
        public uint nQueueID2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// nEventID2 sits at offset 4, followed by four uints, for 28 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_HATCH_ARMY_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nType3;
        public uint nExcelID4;
        public uint nFromLevel5;
        public uint nNum6;
        
        public enum enum_rst
        {
            RST_NOT_EXIST = -1,
            RST_OK = 0
        }

        /// <summary>
        /// Explicit values manufacture 1 and upgrade 2, compared with the uint nType3.
        /// </summary>
        public enum event_type
        {
            manufacture = 1,
            upgrade = 2
        }
    }

    /// <summary>
    /// int, packed ulong and signed int, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_MAGIC_T
    {
        public int nRst1;
        public ulong nEventID2;
        public int nItemUnitNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T
    {
        public int nRst1;
        public ulong nEventID2;
        
        public enum enum_rst
        {
            RST_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T
    {
        public int nRst1;
        public ulong nEventID2;
        
        public enum enum_rst
        {
            RST_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    /// <summary>
    /// Two consecutive ulongs from offset 4 to 20 and four uints make 36 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_MAKE_ITEM_T
    {
        public int nRst1;
        public ulong nEventID2;
        public ulong nNewEventID3;
        public uint nNewQueueID4;
        public uint nNewTime5;
        public uint nNewExcelID6;
        public uint nNewNum7;
        
        public enum enum_rst
        {
            RST_NOT_EXIST = -1,
            RST_OK = 0
        }
    }

    /// <summary>
    /// Same 36-byte shape as the CANCEL_TE_MAKE_ITEM reply, with nNewLevel7 in place of nNewNum7.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_RESEARCH_T
    {
        public int nRst1;
        public ulong nEventID2;
        public ulong nNewEventID3;
        public uint nNewQueueID4;
        public uint nNewTime5;
        public uint nNewExcelID6;
        public uint nNewLevel7;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// Packed offsets: nEventID2 at 4, four uints to 28, nNewEventID7 at 28 to 36 and seven uints
    /// to 64; default packing would need 72 after aligning both ulongs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CANCEL_TE_TRAIN_ARMY_T
    {
        public int nRst1;
        public ulong nEventID2;
        public uint nType3;
        public uint nExcelID4;
        public uint nLevel5;
        public uint nNum6;
        public ulong nNewEventID7;
        public uint nNewQueueID8;
        public uint nNewType9;
        public uint nNewTime10;
        public uint nNewExcelID11;
        public uint nNewLevel12;
        public uint nNewNum13;
        public uint nAutoID14;
        
        public enum enum_rst
        {
            RST_NO_EVENT = -1,
            RST_OK = 0
        }

        public enum enum_type
        {
            tarin_army = 1,
            upgrade_army = 2
        }
    }

    /// <summary>
    /// int and byte, 5 bytes under Pack=1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T
    {
        public int nRst1;
        public byte bCanFetch2;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T
    {
        public int nRst1;
        public uint nTotalNum2;
        public uint nNum3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// Result, score and remaining time, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHAMPIONSHIP_GET_STATUS_T
    {
        public int nRst1;
        public uint nScore2;
        public uint nEndLeftTime3;
        
        public enum enum_rst
        {
            RST_OK = 0
        }
    }

    /// <summary>
    /// Three four-byte fields, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T
    {
        public int nRst1;
        public uint nID2;
        public uint nPosition3;
        
        public enum enum_rst
        {
            RST_ADD_ARMY_FAIL = -12,
            RST_ARMY_NOT_ENOUGH = -13,
            RST_ERR_ARMY_POSITION = -2,
            RST_IN_COMBAT = -10,
            RST_NO_ARMY = -1,
            RST_NOT_SELF = -11,
            RST_OK = 0
        }
    }

    /// <summary>
    /// Unlike the other result-bearing replies, this one declares no enum_rst, so nRst1 has no
    /// named codes here; it is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct STC_GAMECMD_CHANGE_CHAR_NAME_T
    {
        public int nRst1;
        public uint nDiamond2;
    }
}

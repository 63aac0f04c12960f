/*
 * Declares fixed-layout value types for the game's binary command messages, with no methods. The
 * PACK group has one struct per CTS_GAMECMD request, and each begins with a one-byte nCmd1 and a
 * four-byte nGameCmd2 ahead of that command's arguments. The CLIENT_STRUCT group holds record
 * types such as ranks, quests, equipment, march status and combat logs, with no such header. Byte
 * order on the wire follows declaration order, and MarshalAs ByValArray fixes the inline size of
 * each text buffer, so reordering or resizing a field changes every later offset. The number
 * ending each member name is its position in the struct, and the Len constants are counted too.
 */
using System.Runtime.InteropServices;

namespace GAMECMD
{
	#region PACK
    /// <summary>
    /// Under LayoutKind.Sequential with default packing, the marshaled layout pads the byte nCmd1
    /// with three bytes so that nGameCmd2 starts on a 4-byte boundary. For this struct that puts
    /// nCmd1 at offset 0 and nGameCmd2 at 4, and Marshal.SizeOf gives 8. Every request struct below
    /// with only these two fields has the same 8-byte shape. Such structs differ only in their type
    /// and header values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GET_WISH_TREE_T
    {
        public byte nCmd1;
        /// <summary>
        /// Every request struct opens with this same two-field header, so code that reads nCmd1 and
        /// nGameCmd2 first can do so before it knows which struct follows.
        /// </summary>
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WATER_WISH_TREE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The ulong needs 8-byte alignment, so it lands at offset 8 directly after nGameCmd2
        /// (bytes 4 to 7) with no extra gap. The marshaled size is 16.
        /// </summary>
        public ulong nObjID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GET_WORLD_CONQUEST_STATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GLOBAL_MINE_GET_STATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GLOBAL_MINE_GET_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// A single uint after the header sits at offset 8, so the size is 12.
        /// </summary>
        public uint nID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;
        /// <summary>
        /// This struct, CTS_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T and
        /// CTS_GAMECMD_RETURN_ARMY_GLOBAL_MINE_T have identical field lists. Each uses offsets 0,
        /// 4, 8 and 12 and a size of 16, so their bytes can differ only in the values written.
        /// </summary>
        public uint nPosition4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;
        public uint nPosition4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RETURN_ARMY_GLOBAL_MINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;
        public uint nPosition4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_DONATE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nResType3;
        /// <summary>
        /// Flags are declared as byte, so each takes one marshaled byte. A C# bool in a struct
        /// marshals by default as a four-byte BOOL and would shift later offsets. Here the offsets
        /// are 0, 4, 8 and 12, and trailing padding rounds the size to 16.
        /// </summary>
        public byte bUseDiamond4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_DONATE_TECH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nResType3;
        public uint nExcelID4;
        /// <summary>
        /// The layout is 0, 4, 8 and 12 for the header and uints, with the flag at 16. Trailing
        /// padding makes the size 20.
        /// </summary>
        public byte bUseDiamond5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nRequireResType3;
        public uint nPage4;
        public uint nPageSize5;
        /// <summary>
        /// The offsets are 8, 12 and 16 for the three uints and 20 for bSelf6, so the size is 24.
        /// Page and page size are both unsigned, so negative values cannot be expressed.
        /// </summary>
        public byte bSelf6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nRequireResType3;
        public uint nRequireResNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The same header-plus-ulong shape (size 16) is used by the cancel and trade requests of
        /// both the guild and the plain market.
        /// </summary>
        public ulong nEventID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_GET_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_HATCH_ARMY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nLevel4;
        /// <summary>
        /// The three uints sit at 8, 12 and 16, so the size is 20. The upgrade request below has
        /// the same shape, with nToLevel4 in place of nLevel4.
        /// </summary>
        public uint nNum5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_HATCH_ARMY_UPGRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nToLevel4;
        public uint nNum5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_HEAL_ARMY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nLevel4;
        public uint nNum5;
        /// <summary>
        /// The same three uints as the hatch request are followed by a one-byte flag at offset 20,
        /// and the size rounds up to 24.
        /// </summary>
        public byte bUseDiamond6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_JOIN_BURIED_TREASURE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_JOIN_GUILD_BY_NAME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// A const is not an instance field. It takes no bytes in the layout and serves only as the
        /// SizeConst below, so changing it resizes the buffer and the struct together.
        /// </summary>
        public const int Len3 = 32;
        /// <summary>
        /// ByValArray reserves exactly Len3 bytes inline after the header, whatever length the
        /// managed array has. szGuildName4 covers offsets 8 to 39, and the size is 40.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len3)]
        public byte[] szGuildName4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_JOIN_GUILD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nGuildID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_LOG_RECHARGE_TRY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nDiamond3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MAKE_DIAMOND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nNum3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MAKE_EQUIPMENT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MAKE_ITEM_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nResType3;
        public uint nResNum4;
        public uint nRequireResType5;
        /// <summary>
        /// Four uints follow the header at offsets 8, 12, 16 and 20 (size 24). The guild market
        /// add-deal request carries only the nRequireResType/nRequireResNum pair.
        /// </summary>
        public uint nRequireResNum6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_BROWSE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nOfferResType3;
        public uint nRequireResType4;
        public uint nPage5;
        public uint nPageSize6;
        /// <summary>
        /// The offsets run 8, 12, 16 and 20 for the uints and 24 for bSelf7, and the size rounds to
        /// 28. This browse differs from the guild version by the extra nOfferResType3 filter.
        /// </summary>
        public byte bSelf7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_GET_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_TRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_MARKET_RESOURCE_GET_TRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_POSITION_MARK_ADD_RECORD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nType5;
        /// <summary>
        /// The int count and the 256-byte buffer sit side by side. The buffer always occupies 256
        /// bytes whatever the int holds, so a count above 256 has no room behind it.
        /// </summary>
        public int nLength6;
        /// <summary>
        /// szName7 starts at offset 24, after the header, three uints and nLength6 at 20, so the
        /// marshaled size is 280.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szName7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_POSITION_MARK_DEL_RECORD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_POSITION_MARK_GET_RECORD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_READ_MAIL_ALL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nMailType3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_READ_MAIL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nMailID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nObjID3;
        public uint nID4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RECALL_ARMY_COLLECT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RECALL_ARMY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_REFRESH_DAILY_QUEST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_REFRESH_SHADOW_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_REFUSE_FRIEND_APPLY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nObjID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_REFUSE_JOIN_GUILD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAccountID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_REGISTER_ACCOUNT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public const int Len3 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len3)]
        public byte[] szAccount4;
        /// <summary>
        /// The layout works out as szAccount4 at 8 to 39, nPassLen5 at 40, szPass6 at 44 to 107,
        /// nOldPassLen7 at 108 and szOldPass8 at 112 to 175, for a size of 176. Each password
        /// buffer is fixed at 64 bytes regardless of its length field.
        /// </summary>
        public int nPassLen5;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szPass6;
        public int nOldPassLen7;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szOldPass8;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESEARCH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_BURIED_TREASURE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public byte bUseDiamond3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_DAILY_QUEST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_ELITE_CHALLENGE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_SKILL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_VICTOR_PATH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public byte bUseDiamond3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RESET_WORLD_CONQUEST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public byte bUseDiamond3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nDefenderID3;
        public uint nID4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SCOUT_DIAMOND_ORE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SCOUT_PLAYER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SCOUT_WORLDRES_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SEARCH_GUILD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public const int Len3 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len3)]
        public byte[] szName4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SET_GUILD_INTRO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// As with the position mark name, the 256-byte introduction buffer is fixed and follows
        /// this int at offset 12. The size is 268.
        /// </summary>
        public int nLen3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szIntroduction4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SET_GUILD_POSITION_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID3;
        public uint nPosition4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The flag is a single byte at offset 8, and the size rounds to 12. The same holds for
        /// bDisplay3 and the other one-flag requests.
        /// </summary>
        public byte bIsRechageGuildAward3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_SET_VIP_DISPLAY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public byte bDisplay3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_BURIED_TREASURE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_ARENA_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nObjID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_ASSIST_DEFENDER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nObjID3;
        /// <summary>
        /// The START_COMBAT requests and UPLOAD_ARENA end in an int count followed by a byte[]. The
        /// target arguments that precede the count differ from one struct to the next.
        /// </summary>
        public int nSize4;
        /// <summary>
        /// This array has no MarshalAs or SizeConst, unlike the fixed text buffers. Nothing in the
        /// layout ties its length to nSize4, so the count and the array agree only if whatever
        /// fills them keeps them equal.
        /// </summary>
        public byte[] nArmyData5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_BURIED_TREASURE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nObjID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_CALL_BOSS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public int nSize5;
        public byte[] nArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_COUNTER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;
        /// <summary>
        /// nID3 ends at offset 12, but the ulong must start on an 8-byte boundary. Four padding
        /// bytes (12 to 15) come before nAssistID4 at 16, and nSize5 follows at 24.
        /// </summary>
        public ulong nAssistID4;
        public int nSize5;
        public byte[] ArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_CUP_WAR_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public int nSize5;
        public byte[] nArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_DIAMOND_ORE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public int nSize5;
        public byte[] nArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_ELITECHALLENGE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nStage3;
        public int nSize4;
        public byte[] nArmyData5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_GLOBAL_MINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nID3;
        public int nSize4;
        public byte[] nArmyData5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_PVP_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        /// <summary>
        /// nMode5 sits between the coordinates and the count. It is the only extra argument that
        /// separates this request's fixed part from the other coordinate-targeted combat starts.
        /// </summary>
        public uint nMode5;
        public int nSize6;
        public byte[] ArmyData7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_RESCUE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        /// <summary>
        /// The coordinates fill 8 to 15, so nObjID5 is already 8-aligned at 16 with no gap, and
        /// nSize6 follows at 24.
        /// </summary>
        public ulong nObjID5;
        public int nSize6;
        public byte[] nArmyData7;

    };
    /// <summary>
    /// This is the only request struct here declared public rather than internal. It is reachable
    /// outside the assembly, while its neighbours are not.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTS_GAMECMD_START_COMBAT_VICTORPATH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nStage3;
        public uint nLevel4;
        public int nSize5;
        public byte[] nArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_WORLDCONQUEST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nStage3;
        /// <summary>
        /// A one-byte flag at offset 12 is followed by a ulong. The marshaled layout inserts three
        /// padding bytes (13 to 15) so that nShadowID5 starts at 16.
        /// </summary>
        public byte bAutoCreate4;
        public ulong nShadowID5;
        public int nSize6;
        public byte[] nArmyData7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_WORLDRES_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public int nSize5;
        public byte[] ArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_START_COMBAT_WORLD_BOSS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        public int nSize5;
        public byte[] nArmyData6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_STORE_BILL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nClientTime3;
        public int nBillLen4;
        /// <summary>
        /// STORE_BILL and STORE_RECEIPT have identical fields: a client time at 8, a length at 12,
        /// then an unsized byte[]. Only the type and header values distinguish them.
        /// </summary>
        public byte[] szBill5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_STORE_RECEIPT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nClientTime3;
        public int nBillLen4;
        public byte[] szBill5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_TRANSFER_RESOURCE_BUILDING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nAutoID3;
        public uint nDstExcelID4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UNEQUIP_EQUIPMENT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEquipID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPDATE_ANDROID_ID_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public byte nType3;
        public int nAndroidIDLen4;
        public byte[] AndroidID5;

        /// <summary>
        /// The nested enum adds nothing to the layout. Its values 1 and 2 fit in the byte nType3
        /// but need a cast, because the enum's underlying type is int.
        /// </summary>
        public enum enum_type
        {
            record_new = 1,
            record_update = 2,
        };
    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPGRADE_ARMY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nFromLevel4;
        public uint nToLevel5;
        public uint nNum6;
        /// <summary>
        /// Five uints follow the header at offsets 8 through 24, so the size is 28.
        /// </summary>
        public uint nAutoID7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPGRADE_MAGIC_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPGRADE_SKILL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public byte bUseDiamond4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPLOAD_ARENA_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nSize3;
        /// <summary>
        /// The count comes directly after the header at offset 8, with no target arguments, unlike
        /// the START_COMBAT requests.
        /// </summary>
        public byte[] nArmyData4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPLOAD_FACEBOOK_ACCOUNT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The 129-byte buffer covers offsets 8 to 136, and trailing padding rounds the size up to
        /// 140.
        /// </summary>
        public const int Len3 = 129;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len3)]
        public byte[] szFacebookAccount4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_UPLOAD_SHADOW_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_CARD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The 17-byte buffer covers offsets 8 to 24, and the size rounds to 28.
        /// </summary>
        public const int Len3 = 17;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len3)]
        public byte[] szCard4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_ACCELERATE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        /// <summary>
        /// nExcelID3 and nNum4 fill 8 to 15, so this ulong sits at 16 with no gap. nTEType6 is at
        /// 24 and bBuyFirst7 at 28, for a size of 32.
        /// </summary>
        public ulong nEventID5;
        public uint nTEType6;
        public byte bBuyFirst7;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_ARMY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_ARMY_WITH_COST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        /// <summary>
        /// This field list matches CTS_GAMECMD_USE_ITEM_ARMY_T and the two item-box requests: two
        /// uints after the header, size 16.
        /// </summary>
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_BOX_RAND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_BOX_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_ENERGY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        public byte bBuyFirst5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_EXP_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        public byte bBuyFirst5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_MOVE_RAND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_MOVE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nPosX4;
        public uint nPosY5;
        /// <summary>
        /// Two coordinates follow nExcelID3 at 12 and 16, and the flag at 20 rounds the size to 24.
        /// The random-move request carries only nExcelID3.
        /// </summary>
        public byte bBuyFirst6;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_RESOURCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        public byte bBuyFirst5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_USE_ITEM_STATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        public byte bBuyFirst5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
        /// <summary>
        /// Compared with the rank-member request, this adds nNum5 at offset 16, so the size is 20.
        /// </summary>
        public uint nNum5;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Several requests below use this page and page size pair as two uints at offsets 8 and
        /// 12, for a size of 16.
        /// </summary>
        public uint nPage3;
        public uint nPageSize4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_GET_CITY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPage3;
        public uint nPageSize4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPage3;
        public uint nPageSize4;

    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTS_GAMECMD_WORLD_BOSS_GET_STATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;

    };
    #endregion
    #region CLIENT_STRUCT
    /// <summary>
    /// Without an explicit StructLayout attribute, a C# struct still defaults to sequential layout.
    /// The 33-byte name covers 0 to 32, then three padding bytes put nPosX3 at 36, and the seven
    /// uints end at 64.
    /// </summary>
    public struct CallBossCityDetail
    {
        public const int Len1 = 33;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len1)]
        public byte[] szName2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nLevel5;
        public uint nArmyForce6;
        public uint nTotalArmyForce7;
        public uint nLeftScore8;
        public uint nCombatArmyUnitNum9;
    };
    /// <summary>
    /// The ulong after nRank1 is aligned to offset 8, leaving bytes 4 to 7 as padding. nScore3 is
    /// at 16, the names span 20 to 83, and the size rounds to 88. CallBossRankPlayer has the same
    /// fields.
    /// </summary>
    public struct CallBossCityRankPlayer
    {
        public uint nRank1;
        public ulong nCharID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szGuildName7;
    };
    /// <summary>
    /// The ulong leads at 0, nLevel2 and nResNum3 sit at 8 and 12, and szName5 spans 16 to 47, for
    /// a size of 48.
    /// </summary>
    public struct CallBossDonationRank
    {
        public ulong nCharID1;
        public uint nLevel2;
        public uint nResNum3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
    };
    /// <summary>
    /// CallBossRankGuild, ChampionshipRankGuild and CupWarRankGuild share this exact field list and
    /// 88-byte layout. So do the player rank structs, except that some name the ulong nCharID2 and
    /// others nAccountID2.
    /// </summary>
    public struct CallBossRankGuild
    {
        public uint nRank1;
        public ulong nGuildID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szLeaderName7;
    };
    public struct CallBossRankPlayer
    {
        public uint nRank1;
        public ulong nCharID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szGuildName7;
    };
    public struct ChampionshipRankGuild
    {
        public uint nRank1;
        public ulong nGuildID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szLeaderName7;
    };
    public struct ChampionshipRankPlayer
    {
        public uint nRank1;
        public ulong nAccountID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szGuildName7;
    };
    /// <summary>
    /// The ulong at offset 0 is followed by four uints, so the size is 24. EquipUnit is the same
    /// without nEquipType2 and has a size of 24 after padding.
    /// </summary>
    public struct CharEquip
    {
        public ulong nEquipID1;
        public uint nEquipType2;
        public uint nExcelID3;
        public uint nLevel4;
        public uint nExp5;
    };
    /// <summary>
    /// Three uints and one flag byte at 12 give a size of 16. FinishedCharQuest below has the same
    /// first three fields without the flag.
    /// </summary>
    public struct CharQuest
    {
        public uint nType1;
        public uint nVal2;
        public uint nExtVal3;
        public byte bFinished4;
    };
    /// <summary>
    /// nAccountID1 is at 0 and szName3 at 8 to 39. nLevel4 is at 40, szGuildName6 at 44 to 75, then
    /// positions at 76 and 80 and nProtectTime9 at 84. That ends at 88, already a multiple of 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CityCard
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len2)]
        public byte[] szName3;
        public uint nLevel4;
        public const int Len5 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len5)]
        public byte[] szGuildName6;
        public uint nPosX7;
        public uint nPosY8;
        public uint nProtectTime9;
    }
    public struct CollectMarchStatus
    {
        public ulong nEventID1;
        public uint nType2;
        public uint nLevel3;
        public uint nPosX4;
        public uint nPosY5;
        public uint nLeftTime6;
        public uint nTotalTime7;
        /// <summary>
        /// This float is a 4-byte single-precision value placed between uints, so it adds no
        /// padding.
        /// </summary>
        public float fProduction8;
        public uint nLootResNum9;
        public uint nLoad10;
        public uint nCombatType11;
    };
    /// <summary>
    /// CombatLogArmyUnit repeats these seven fields in the same order and appends nHurtNum8 and
    /// nDeadNum9, so its first 28 bytes line up with this struct.
    /// </summary>
    public struct CombatArmyUnit
    {
        public uint nRow1;
        public uint nCol2;
        public uint nExcelID3;
        public uint nLevel4;
        public float fAtk5;
        public float fDef6;
        public uint nNum7;
    };
    [StructLayout(LayoutKind.Sequential)]
    public struct CombatLog
    {
        public uint nRand1;
        /// <summary>
        /// bAttackerFirst2 sits at offset 4 and is padded to 8, where nCombatType3 starts.
        /// nCombatResult4 is at 12, AttackerAccountID5 lands 8-aligned at 16, and AttackerName9
        /// then starts at 32.
        /// </summary>
        public byte bAttackerFirst2;
        public uint nCombatType3;
        public uint nCombatResult4;
        public ulong AttackerAccountID5;
        public uint AttackerLevel6;
        public uint AttackerHeadID7;
        public const int Len8 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len8)]
        public byte[] AttackerName9;
        public uint nAttackerPosX10;
        public uint nAttackerPosY11;
        public const int Len12 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len12)]
        public byte[] AttackerGuildName13;
        /// <summary>
        /// The attacker block ends at 104, which is 8-aligned, so DefenderAccountID14 starts there
        /// with no padding.
        /// </summary>
        public ulong DefenderAccountID14;
        public uint DefenderLevel15;
        public uint DefenderHeadID16;
        public const int Len17 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len17)]
        public byte[] DefenderName18;
        public uint nDefenderPosX19;
        public uint nDefenderPosY20;
        public const int Len21 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len21)]
        public byte[] DefenderGuildName22;
        public const int Len23 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len23)]
        public byte[] szObjName24;
        public const int Len25 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len25)]
        public byte[] szObjGuildName26;
        public float fAttackerCrit27;
        public float fAttackerResist28;
        public float fAttackerAvoid29;
        public float fAttackerAccurate30;
        public float fDefenderCrit31;
        public float fDefenderResist32;
        public float fDefenderAvoid33;
        public float fDefenderAccurate34;
        public uint AttackerFleetMissleID35;
        public float AttackerFleetMissileAtk36;
        public float AttackerFleetMissileRate37;
        /// <summary>
        /// Each of the four one-byte Open flags is followed by a uint ID or the unit counts, so the
        /// marshaled layout inserts three padding bytes after each.
        /// </summary>
        public byte AttackerFleetMissileOpen38;
        public uint AttackerFleetArtilleryID39;
        public float AttackerFleetArtilleryAtk40;
        public float AttackerFleetArtilleryRate41;
        public byte AttackerFleetArtilleryOpen42;
        public uint DefenderFleetMissileID43;
        public float DefenderFleetMissileAtk44;
        public float DefenderFleetMissileRate45;
        public byte DefenderFleetMissileOpen46;
        public uint DefenderFleetArtilleryID47;
        public float DefenderFleetArtilleryAtk48;
        public float DefenderFleetArtilleryRate49;
        public byte DefenderFleetArtilleryOpen50;
        public uint nAttackerUnitNum51;
        public uint nDefenderUnitNum52;
        /// <summary>
        /// The three counts close the fixed part of the log. This struct has no array fields for
        /// any list they may count.
        /// </summary>
        public uint nLootNum53;
    };
    public struct CombatLogArmyUnit
    {
        public uint nRow1;
        public uint nCol2;
        public uint nExcelID3;
        public uint nLevel4;
        public float fAtk5;
        public float fDef6;
        public uint nNum7;
        public uint nHurtNum8;
        public uint nDeadNum9;
    };
    /// <summary>
    /// This has the same leading fields as CupWarCityListUnit plus nArmyDeployNum8. The 33-byte
    /// name again leaves three padding bytes before nPosX3 at 36.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CupWarCityDetail
    {
        public const int Len1 = 33;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len1)]
        public byte[] szName2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nLevel5;
        public uint nArmyForce6;
        public uint nTotalArmyForce7;
        public uint nArmyDeployNum8;
    }
    public struct CupWarCityListUnit
    {
        public const int Len1 = 33;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len1)]
        public byte[] szName2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nLevel5;
        public uint nArmyForce6;
        public uint nTotalArmyForce7;
    };
    public struct CupWarRankGuild
    {
        public uint nRank1;
        public ulong nGuildID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szLeaderName7;
    };
    public struct CupWarRankPlayer
    {
        public uint nRank1;
        public ulong nAccountID2;
        public uint nScore3;
        public const int Len4 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len4)]
        public byte[] szName5;
        public const int Len6 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len6)]
        public byte[] szGuildName7;
    };
    /// <summary>
    /// Three uints are followed by two flag bytes at 12 and 13, which round to a size of 16.
    /// FinishedDailyQuest keeps only the three uints.
    /// </summary>
    public struct DailyQuest
    {
        public uint nType1;
        public uint nStar2;
        public uint nCurVal3;
        public byte bFinished4;
        public byte bAccepted5;
    };
    /// <summary>
    /// nEventID1 takes 0 to 7, eight uints follow at 8 to 39, and the names span 40 to 71 and 72 to
    /// 103. nGuildID14 is already 8-aligned at 104, so the size is 112.
    /// </summary>
    public struct DefendMarchStatus
    {
        public ulong nEventID1;
        public uint nCombatType2;
        public uint nMarchType3;
        public uint nMarchTime4;
        public uint nTotalTime5;
        public uint nPeerPosX6;
        public uint nPeerPosY7;
        public uint nCombatPosX8;
        public uint nCombatPosY9;
        public const int Len10 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len10)]
        public byte[] szName11;
        public const int Len12 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len12)]
        public byte[] szDstName13;
        public ulong nGuildID14;
    };
    public struct EliteChallengeStageStatus
    {
        public uint nStage1;
        public uint nTotalForce2;
        public uint nLeftForce3;
        public byte bFinished4;
        public byte bFetched5;
    };
    public struct EquipUnit
    {
        public ulong nEquipID1;
        public uint nExcelID2;
        public uint nLevel3;
        public uint nExp4;
    };
    /// <summary>
    /// nType3 is at 8, and each short needs 2-byte alignment, so the shorts sit at 10, 12 and 14
    /// after one padding byte. The size is 16, and each extra datum ranges from -32768 to 32767.
    /// </summary>
    public struct ExtTileUnit
    {
        public uint nPosX1;
        public uint nPosY2;
        public byte nType3;
        public short nExtData4;
        public short nExtData5;
        public short nExtData6;
        /// <summary>
        /// city_type has int as its underlying type with values 1 to 6. These fit in the byte
        /// nType3 but need a cast, and the enum takes no space in the layout.
        /// </summary>
        public enum city_type
        {
            type_char_city = 1,
            type_worldres = 2,
            type_cup_war_city = 3,
            type_diamond_ore = 4,
            type_world_boss = 5,
            type_world_summon_dragon = 6,
        };
    };
    [StructLayout(LayoutKind.Sequential)]
    internal struct FinishedBuildingQuest
    {
        public uint nBuildingID1;
        public uint nVal2;
    }
    [StructLayout(LayoutKind.Sequential)]
    internal struct FinishedCharQuest
    {
        public uint nType1;
        public uint nVal2;
        public uint nExtVal3;
    }
    [StructLayout(LayoutKind.Sequential)]
    internal struct FinishedDailyQuest
    {
        public uint nType1;
        public uint nStar2;
        public uint nCurVal3;
    }
    /// <summary>
    /// The bytes at 4 and 12 each pad to the next uint or to the end, so the offsets are 0, 4, 8
    /// and 12 and the size is 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FreeDiamondStatus
    {
        public uint nExcelID1;
        public byte bOnOff2;
        public uint nDiamond3;
        public byte CanFetch4;
    }
    /// <summary>
    /// FriendUnit repeats these first fields up to nHeadID5, then adds bCanWater6, login time,
    /// force and a guild name. Its nTotalArmyForce sits at a different offset than here.
    /// </summary>
    public struct FriendApplyUnit
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len2)]
        public byte[] szName3;
        public uint nLevel4;
        public uint nHeadID5;
        public uint nTotalArmyForce6;
    };
    public struct FriendUnit
    {
        public ulong nAccountID1;
        public const int Len2 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len2)]
        public byte[] szName3;
        public uint nLevel4;
        public uint nHeadID5;
        public byte bCanWater6;
        public uint nLastLoginTime7;
        public uint nTotalArmyForce8;
        public const int Len9 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Len9)]
        public byte[] szGuildName10;
    };
    #endregion
}

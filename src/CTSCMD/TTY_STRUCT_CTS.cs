/*
 * Declares message layouts: an enum of TTY_CLIENT message codes and one struct per game command.
 * Every command struct opens with the same two fields, a Byte nCmd1 followed by a UInt32
 * nGameCmd2, then lists that command's own arguments in declaration order. Fixed-width text sits
 * in Byte arrays whose size comes from a const declared beside them. Each array with no declared
 * size is directly preceded by an int or Int32 field. The declarations hold no methods and no
 * shared state.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace CTSCMD
{
    #region	//枚举
    /// <summary>
    /// The codes run from 3 to 8 and no member has the value 0, so an unassigned field or
    /// default(CTS_MSG) matches none of them.
    /// </summary>
    enum CTS_MSG
    {
        TTY_CLIENT_LPGAMEPLAY_LOGIN = 3,
        TTY_CLIENT_LPGAMEPLAY_CREATECHAR = 4,
        TTY_CLIENT_LPGAMEPLAY_CREATEACCOUNT = 5,
        TTY_CLIENT_LPGAMEPLAY_GAME_CMD = 6,
        TTY_CLIENT_LPGAMEPLAY_LOGOUT = 7,
        TTY_CLIENT_LPGAMEPLAY_LOGIN_BY_DEVICEID = 8,
    }
    #endregion

    #region//结构
    unsafe struct CTS_GAMECMD_OPERATE_CONSCRIPT_SOLDIER_T
    {
        /// <summary>
        /// Under the default sequential marshaling layout, three padding bytes follow this Byte
        /// header so nGameCmd2 starts at offset 4. This struct then measures 1+3+4+4+4+4 = 20
        /// bytes.
        /// </summary>
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nExcelID3;
        public UInt32 nLevel4;
        public UInt32 nNum5;
    };

    unsafe struct CTS_GAMECMD_OPERATE_CONTRIBUTE_ALLIANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nGold3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_CONVERT_DIAMOND_GOLD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nDiamond3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_CREATE_ALLI_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// A const belongs to the type, not to each instance, so it adds no bytes. It feeds
        /// SizeConst below, so the marshaler writes exactly 32 name bytes and the struct comes to 8
        /// + 32 = 40 bytes.
        /// </summary>
        public const int len3 = 32;

        /// <summary>
        /// MarshalAs takes effect only when the struct passes through the interop marshaler, for
        /// example Marshal.StructureToPtr. In managed memory the field is just a reference to a
        /// separately allocated array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = len3)]
        public Byte[] szAllianceName4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_DELETE_ENEMY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// Offset 8 is already 8-aligned after the header, so the UInt64 follows without padding
        /// and the struct totals 16 bytes.
        /// </summary>
        public UInt64 nEnemyID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_DELETE_FRIEND_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nFriendID3;
    };

    /// <summary>
    /// Carries nothing beyond the two shared header fields.
    /// </summary>
    unsafe struct CTS_GAMECMD_OPERATE_DISMISS_ALLI_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_DISMISS_SOLDIER_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nExcelID3;
        public UInt32 nLevel4;
        public UInt32 nNum5;
    };

    unsafe struct CTS_GAMECMD_OPERATE_DRAW_LOTTERY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_EXIT_ALLI_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_EXIT_TRAINING_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_EXPEL_ALLI_MEMBER_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nMemberID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_FETCH_CHRISTMAS_TREE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_FETCH_GOLD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nAutoID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_FETCH_LOTTERY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nMoneyType3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_FETCH_MAIL_REWARD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nMailID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_FIRE_HERO_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_GET_HERO_HIRE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_GET_HERO_REFRESH_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_OPERATE_HIRE_HERO_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nSlotID3;
        /// <summary>
        /// nSlotID3 ends at offset 12, so sequential layout inserts 4 padding bytes to place the
        /// UInt64 at offset 16. That gives a 24-byte struct.
        /// </summary>
        public UInt64 nHeroID4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_JOIN_ALLI_NAME_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public const int len3= 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = len3)]
        public Byte[] szAllianceName4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_JOIN_ALLI_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nAllianceID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_LEVELUP_HERO_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
    };

    // CTS_GAMECMD_OPERATE_MOVE_CITY_T stands once, in CMNCMD/CTSCommand.cs (with nNum5).

    unsafe struct CTS_GAMECMD_OPERATE_PRODUCE_GOLD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nAutoID3;
        public UInt32 nProductionChoice4;

        /// <summary>
        /// Nested enum holding the values 0 to 3 for nProductionChoice4. The field is UInt32 and
        /// the enum's underlying type is int, so storing a value needs an explicit cast; for
        /// example, (UInt32)enum_produce.PRODUCE_FOUR yields 2.
        /// </summary>
        public enum enum_produce
        {
            PRODUCE_HALF = 0,
            PRODUCE_ONE = 1,
            PRODUCE_FOUR = 2,
            PRODUCE_EIGHT = 3,
        };
    };

    unsafe struct CTS_GAMECMD_OPERATE_READ_NOTIFICATION_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nNotificationID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_REFUSE_FRIEND_APPLY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nPeerAccountID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_REFUSE_JOIN_ALLI_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nApplicantID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_REGISTER_ACCOUNT_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public const int len3 = 32;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = len3)]
        public Byte[] szAccount4;
        /// <summary>
        /// Neither szPass6 nor szOldPass8 declares a size, so the Int32 placed directly before each
        /// array is the only value in the struct that records a length. Keep each length field in
        /// step with its array when filling the struct.
        /// </summary>
        public Int32 nPassLen5;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szPass6;
        public Int32 nOldPassLen7;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szOldPass8;
    };

    unsafe struct CTS_GAMECMD_OPERATE_RESEARCH_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nExcelID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_SELL_ITEM_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// nNum4 occupies offsets 16 to 19, and trailing padding rounds the size up to 24 so the
        /// struct keeps the UInt64's 8-byte alignment.
        /// </summary>
        public UInt64 nItemID3;
        public UInt32 nNum4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_SET_ALLI_INTRO_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public int nLen3;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szIntroduction4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_SET_ALLI_POSITION_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nMemberID3;
        public UInt32 nPosition4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_SET_VIP_DISPLAY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// A Byte occupies one byte here, while a bool field would marshal as a four-byte value by
        /// default.
        /// </summary>
        public Byte bVipDisplay3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_STEAL_GOLD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nPeerAccountID3;
        public UInt32 nAutoID4;
    };

    unsafe struct CTS_GAMECMD_OPERATE_TAVERN_REFRESH_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public int nUseItem3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_UPGRADE_BUILDING_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nAutoID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_UPGRADE_SOLDIER_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nExcelID3;
        public UInt32 nFromLevel4;
        public UInt32 nToLevel5;
        public UInt32 nNum6;
    };

    unsafe struct CTS_GAMECMD_OPERATE_UPLOAD_BILL_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nClientTime3;
        public int nTextLen4;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szText5;
    };

    unsafe struct CTS_GAMECMD_OPERATE_WATERING_CHRISTMAS_TREE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nPeerAccountID3;
    };

    unsafe struct CTS_GAMECMD_OPERATE_WRITE_SIGNATURE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// With 129 fixed bytes the fields end at offset 137. Because the widest member is a
        /// UInt32, the marshaled size rounds up to 140.
        /// </summary>
        public const int len3 = 129;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = len3)]
        public Byte[] szSignature4;
    };

    /// <summary>
    /// Field for field this matches CTS_GAMECMD_POSITION_MARK_CHG_RECORD_T, and only the type name
    /// differs. An edit to one layout has to be repeated in the other to keep them alike.
    /// </summary>
    unsafe struct CTS_GAMECMD_POSITION_MARK_ADD_RECORD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public UInt32 nHeadID5;
        public int nLength6;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szName7;
    };

    unsafe struct CTS_GAMECMD_POSITION_MARK_CHG_RECORD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public UInt32 nHeadID5;
        public int nLength6;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] szName7;
    };

    unsafe struct CTS_GAMECMD_POSITION_MARK_DEL_RECORD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
    };

    unsafe struct CTS_GAMECMD_POSITION_MARK_GET_RECORD_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_PREPARE_INSTANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public int nExcelID3;
        public UInt64 nInstanceID4;
        public int nVal5;
    };

    unsafe struct CTS_GAMECMD_QUIT_INSTANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public Int32 nExcelID3;
        public UInt64 nInstanceID4;
    };

    unsafe struct CTS_GAMECMD_READ_MAIL_ALL_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nMailType3;
    };

    unsafe struct CTS_GAMECMD_READ_MAIL_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nMailID3;
    };

    unsafe struct CTS_GAMECMD_RECALL_ARMY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nEventID3;
    };

    unsafe struct CTS_GAMECMD_RECHARGE_TRY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public Int32 nDiamond3;
    };

    unsafe struct CTS_GAMECMD_RECOVER_ENERGY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_REFRESH_DAILY_QUEST_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_REPLACE_EQUIP_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
        public int nEquipType4;
        public UInt64 nItemID5;
    };

    unsafe struct CTS_GAMECMD_RESET_DAILY_QUEST_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_ARENA_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nObjID3;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_GOLDMINE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nArea3;
        public UInt32 nLevel4;
        public UInt32 nIdx5;
        /// <summary>
        /// As in the other START_COMBAT structs, the int directly before nHeroData7 is the only
        /// field that records a size for that undeclared-length array.
        /// </summary>
        public int nSize6;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData7;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_INSTANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// The two flag Bytes sit at offsets 8 and 9, so two padding bytes move nStopLevel5 to
        /// offset 12. nInstanceID6 then lands on offset 16, and nNum7 follows at 24.
        /// </summary>
        public Byte bAutoCombat3;
        public Byte bAutoSupply4;
        public UInt32 nStopLevel5;
        public UInt64 nInstanceID6;
        public int nNum7;

        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData8;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_PVP_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nObjID3;
        public int nSize4;

        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData5;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_VALORCITY_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;

        public UInt32 nPosX3;
        public UInt32 nPosY4;

        public int nSize5;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData6;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_VICTORPATH_T_OLD
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nLevel3;
        public int nSize4;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData5;
    };

    unsafe struct CTS_GAMECMD_START_COMBAT_WORLDRES_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt32 nPosX3;
        public UInt32 nPosY4;
        public int nSize5;
        [MarshalAs(UnmanagedType.ByValArray)]
        public Byte[] nHeroData6;
    };

    unsafe struct CTS_GAMECMD_START_INSTANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nInstanceID3;
    };

    /// <summary>
    /// Declared public, unlike the other command structs here, so it is visible outside this
    /// assembly.
    /// </summary>
    public unsafe struct CTS_GAMECMD_STOP_COMBAT_INSTANCE_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nInstanceID3;
    };

    unsafe struct CTS_GAMECMD_TRAINING_OVER_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
    };

    unsafe struct CTS_GAMECMD_UNMOUNT_ITEM_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
        public UInt64 nEquipID4;
        public int nSlotIdx5;
    };

    unsafe struct CTS_GAMECMD_USE_DRUG_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        /// <summary>
        /// Each element of HeroIDs4 is a UInt64, so three IDs take 24 bytes of array data after
        /// this count.
        /// </summary>
        public int nNum3;
        [MarshalAs(UnmanagedType.ByValArray)]
        public UInt64[] HeroIDs4;
    };

    unsafe struct CTS_GAMECMD_USE_ITEM_T
    {
        public Byte nCmd1;
        public UInt32 nGameCmd2;
        public UInt64 nHeroID3;
        public int nExcelID4;
        public int nNum5;
    };

    /// <summary>
    /// Public struct with no header fields, unlike the command structs. Its fields are 4, 4 and 8
    /// bytes, so the UInt64 lands on offset 8 without padding and the struct totals 16 bytes.
    /// </summary>
    public struct HeroDeploy
    {
        public UInt32 nCol1;
        public UInt32 nRow2;
        public UInt64 nHeroID3;
    };

    #endregion
}

/*
 * Groups data-only types: three result structs that each pair a byte nCmd1 with an int nRst2
 * listed by their nested enum_rst, two message-number enums, a lottery enum, and small records
 * built from uint, ulong, int and byte fields. None of them has methods. In a default struct the
 * byte[] fields start null, and because arrays are reference types, copying a struct shares the
 * same array. The len and Len constants next to each array aren't tied to it by the code, so
 * sizing depends on whoever fills the array.
 */
namespace STCCMD
{
    public struct TTY_LPGAMEPLAY_CLIENT_GAME_CMD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    public struct TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T
    {
        /// <summary>
        /// The codes have gaps: 8, 10, 11 and 13 aren't used, and the error values run from 241 up
        /// to 255, the top of the byte range, even though nRst2 is an int.
        /// </summary>
        public enum enum_rst
        {
            TTY_LOGIN_RST_SUCCEED = 1,
            TTY_LOGIN_RST_BADACCOUNT = 2,
            TTY_LOGIN_RST_BADPASS = 3,
            TTY_LOGIN_RST_ALREADYINTHIS = 4,
            TTY_LOGIN_RST_ALREADYINOTHER = 5,
            TTY_LOGIN_RST_OTHEREER = 6,
            TTY_LOGIN_RST_REFUSED = 7,
            TTY_LOGIN_RST_LOGININPROCESS = 9,
            TTY_LOGIN_RST_NOCHAR = 12,
            TTY_LOGIN_RST_LOADCHAR = 14,
            TTY_LOGIN_RST_ACCOUNT_BANNED = 15,
            TTY_LOGIN_RST_DEVICE_BANNED = 16,
            TTY_LOGIN_RST_CHAR_BANNED = 17,
            TTY_LOGIN_RST_GROUP_ERR = 18,
            TTY_LOGIN_RST_DBERR = 241,
            TTY_LOGIN_RST_TRANSACTION_TIMEOUT = 246,
            TTY_LOGIN_RST_OUTOF_TRANSACTION = 247,
            TTY_LOGIN_RST_SQLERR = 254,
            TTY_LOGIN_RST_UNKNOWNERR = 255,
        }
        public byte nCmd1;
        /// <summary>
        /// nRst2 is an int, so casting a value that enum_rst doesn't list to enum_rst raises no
        /// error.
        /// </summary>
        public int nRst2;
        /// <summary>
        /// len3, len5 and len7 (64, 32, 33) are compile-time constants, not array sizes; the arrays
        /// that follow can have any length or be null.
        /// </summary>
        public const int len3 = 64;
        public byte[] szDeviceID4;
        public const int len5 = 32;
        public byte[] szAccount6;
        public const int len7 = 33;
        public byte[] szPass8;
        public uint nRealGroupID9;
    }
    /// <summary>
    /// Uses 91 to 93, which don't overlap the 3 to 32 range of TTY_STC_MSG.
    /// </summary>
    internal enum STC_MSG
    {
        CAAFS4Web_CLIENT_CAAFS4WebINFO = 91,
        CAAFS4Web_CLIENT_QUEUEINFO = 92,
        CAAFS4Web_CLIENT_GOTOCLS4Web = 93,
    }
    public struct TTY_LPGAMEPLAY_CLIENT_CREATEACCOUNT_RST_T
    {
        /// <summary>
        /// Here 0 is success and 1 to 10 are failures, the reverse of the login enum, where 1 means
        /// succeeded.
        /// </summary>
        public enum enum_rst
        {
            TTY_ACCOUNT_CREATE_RST_OK = 0,
            TTY_ACCOUNT_CREATE_RST_GS_CNTR_ERR = 1,
            TTY_ACCOUNT_CREATE_RST_DB_ERR = 2,
            TTY_ACCOUNT_CREATE_RST_SQL_ERR = 3,
            TTY_ACCOUNT_CREATE_RST_TIMEOUT = 4,
            TTY_ACCOUNT_CREATE_RST_DUP = 5,
            TTY_ACCOUNT_CREATE_RST_NAME_INVALID = 6,
            TTY_ACCOUNT_CREATE_RST_DEVICE_BANNED = 7,
            TTY_ACCOUNT_CREATE_RST_IP_BANNED = 8,
            TTY_ACCOUNT_CREATE_RST_DEVICE_ID_EXISTS = 9,
            TTY_ACCOUNT_CREATE_RST_DEVICE_ID_EXISTS_IN_OTHER_GROUP = 10,
        }
        public byte nCmd1;
        public int nRst2;
        public const int szAccountLen3 = 32;
        public byte[] szAccount4;
    }
    public struct TTY_LPGAMEPLAY_CLIENT_CREATECHAR_RST_T
    {
        public enum enum_rst
        {
            /// <summary>
            /// Also uses 0 for success; 2, 3 and 4 mean the same as in account creation (DB error,
            /// SQL error, timeout), but 1 and 5 mean different things.
            /// </summary>
            TTY_CHAR_CREATE_RST_OK = 0,
            TTY_CHAR_CREATE_RST_NAMEDUP = 1,
            TTY_CHAR_CREATE_RST_DB_ERR = 2,
            TTY_CHAR_CREATE_RST_SQL_ERR = 3,
            TTY_CHAR_CREATE_RST_TIMEOUT = 4,
            TTY_CHAR_CREATE_RST_ALREADYEXISTCHAR = 5,
            TTY_CHAR_CREATE_RST_WORLD_FULL = 6,
            TTY_CHAR_CREATE_RST_POSITION_DUP = 7,
            TTY_CHAR_CREATE_RST_NAME_INVALID = 8,
        }
        public byte nCmd1;
        public int nRst2;
    }
    internal struct WorldResSimpleInfoOld
    {
        public ulong nID1;
        public uint nType2;
        public uint nLevel3;
        public uint nPosX4;
        public uint nPosY5;
    }
    /// <summary>
    /// none is 0, so a default lottery_type value is none.
    /// </summary>
    internal enum lottery_type
    {
        none = 0,
        item = 1,
        diamond = 2,
        gold = 3,
    }
    /// <summary>
    /// The two times are signed ints, so nEndTime2 minus nBeginTime1 goes negative when the end is
    /// earlier than the begin.
    /// </summary>
    internal struct TrainingTimeEvent
    {
        public int nBeginTime1;
        public int nEndTime2;
        public ulong nHeroID3;
        public uint nExp4;
    }
    internal struct UseItemDesc
    {
        public int nNum1;
    }
    /// <summary>
    /// Entries 3 to 6 match the names of the structs above minus the _T suffix, but the code
    /// doesn't link them; 7 and 32 have no struct here.
    /// </summary>
    internal enum TTY_STC_MSG
    {
        TTY_LPGAMEPLAY_CLIENT_LOGIN_RST = 3,
        TTY_LPGAMEPLAY_CLIENT_CREATECHAR_RST = 4,
        TTY_LPGAMEPLAY_CLIENT_CREATEACCOUNT_RST = 5,
        TTY_LPGAMEPLAY_CLIENT_GAME_CMD = 6,
        TTY_LPGAMEPLAY_CLIENT_LOGOUT_RST = 7,
        TTY_LPGAMEPLAY_CLIENT_NOTIFY = 32,
    }
    public struct ValorCity
    {
        public ulong nID1;
        public uint nType2;
        public uint nPosX3;
        public uint nPosY4;
        public uint nRecoverTimeLeft5;
        public uint nCup6;
        /// <summary>
        /// Len7 = 32 isn't applied to szName8; check the length wherever the array is filled.
        /// </summary>
        public const int Len7 = 32;
        public byte[] szName8;
        public uint nProf9;
        public uint nInitProf10;
        public uint nRecoverTime11;
    }
    /// <summary>
    /// Shares nRank1, a Len3 of 32, szName4 and the diamond, cup and level fields with ValorWarMan,
    /// which adds nHeadID5 and has an account id where this has an alliance id.
    /// </summary>
    internal struct ValorWarAlliance
    {
        public uint nRank1;
        public ulong nAllianceID2;
        public const int Len3 = 32;
        public byte[] szName4;
        public uint nDiamond5;
        public uint nCup6;
        public uint nLevel7;
    }
    internal struct ValorWarMan
    {
        public uint nRank1;
        public ulong nAccountID2;
        public const int Len3 = 32;
        public byte[] szName4;
        public uint nHeadID5;
        public uint nDiamond6;
        public uint nCup7;
        public uint nLevel8;
    }
    internal struct TechnologyUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
    }
    internal struct TerrainUnit
    {
        public uint nPosX1;
        public uint nPosY2;
        /// <summary>
        /// All three are bytes holding 0 to 255; canBuild3 is a byte, not a bool.
        /// </summary>
        public byte canBuild3;
        public byte nFloor4;
        public byte nFloor5;
    }
    public struct SoldierUnit
    {
        public uint nExcelID1;
        public uint nLevel2;
        /// <summary>
        /// nNum3 is a signed int, while the two fields before it are uint.
        /// </summary>
        public int nNum3;
    }
}

/*
 * Holds a result code and a single byte, bVipDisplay2; the named codes are success, database and
 * SQL errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_SET_VIP_DISPLAY_T
    {
        public int nRst1;
        public byte bVipDisplay2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

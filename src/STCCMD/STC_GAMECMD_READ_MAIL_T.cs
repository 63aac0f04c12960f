/*
 * Holds int nRst1 for the enum_rst values 0, -200 and -201, plus a uint nMailID2.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_READ_MAIL_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public uint nMailID2;
    }
}

/*
 * Holds int nRst1 for the enum_rst values 0, -1, -200 or -201, and a uint nMailType2.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_READ_MAIL_ALL_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_ERR_TYPE = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public uint nMailType2;
    }
}

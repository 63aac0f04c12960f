/*
 * Holds int nRst1 for the enum_rst codes 0, -200 and -201, plus the signed ints nNum2 and
 * nMaxPage3.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_WORLDCITY_GETLOG_ALLIANCE_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public int nNum2;
        public int nMaxPage3;
    }
}

/*
 * Holds nRst1, an int for the enum_rst values 0, -200 and -201, and an int nNum2.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_POSITION_MARK_GET_RECORD_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public int nNum2;
    }
}

/*
 * Holds only a result code; -1 names a generic failure and -220 an over-long prompt, besides the
 * database errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_POSITION_MARK_CHG_RECORD_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_FAIL = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
            RST_PROMPT_TOO_LONG = -220,
        }
    }
}

/*
 * Holds only a result code; -1 names an insert failure and -220 over-long text, besides the
 * database errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_UPLOAD_BILL_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_INSERT_FAIL = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
            RST_TEXT_TOO_LONG = -220,
        }
    }
}

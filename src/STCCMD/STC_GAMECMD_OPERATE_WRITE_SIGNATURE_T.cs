/*
 * Holds only a result code: zero for success, -200 and -201 for database and SQL errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_WRITE_SIGNATURE_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

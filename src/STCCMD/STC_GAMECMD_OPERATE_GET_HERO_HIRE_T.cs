/*
 * Holds a result code and a signed count nNum2; the named failures are database and SQL errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_GET_HERO_HIRE_T
    {
        public int nRst1;
        public int nNum2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

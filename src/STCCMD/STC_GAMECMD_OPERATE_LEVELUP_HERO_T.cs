/*
 * Holds only a result code; -1 names a hero failure, -200 and -201 database and SQL errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_LEVELUP_HERO_T
    {
        public int nRst1;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_HERO_ERR = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

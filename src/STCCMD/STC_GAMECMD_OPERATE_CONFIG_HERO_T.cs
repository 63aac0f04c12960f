/*
 * Holds a result code and a signed int, nProf2.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_CONFIG_HERO_T
    {
        public int nRst1;
        public int nProf2;
        public enum enum_rst : int
        {
            /// <summary>
            /// Success is 1 here, not 0, so a zero nRst1 matches no named code.
            /// </summary>
            RST_OK = 1,
            RST_HERO_ERR = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

/*
 * Holds one int, nRst1, whose listed values the nested enum_rst names (0, -2, -3, -200, -201); any
 * other int is still accepted.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_PREPARE_INSTANCE_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_TYPE = -2,
            RST_HERO = -3,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
    }
}

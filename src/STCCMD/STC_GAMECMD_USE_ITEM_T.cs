/*
 * Holds int nRst1 for enum_rst codes and an int nType2; RST_USE_IN_COMBAT jumps to -15 instead of
 * following -1.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_USE_ITEM_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_ITEM_ERR = -1,
            RST_USE_IN_COMBAT = -15,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public int nType2;
    }
}

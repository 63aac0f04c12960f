/*
 * Holds int nRst1 for the enum_rst codes 0, -1, -2, -200 and -201, plus a uint nPrice2.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_REFRESH_DAILY_QUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_REWARD_NOT_FETCH = -1,
            RST_DIAMOND_NOT_ENOUGH = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public uint nPrice2;
    }
}

/*
 * Holds int nRst1 for enum_rst codes and a uint nPrice2; the numbers differ from
 * REFRESH_DAILY_QUEST, where -2 is RST_DIAMOND_NOT_ENOUGH, while here -2 is RST_FREE_TIMES_LEFT.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_RESET_DAILY_QUEST_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_REWARD_NOT_FETCH = -1,
            RST_FREE_TIMES_LEFT = -2,
            RST_DIAMOND_NOT_ENOUGH = -3,
            RST_NO_RESET_TIMES_LEFT = -4,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public uint nPrice2;
    }
}

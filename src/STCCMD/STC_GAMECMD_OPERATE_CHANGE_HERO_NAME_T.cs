/*
 * Holds a result code and an unsigned diamond count; the enum separates hero and diamond failures
 * from database ones.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_CHANGE_HERO_NAME_T
    {
        public int nRst1;
        public uint nDiamond2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_HERO = -1,
            RST_NO_DIAMOND = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

/*
 * Holds a result code plus unsigned diamond and gold counts; the enum tells a zero diamond amount
 * apart from too few.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_CONVERT_DIAMOND_GOLD_T
    {
        public int nRst1;
        public uint nDiamond2;
        public uint nGold3;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DIAMOND_0 = -1,
            RST_DIAMOND_NOT_ENOUGH = -2,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

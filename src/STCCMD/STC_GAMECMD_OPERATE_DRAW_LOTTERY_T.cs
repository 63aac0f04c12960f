/*
 * Holds a result code with unsigned type, price and choice fields and a signed count; only zero,
 * success, has a name.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_DRAW_LOTTERY_T
    {
        public int nRst1;
        public uint nType2;
        public uint nPrice3;
        public uint nChoice4;
        public int nNum5;
        public enum enum_rst : int
        {
            RST_OK = 0,
        }
    }
}

/*
 * Holds int nRst1 (0 or -10 per enum_rst) and four uint fields; unlike its neighbours, this enum
 * has no -200 or -201 codes.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_RECHARGE_DIAMOND_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_ADD_FAIL = -10,
        }
        public int nRst1;
        public uint nAddedDiamond2;
        public uint nGiftDiamond3;
        public uint nVip4;
        public uint nAddedVipPoint5;
    }
}

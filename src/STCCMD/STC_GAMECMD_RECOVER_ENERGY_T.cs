/*
 * Holds int nRst1 for enum_rst codes and three uint values; being unsigned, nEnergy2,
 * nOccupiedEnergy3 and nTimeLeft4 wrap instead of going negative.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_RECOVER_ENERGY_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public uint nEnergy2;
        public uint nOccupiedEnergy3;
        public uint nTimeLeft4;
    }
}

/*
 * Holds two uint fields, nPosX1 and nPosY2, with no result code.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_WORLD_RES_CLEAR_T
    {
        public uint nPosX1;
        public uint nPosY2;
    }
}

/*
 * Same two-uint layout as TechnologyUnit, with no result code.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_RESEARCH_TE_T
    {
        public uint nExcelID1;
        public uint nLevel2;
    }
}

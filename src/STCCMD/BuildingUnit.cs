/*
 * Value struct holding two uint IDs and a level for one building.
 */
namespace STCCMD
{
    public struct BuildingUnit
    {
        public uint nAutoID1;
        public uint nExcelID2;
        public uint nLevel3;
    }
}

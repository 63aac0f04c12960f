/*
 * Internal struct holding a begin/end time pair, two IDs and a type.
 */
namespace STCCMD
{
    internal struct BuildingTEUnit
    {
        public uint nBeginTime1;
        public uint nEndTime2;
        public uint nAutoID3;
        public uint nExcelID4;
        public uint nType5;
    }
}

/*
 * Plain struct holding a quest type, a value and a byte finished flag.
 */
namespace STCCMD
{
    public struct BuildingQuest
    {
        public uint nType1;
        public uint nBuildingID2; //不为0时只能在此建筑中前往：0表示无指定唯一建筑物
        public uint nVal3;
        public byte bFinished4;
    }
}

/*
 * Daily quest state: type, star count, current value, and finished and accepted byte flags.
 */
namespace STCCMD
{
    public struct DailyQuest
    {
        public uint nType1;
        public uint nStar2;
        public uint nCurVal3;
        public byte bFinished4;
        public byte bAccepted5;
    }
}

/*
 * Value struct holding a quest type, a value and a byte finished flag.
 */
namespace STCCMD
{
    public struct CharQuest
    {
        /// <summary>
        /// =0象征着没有这个任务
        /// </summary>
        public uint nType1;
        public uint nVal2;
        public byte bFinished3;
    }
}

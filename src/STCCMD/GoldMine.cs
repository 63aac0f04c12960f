/*
 * Value struct for a gold mine slot: area, level, index, owner account, head ID and name bytes.
 */
namespace STCCMD
{
    public struct GoldMine
    {
        public uint nArea1;
        public uint nLevel2;
        public uint nIdx3;
        public ulong nAccountID4;
        public uint nHeadID5;

        public const int len6 = 32;
        /// <summary>
        /// As an array field, this is null in a default-initialized struct until an array is
        /// assigned.
        /// </summary>
        public byte[] szName7;
    }
}

/*
 * Holds int nRst1 for enum_rst codes, a ulong nEventID2 and a uint nMarchTime3; RST_RECALL_FAIL is
 * -10, not -4, so the codes aren't contiguous.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_RECALL_ARMY_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_NOT_ADVANCE = -2,
            RST_CANNOT_RECALL = -3,
            RST_RECALL_FAIL = -10,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public ulong nEventID2;
        public uint nMarchTime3;
    }
}

/*
 * Public struct holding int nRst1 for the enum_rst codes 0, -1, -200 and -201, and a ulong
 * nInstanceID2.
 */
namespace STCCMD
{
    public struct STC_GAMECMD_STOP_COMBAT_INSTANCE_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_NOT_CREATOR = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
        public ulong nInstanceID2;
    }
}

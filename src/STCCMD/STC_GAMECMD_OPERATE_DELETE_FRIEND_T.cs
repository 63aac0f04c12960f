/*
 * Holds a result code and a 64-bit peer account ID; -1 names a missing event, -200 and -201
 * database and SQL errors.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_DELETE_FRIEND_T
    {
        public int nRst1;
        public ulong nPeerAccountID2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

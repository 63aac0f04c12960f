/*
 * Holds a result code and a 64-bit peer account ID; unlike its neighbours, its fields carry no
 * numeric suffix.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_REFUSE_FRIEND_APPLY_T
    {
        public int nRst;
        public ulong nPeerAccountID;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_NO_EVENT = -1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

/*
 * Holds a signed result code and a 64-bit peer account ID; the nested enum names the codes, with
 * zero meaning success.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_CANCEL_FRIEND_APPLY_T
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

/*
 * Holds a result code and a 64-bit enemy ID; only success and two database failures are named.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_OPERATE_DELETE_ENEMY_T
    {
        public int nRst1;
        public ulong nEnemyID2;
        public enum enum_rst : int
        {
            RST_OK = 0,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
    }
}

/*
 * Holds only int nRst1; here RST_OK is 1, not 0, so a test against zero won't match success.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_REPLACE_EQUIP_T
    {
        public enum enum_rst
        {
            RST_OK = 1,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
    }
}

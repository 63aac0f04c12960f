/*
 * Holds only int nRst1; as in REPLACE_EQUIP, RST_OK here is 1 rather than 0.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_UNMOUNT_ITEM_T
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

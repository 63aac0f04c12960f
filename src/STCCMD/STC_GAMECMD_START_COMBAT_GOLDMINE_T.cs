/*
 * Holds only int nRst1; enum_rst lists 0, seven codes from -1 to -7, and -200 and -201, so each
 * value's meaning rests on its exact number.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_START_COMBAT_GOLDMINE_T
    {
        public enum enum_rst
        {
            RST_OK = 0,
            RST_HAVE_GOLDMINE = -1,
            RST_NO_HERO = -2,
            RST_HERO_TOO_MANY = -3,
            RST_HERO_NOT_SELF = -4,
            RST_LOCK_HERO_FAIL = -5,
            RST_COST_ENERGY_FAIL = -6,
            RST_ADD_TE_FAIL = -7,
            RST_DB_ERR = -200,
            RST_SQL_ERR = -201,
        }
        public int nRst1;
    }
}

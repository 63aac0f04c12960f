/*
 * Holds only a result code; -1 to -3 name specific failures, and -200 and -199 are database
 * errors.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GOLDMINE_CONFIG_HERO_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NO_GOLDMINE = -1,
			RST_HERO_TOO_MANY = -2,
			RST_HERO_NOT_SELF = -3,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;
	}
}

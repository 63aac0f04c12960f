/*
 * Holds only a result code; RST_SUPPLY_ERR is -1, RST_SQL_ERR -199 and RST_TOO_MANY_HERO -220.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_HERO_SUPPLY_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_SUPPLY_ERR = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR,
			RST_TOO_MANY_HERO = -220
		}

		public int nRst1;
	}
}

/*
 * Holds only a result code; RST_OK is 1 and RST_HERO_ERR is -1.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_OPERATE_ADD_GROW_T
	{
		public enum enum_rst
		{
			RST_OK = 1,
			RST_HERO_ERR = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;
	}
}

/*
 * Holds a result code and a signed count; RST_SQL_ERR implicitly equals -199.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_HERO_DATA_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR,
			RST_TOO_MANY_HERO = -220
		}

		public int nRst1;

		public int nNum2;
	}
}

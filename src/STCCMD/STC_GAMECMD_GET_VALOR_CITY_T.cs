/*
 * Holds a result code, two unsigned time-left values and a signed count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_VALOR_CITY_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nRefreshTimeLeft2;

		public uint nEndTimeLeft3;

		public int nNum4;
	}
}

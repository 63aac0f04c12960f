/*
 * Holds a result code, a total and a count, all int, in the same layout as the alliance log
 * struct.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_VALOR_WAR_LOG_MAN_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public int nTotalNum2;

		public int nNum3;
	}
}

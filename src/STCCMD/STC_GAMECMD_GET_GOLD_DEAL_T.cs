/*
 * Holds a result code with unsigned page, total and count fields; RST_SQL_ERR is implicitly -199.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_GOLD_DEAL_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nPage2;

		public uint nTotalNum3;

		public uint nNum4;
	}
}

/*
 * Holds a result code, an unsigned time value and a signed count; RST_SQL_ERR is -199.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_RESEARCH_TE_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nTimeNow2;

		public int nNum3;
	}
}

/*
 * Holds a result code, a 64-bit account ID and a signed count; errors here are -1 and -2.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_PRODUCTION_EVENT_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -1,
			RST_SQL_ERR = -2
		}

		public int nRst1;

		public ulong nAccountID2;

		public int nNum3;
	}
}

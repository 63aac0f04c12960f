/*
 * Holds an int result code and a signed count; errors use -1 and -2.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_RELATION_LOG_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -1,
			RST_SQL_ERR = -2
		}

		public int nRst1;

		public int nNum2;
	}
}

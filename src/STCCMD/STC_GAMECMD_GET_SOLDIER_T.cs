/*
 * Holds an int result code and a signed count; RST_OK is 0.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_SOLDIER_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public int nNum2;
	}
}

/*
 * Holds a result code, an int length and a byte buffer, which defaults to null.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_KICK_CLIENT_ALL_T_OLD
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public int nLength2;

		public byte[] strbuff3;
	}
}

/*
 * Holds only a result code; RST_NOT_EXIST is -1, and the database errors are -200 and -199.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_MAIL_1_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXIST = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;
	}
}

/*
 * Holds only a result code; RST_NOT_IN_ALLIANCE is -1 and RST_TEXT_TOO_LONG is -220.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_OPERATE_ADD_ALLIANCE_MAIL_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOT_IN_ALLIANCE = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR,
			RST_TEXT_TOO_LONG = -220
		}

		public int nRst1;
	}
}

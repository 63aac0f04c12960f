/*
 * Holds a result code with total, unread and a further count, all signed ints.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_MAIL_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public int nTotalMailNum2;

		public int nUnreadMailNum3;

		public int nNum4;
	}
}

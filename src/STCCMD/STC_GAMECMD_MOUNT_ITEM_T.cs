/*
 * Holds only a result code; here RST_OK is 1, not 0.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_MOUNT_ITEM_T
	{
		public enum enum_rst
		{
			RST_OK = 1,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;
	}
}

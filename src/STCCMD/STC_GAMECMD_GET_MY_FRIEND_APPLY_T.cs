/*
 * Holds an int result code and an unsigned count; RST_SQL_ERR implicitly equals -199.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_MY_FRIEND_APPLY_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nNum2;
	}
}

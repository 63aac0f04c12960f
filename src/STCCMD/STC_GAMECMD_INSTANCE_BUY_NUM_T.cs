/*
 * Holds a result code and an unsigned price; enum_rst skips values, leaving gaps between -2, -5
 * and -10.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_INSTANCE_BUY_NUM_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXISTS_PLAYER = -1,
			RST_NOT_EXISTS_INSTANCE = -2,
			RST_CANNOT_BUY = -5,
			RST_DIAMOND_NOT_ENOUGH = -10,
			RST_ADD_NUM_FAIL = -11,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nPrice2;
	}
}

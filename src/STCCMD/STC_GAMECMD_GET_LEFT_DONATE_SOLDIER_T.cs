/*
 * Holds a result code plus unsigned remaining and maximum counts, which cannot go negative.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_LEFT_DONATE_SOLDIER_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nLeftNum2;

		public uint nMaxNum3;
	}
}

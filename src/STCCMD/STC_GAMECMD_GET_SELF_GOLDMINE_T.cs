/*
 * Holds a result code, unsigned area, level and index, and a signed count; RST_NOMINE is -1.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_SELF_GOLDMINE_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOMINE = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nArea2;

		public uint nLevel3;

		public uint nIdx4;

		public int nNum5;
	}
}

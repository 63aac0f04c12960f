/*
 * Public struct of a result code, an unsigned combat type and a 64-bit instance ID;
 * RST_SUPPLY_FAILED is -2.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	public struct STC_GAMECMD_INSTANCE_SUPPLY_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_ERR_STATUS = -1,
			RST_SUPPLY_FAILED = -2,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public uint nCombatType2;

		public ulong nInstanceID3;
	}
}

/*
 * Holds a result code, a 64-bit alliance ID and a byte array; RST_NO_EVENT is -1.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_MY_ALLIANCE_JOIN_EVENT_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NO_EVENT = -1,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public ulong nAllianceID2;

		/// <summary>
		/// A const, so it is not stored in each struct instance.
		/// </summary>
		public const int len3 = 32;

		public byte[] szAllianceName4;
	}
}

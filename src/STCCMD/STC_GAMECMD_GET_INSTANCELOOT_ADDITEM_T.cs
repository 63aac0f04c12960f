/*
 * Holds a 64-bit instance ID and four int fields: combat type, object ID, count and class ID.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_INSTANCELOOT_ADDITEM_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public ulong nInstanceID1;

		public int nCombatType2;

		public int nObjID3;

		public int nNum4;

		public int nClassID5;
	}
}

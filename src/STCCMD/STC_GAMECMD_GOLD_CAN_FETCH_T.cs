/*
 * Holds two unsigned values: nAutoID1 and a production amount.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GOLD_CAN_FETCH_T
	{
		public uint nAutoID1;

		public uint nProduction2;
	}
}

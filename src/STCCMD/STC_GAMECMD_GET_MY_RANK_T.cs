/*
 * Holds three unsigned values: a type, a rank and a total count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_MY_RANK_T
	{
		public uint nType1;

		public uint nRank2;

		public uint nTotalNum3;
	}
}

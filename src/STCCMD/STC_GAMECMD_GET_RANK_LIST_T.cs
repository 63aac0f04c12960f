/*
 * Public struct of unsigned type, rank and total, plus a signed count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	public struct STC_GAMECMD_GET_RANK_LIST_T
	{
		public uint nType1;

		public uint nMyRank2;

		public uint nTotalNum3;

		public int nNum4;
	}
}

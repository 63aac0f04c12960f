/*
 * Holds one 64-bit unsigned alliance ID.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_IN_ALLIANCE_T
	{
		public ulong nAllianceID1;
	}
}

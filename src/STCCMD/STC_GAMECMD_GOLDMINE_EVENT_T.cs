/*
 * Holds a single unsigned gold amount.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GOLDMINE_EVENT_T
	{
		public uint nGold1;
	}
}

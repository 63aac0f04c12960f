/*
 * Holds a single signed count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_NEW_ITEM_T
	{
		public int nNum1;
	}
}

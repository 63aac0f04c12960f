/*
 * Holds only an unsigned 64-bit event ID.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_MARCH_BACK_WORLDRES_T
	{
		public ulong nEventID1;
	}
}

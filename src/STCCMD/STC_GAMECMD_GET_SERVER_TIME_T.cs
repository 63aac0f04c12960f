/*
 * Holds one unsigned 32-bit time value and nothing else.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_SERVER_TIME_T
	{
		public uint nTimeNow1;
	}
}

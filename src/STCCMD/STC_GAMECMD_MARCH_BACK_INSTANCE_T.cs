/*
 * Holds a byte flag, a combat type, 64-bit instance and event IDs, and an unsigned level.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	public struct STC_GAMECMD_MARCH_BACK_INSTANCE_T
	{
		public byte bInstanceDestroyed1;

		public int nCombatType2;

		public ulong nInstanceID3;

		public uint nInstanceLevel4;

		public ulong nEventID5;
	}
}

/*
 * Holds unsigned from and to X and Y bounds and an unsigned count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_WORLD_AREA_INFO_TERRAIN_T
	{
		public uint nFromX1;

		public uint nFromY2;

		public uint nToX3;

		public uint nToY4;

		public uint nNum5;
	}
}

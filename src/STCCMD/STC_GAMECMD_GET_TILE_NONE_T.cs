/*
 * Holds one unsigned X and Y position pair.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_TILE_NONE_T
	{
		public uint nPosX1;

		public uint nPosY2;
	}
}

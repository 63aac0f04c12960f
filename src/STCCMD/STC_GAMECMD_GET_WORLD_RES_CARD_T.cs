/*
 * Holds only a result code; RST_NOT_EXIST is -1.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_WORLD_RES_CARD_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXIST = -1
		}

		public int nRst1;
	}
}

/*
 * Holds a result code, with RST_OK at 0 and RST_NOT_EXIST at -1, plus a signed count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_NOTIFICATION_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_NOT_EXIST = -1
		}

		public int nRst1;

		public int nNum2;
	}
}

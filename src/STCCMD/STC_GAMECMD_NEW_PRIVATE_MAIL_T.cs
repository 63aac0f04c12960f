/*
 * Holds a single signed total mail count.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_NEW_PRIVATE_MAIL_T
	{
		public int nTotalMailNum1;
	}
}

/*
 * len1 is 33, but szQuickLoginKey2 starts null and nothing here sizes it.
 */
namespace STCCMD
{
    internal struct STC_GAMECMD_QUICK_LOGIN_KEY_T
    {
        public const int len1 = 33;
        public byte[] szQuickLoginKey2;
    }
}

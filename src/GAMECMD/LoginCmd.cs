namespace GAMECMD
{
    /// <summary>
    /// Login request (nCmd1 3). The password goes as its MD5 hex text; its length is sent before it.
    /// </summary>
    struct TTY_CLIENT_LPGAMEPLAY_LOGIN_T
    {
        public byte nCmd1;
        public const int len2 = 32;
        public byte[] szAccount3;
        public uint nDeviceType4;
        public uint nAppID5;
        public const int len6 = 64;
        public byte[] szDeviceID7;
        public int nPassLen8;
        public byte[] szPass9;
    };
}

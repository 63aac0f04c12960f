namespace STCCMD
{
    public struct CAAFS4Web_CLIENT_GOTOCLS4Web_T
    {
        /// <summary>
        /// Field widths are fixed by the protocol: byte, short, then three ints, in this order.
        /// </summary>
        public byte nCmd1; //eAAFS4Web_SS_GOTO_RCLS1
        public short nPort2; //AAFSrv tcp端口
        public int IP3; //AAFSrv IP
        public int nPassword4; //校验密码
        public int nClientID5; //编号
    }
}

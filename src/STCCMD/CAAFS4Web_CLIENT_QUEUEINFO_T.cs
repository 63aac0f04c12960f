/*
 * Value struct for a queue-info message: a command byte, channel and queue size.
 */
namespace STCCMD
{
    public struct CAAFS4Web_CLIENT_QUEUEINFO_T
    {
        public byte nCmd1; // STC_GAMECMD_QUEUE_INFO
        public int nChannel2;
        public int nQueueSize3;
    } //class
}

/*
 * Internal struct for a gold ore entry: ID, level, countdown seconds and a state kept as uint.
 */
namespace STCCMD
{
    internal struct GoldoreInfo
    {
        public enum enum_rst
        {
            state_none = 0,         //没建
            /// <summary>
            /// Implicitly 1, so state_can_fetch is 2.
            /// </summary>
            state_producing,        //产出中
            state_can_fetch             //可收取
        } //eumn
        public uint nAutoID1;
        public uint nLevel2;
        public uint nCountDownTime3;  //多少秒之后可以开始收取
        /// <summary>
        /// Compare by casting, e.g. 2 means state_can_fetch.
        /// </summary>
        public uint nState4;	//enum_rst
    } //class
}

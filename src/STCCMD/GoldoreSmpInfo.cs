namespace STCCMD
{
    /// <summary>
    /// Each flag is one byte, zero meaning no; the layout is 8 plus 1 plus 1 bytes with no padding
    /// assumed.
    /// </summary>
    internal struct GoldoreSmpInfo
    {
        /// <summary>
        /// 对方账户
        /// </summary>
		public ulong nAccountID1; 

        /// <summary>
        /// 是否可以收金
        /// </summary>
		public byte bCanFetchGold2;

        /// <summary>
        /// 是否可以浇水
        /// </summary>
		public byte bCanWaterChristmasTree3;
    } //class
}

namespace STCCMD
{
    /// <summary>
    /// 钻石市场挂牌卖单项
    /// </summary>
    public struct GoldMarketDeal_T
    {
        /// <summary>
        /// 挂牌交易单号
        /// </summary>
        public ulong nTransactionID1;
        /// <summary>
        /// 数量
        /// </summary>
        public uint nGold2;
        /// <summary>
        /// 单价（元宝）
        /// </summary>
        public uint nPrice3;
        /// <summary>
        /// 捐给公会的总量
        /// </summary>
        public uint nTotalPrice4;
        /// <summary>
        /// 上架玩家帐号编号
        /// </summary>
        public ulong nAccountID5;
    }
}

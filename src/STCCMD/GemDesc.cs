namespace STCCMD
{
    /// <summary>
    /// An equipment item can hold several gems, each in its own slot; nEquipID1 together with
    /// nSlotIdx2 names the slot, and nGemID5 is the gem in it.
    /// </summary>
    internal struct GemDesc
    {
        /// <summary>
        /// 寄哪里
        /// </summary>
        public ulong nEquipID1;
        /// <summary>
        /// 第几个宝石插槽
        /// </summary>
        public int nSlotIdx2;
        /// <summary>
        /// 宝石插槽颜色
        /// </summary>
        public int nSlotType3;
        /// <summary>
        /// 物品配置表编号
        /// </summary>
        public int nExcelID4;
        /// <summary>
        /// 宝石实例编号
        /// </summary>
        public ulong nGemID5;
    }
}

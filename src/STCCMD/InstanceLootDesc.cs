namespace STCCMD
{
    /// <summary>
    /// nExcelID2 identifies the item type in the configuration table, while nItemID1 identifies
    /// this one instance.
    /// </summary>
    public struct InstanceLootDesc
    {
        /// <summary>
        /// 物品实例编号
        /// </summary>
        public ulong nItemID1;
        /// <summary>
        /// 物品配置表编号
        /// </summary>
        public int nExcelID2;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int nNum3;
    }
}

namespace STCCMD
{
    internal struct EquipDesc
    {
        /// <summary>
        /// 装备编号
        /// </summary>
        public ulong nEquipID1;
        /// <summary>
        /// 装备类型
        /// </summary>
        public int nEquipType2;
        /// <summary>
        /// 物品配置表编号
        /// </summary>
        public int nExcelID3;
        /// <summary>
        /// 如果装备被英雄穿戴，装备属于英雄
        /// </summary>
        public ulong nHeroID4;
    }
}

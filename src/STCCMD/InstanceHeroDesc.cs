namespace STCCMD
{
    internal struct InstanceHeroDesc
    {
        public ulong nHeroID1; //英雄武将编号
        /// <summary>
        /// nArmyNum2 should not exceed nMaxArmyNum6.
        /// </summary>
        public int nArmyNum2; //带兵数量
        public int nArmyProf3; //带兵兵种
        public int nHealthState4; //健康状态
        public int nLevel5; //武将等级
        public int nMaxArmyNum6; //武将最大带兵数量
    }
}

/*
 * Plain value struct holding one army unit's grid position, troop type and level, attack and
 * defence stats, and head counts.
 */
namespace STCCMD
{
    public struct ArmyUnitOld
    {
        public int PosX1;
        public int PosY2;
        public int SoldierID3;
        public int SoldierLevel4; //兵种等级
        public float Atk5;  //战斗属性：攻击力
        public float Def6;  //战斗属性 ：防御
        public int Num7;    //兵种数量
        public int nHurtNum8;   //重伤数量
        public int DeadNum9;
    }
}

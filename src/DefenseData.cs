using System.Collections.Generic;
using CMNCMD;

/// <summary>
/// 战斗死亡数据
/// </summary>
public class COMBAT_DEATH_INFO
{
    public string HeroName;
    public int nLevel;
    public int nArmyLevel;
    public int nArmyType;
    public int nArmyNum;
    public int nArmyDeadNum;
    public int nArmyNumRecover;
}

/// <summary>
/// 士兵属性数据
/// </summary>
public class SoldierMBInfo
{
    /// <summary>
    /// ExcelID and Level together select one record. The defence slot looks up a unit's name by
    /// both.
    /// </summary>
    public int ExcelID;             // 士兵ID
    public int Level;               // 士兵等级

    public string Name;             // 士兵名称
    public int BarrackLevel;        // 兵营需要等级
    public int TrainTime;           // 训练时间
    public int Iron;                // 训练所需铁矿
    public int Oil;                 // 训练所需燃料
    public int Silicon;             // 训练所需硅矿
    public int Gold;                // 训练所需金币
    public int ATK;                 // 攻击力
    public int DEF;                 // 防御力
    public float ATKAdd;            // 攻击力年级增加量
    public float DEFAdd;            // 防御力年级增加量
    public float CritAdd;           // 暴击率年级增加量
    public float ResistAdd;         // 暴击抗性年级增加量
    public float AvoidAdd;          // 部队闪避,实则为抗暴
    public float AccurateAdd;       // 部队命中
    public int Traffic;             // 作战消耗人口
    public float Exp;               // 获得经验
    public int TreatGold;           // 治疗金币
    public float TreatDiamond;      // 治疗钻石
    public float InstantTrainDiamond;   // 瞬间完成训练消耗钻石
    public float Force;             // 部队战斗力
    public float DevelopPoint;      // 部队开发值
}

/// <summary>
/// 士兵描述数据
/// </summary>
public class SoldierDescInfo
{
    public int ExcelID;
    public int Level;
    public string Name;
    public string Desc;
    public string Title;
}

/// <summary>
/// 机甲属性数据
/// </summary>
public class MechMBInfo
{
    public int ExcelID;     // ID
    public int Level;       // 等级

    public int MechPlantLevel;  // 机甲车间需求等级
    public int TrainTime;       // 训练时间
    public int Iron;            // 铁矿消耗
    public int Oil;             // 油矿消耗
    public int Silicon;         // 硅矿消耗
    public int Gold;            // 金币消耗
    public int Medal;           // 功勋消耗

    public uint CubeID;         // 马达还是电池
    public int CubeNum;         // 马达、电池需求
}

/// <summary>
/// 野怪属性
/// </summary>
public class WildBossMBInfo
{
    public uint ExcelID;    // ID
    public string name;     // 名字
    public string Desc;     // 描述

    public int Exp1;
    public int Exp2;

    public int LootItem;        // 掉落
}

/// <summary>
/// 固定时间刷新的据点数据
/// </summary>
public class FixhourMBInfo
{
    public uint ExcelID;    // ID
    /// <summary>
    /// Starts as an empty list rather than null, so a record with no times can be looped over
    /// without a check.
    /// </summary>
    public List<int> times = new List<int>();   // 时间
}

/// <summary>
/// 战斗体力消耗数据
/// </summary>
public class BattleEnergyCost
{
    public COMBAT_TYPE Type;    // 战斗类型, 恶魔之门，恶魔列车，野怪侦察
    /// <summary>
    /// Stays 0 when the data sets no stage type.
    /// </summary>
    public int StageType = 0;   // 关卡类型, 比如普通关，困难关, 这个字段可能不需要
    public int Energy;          // 体力数量
}

using System.Collections.Generic;

// Rows of the design tables (src/Resources/MB/*.txt), filled by CommonMB from the columns of the same names.

/// <summary>
/// 道具
/// </summary>
public class ItemInfo
{
    public uint ExcelID;
    public string Name;
    public string IconName;
    public string ItemDesc;
    public string ItemStr;      // 道具内容 id*num*id*num
    public int RankID;          // 排序
    public int ShowType;        // 背包分页
    public int UseType;         // 使用方式
    public int Use;             // 1 可以使用
}

/// <summary>
/// 商店
/// </summary>
public class ShopItemInfo
{
    public uint ExcelID;
    public uint Price;          // 钻石价格
}

/// <summary>
/// 装备, one row per level. The properties are fractions (0.05 = 5%).
/// </summary>
public class EquipInfo
{
    public uint ExcelID;
    public uint Level;
    public string Name;
    public uint Quality;
    public uint Slot;
    public uint Exp;            // 升到本级的经验, 0 = 没有这一级
    public uint SynthExp;       // 被融合时给出的经验
    public float ATK;
    public float DEF;
    public float CRIT;
    public float RESIST;
    public float AVOID;
    public float ACCURATE;
}

public class EquipDescInfo
{
    public uint ExcelID;
    public string Name;
    public string IconName;
}

/// <summary>
/// 装备打造
/// </summary>
public class EquipMakeInfo
{
    public uint ExcelID;
    public uint Star;
    public uint WorkShopLevel;
    public uint Gold;
    public uint Iron;
    public uint Silicon;
    public uint MakeTime;
    public string ItemStr;      // 材料 id*num*id*num
    public string IconName;
}

/// <summary>
/// 工坊道具
/// </summary>
public class WorkShopItem
{
    public uint ExcelID;
    public uint Gold;
    public uint Medal;
    public int MakeTime;
}

public class WorkShopCrystalItem
{
    public uint CrystalID;
    public uint CrystalNum;
    public int MakeTime;
}

/// <summary>
/// 机甲升级, one row per (ExcelID, Level) reached.
/// </summary>
public class UpgradeMechInfo
{
    public int ExcelID;
    public int Level;
    public uint Iron;
    public uint Oil;
    public uint Silicon;
    public uint Gold;
    public uint Medal;
    public uint CubeID;
    public uint CubeNum;
    public uint UpgradeTime;
}

/// <summary>
/// 士兵死亡率
/// </summary>
public class SoldierDeathRate
{
    public int ExcelID;
    public int Level;
    public int Type;
    public float DeathRate;
}

/// <summary>
/// 建筑, one row per (ExcelID, Level).
/// </summary>
public class BuildingInfo
{
    public int ExcelID;
    public int Level;
    public uint BeginID;        // 第一块地的AutoID
    public int BuildTime;
    public uint DevelopPoint;
    public uint DiamondPrice;
    public uint Iron;
    public uint Oil;
    public uint Silicon;
}

public class BuildingDesc
{
    public int ID;
    public string Name;
    public string Desc;
    public string NextLevelDesc;
    public string IconName;
}

public class CastleInfo
{
    public uint Level;
    public int MintNum;
    public int ResNum;
    public int BarrackNum;
    public uint IronCap;
    public uint OilCap;
    public uint SiliconCap;
    public uint GoldCap;
    public uint IronProduce;    // 每分钟
    public uint OilProduce;
    public uint SiliconProduce;
    public uint GoldProduce;
}

public class BarrackInfo
{
    public uint Level;
    public float TrainAcc;
}

public class MechPlantInfo
{
    public uint Level;
    public float TrainAcc;
}

public class UniversityInfo
{
    public uint Level;
    public float ResearchAcc;
}

public class CityWallInfo
{
    public uint Level;
    public float DefenseEnhance;
}

public class WorkShopInfo
{
    public uint Level;
    public float Acc;
}

public class WareHouseInfo
{
    public uint Level;
    public uint Protect;
    public uint Storage;
}

/// <summary>
/// 资源田, keyed "ExcelID_Level".
/// </summary>
public class CityResInfo
{
    public uint ExcelID;
    public uint Level;
    public uint Production;     // 每分钟
    public uint Capacity;
}

public class MarketInfo
{
    public uint Level;
    public uint Capacity;
    public uint CaravanNum;
    public uint AllianceTradeNum;
    public uint AllianceTradeCapacity;
    public float SpeedUp;
}

/// <summary>
/// 科技, one row per (ExcelID, TechLevel).
/// </summary>
public class TechInfo
{
    public uint ExcelID;
    public uint TechLevel;
    public uint UniversityLevel;
    public uint Gold;
    public uint Iron;
    public uint Oil;
    public uint Silicon;
    public uint Diamond;
    public uint DevelopPoint;
    public int ResearchTime;
    public float Effect;
}

public class TechDesc
{
    public uint ExcelID;
    public string Name;
    public string Desc;         // {0} = Effect*100
    public string IconName;
}

/// <summary>
/// 驱逐舰科技, one row per (ID, TechLevel).
/// </summary>
public class SpecialTechInfo
{
    public uint ID;
    public uint TechLevel;
    public uint CastleLevel;
    public uint BluePrint;
    public uint Gold;
    public uint Iron;
    public uint Oil;
    public uint Silicon;
    public uint Medal;
    public int ResearchTime;
    public uint DevelopScore;
    public uint Attack;
    public float Rate;
}

public class SpecialTechDesc
{
    public uint ID;
    public string Name;
    public string Desc;
    public string SimpleDesc;
    public string TechIcon;
}

/// <summary>
/// 技能, one row per (ExcelID, SkillLevel).
/// </summary>
public class SkillInfo
{
    public uint ExcelID;
    public uint SkillLevel;
    public uint CharLevel;
    public float Effect;
    public uint ItemID;
    public uint ItemNum;
}

public class SkillDesc
{
    public uint SkillID;
    public string Name;
    public string Desc;         // {0} = Effect*100
    public string IconName;
}

/// <summary>
/// 状态. ResType is the building whose capacity a resource status shows.
/// </summary>
public class StatusInfo
{
    public uint StatusID;
    public int StatusType;
    public uint ResType;
    public float Effect;
    public string Title;
    public string StatusDesc;
    public string IconName;
    public List<uint> ItemList = new List<uint>();     // 可用道具 id*id
}

public class VipRightInfo
{
    public int VipLevel;
    public int TotalVipCount;
    public int MarchNum;
    public int BuyBuildQueue;
    public int MailBoxCap;
    public int SendMailTop;
    public int MakeItemWaitNum;
    public int ResetDailyQuestNum;
    public int ResetVPNum;
    public int ResetWCNum;
    public int RsearchWaitNum;
    public int TrainSoldierWaitNum;
}

public class CharLevelExp
{
    public uint Level;
    public uint Exp;
}

/// <summary>
/// 服务器开关
/// </summary>
public class ServerControl
{
    public uint ID;
    public uint Value;
}

public class CmnDef
{
    public uint ID;
    public int Num;
}

public class WarnErrTip
{
    public int ID;
    public string Text;
}

/// <summary>
/// 属性 (ID = CMNCMD.PropertyType)
/// </summary>
public class PropertyDesc
{
    public uint ID;
    public string Title;
    public string IconName;
}

/*
 * Plain row classes for the design tables, with public fields and no behaviour. Several quest
 * classes repeat one set of reward columns (CharExp, the four resources, Diamond, ItemStr, and
 * sometimes ArmyStr and EquipStr), so code that reads one can read the others by the same field
 * names. The List fields start out empty, so a row with no entries has empty lists, never null.
 * The classes at the end each hold one settings record rather than many rows.
 */
using System.Collections.Generic;

// Rows of the design tables for quests, events, rewards, alliances and the world (src/Resources/MB/*.txt).

/// <summary>
/// 任务奖励, what the reward window lists (not a table row).
/// </summary>
public class QuestReward
{
    /// <summary>
    /// Shares names and types with the reward columns of CharQuestInfo. BuildQuestInfo,
    /// DailyQuestInfo and NewBieQuestInfo carry subsets of them, so any of those rows can be copied
    /// field by field into one of these.
    /// </summary>
    public int CharExp;
    public int Iron;
    public int Oil;
    public int Silicon;
    public int Gold;
    public int Diamond;
    public string ItemStr;      // id*num*id*num
    /// <summary>
    /// Fields come in groups of three, not pairs as in ItemStr. For example, "1*2*100" is army 1 at
    /// level 2, 100 of them. A parser that takes two tokens per entry would misread this string.
    /// </summary>
    public string ArmyStr;      // id*level*num
    public string EquipStr;     // id*num
}

/// <summary>
/// 主线任务, keyed by (Type, Val, ExtVal).
/// </summary>
public class CharQuestInfo
{
    /// <summary>
    /// Type, Val and ExtVal together form the key, so two rows may share Type and Val and differ
    /// only in ExtVal.
    /// </summary>
    public int Type;
    public int Val;
    public int ExtVal;
    public string Desc;
    public string IconName;
    public int CharExp;
    public int Iron;
    public int Oil;
    public int Silicon;
    public int Gold;
    public int Diamond;
    public string ItemStr;
    public string ArmyStr;
    public string EquipStr;
}

/// <summary>
/// 建筑任务, keyed by (BuildingID, Val).
/// </summary>
public class BuildQuestInfo
{
    public int BuildingID;
    public int Val;
    public string Desc;
    public string IconName;
    public int CharExp;
    public int Iron;
    public int Oil;
    public int Silicon;
    public int Gold;
    public int Diamond;
    public string ItemStr;
}

/// <summary>
/// 日常任务, keyed by (Type, Star).
/// </summary>
public class DailyQuestInfo
{
    /// <summary>
    /// The key is the pair (Type, Star). Target is unsigned, while the reward amounts below are
    /// signed ints.
    /// </summary>
    public int Type;
    public int Star;
    public string Desc;
    public string IconName;
    public uint Target;
    public int CharExp;
    public int Iron;
    public int Oil;
    public int Silicon;
    public int Gold;
    public int Diamond;
    public string ItemStr;
}

/// <summary>
/// 引导任务: which main or building quest the guide bar points at.
/// </summary>
public class GuideQuestInfo
{
    public uint ID;
    public uint QuestType;
    public uint SubType;
    public uint Target;
    public uint AppendTarget;
}

/// <summary>
/// 新手任务. Desc holds the subtasks split by '|'.
/// </summary>
public class NewBieQuestInfo
{
    public int ID;
    public string Title;
    /// <summary>
    /// Each '|' adds one subtask. A Desc of "A|B|C" yields three subtasks, and a Desc without '|'
    /// yields one.
    /// </summary>
    public string Desc;
    public int CharExp;
    public int Iron;
    public int Oil;
    public int Silicon;
    public int Gold;
    public int Diamond;
    public string ItemStr;
    public string EquipStr;
}

public class NewbieGuideMBInfo
{
    public uint ID;
    public string Content;
}

/// <summary>
/// 客户端活动
/// </summary>
public class EventInfo
{
    public int ID;              // 排序
    public uint ExcelID;
    public int Eventtype;
    public int ServerID;
    public int IsOpen;
    public int TimeLimit;
    public string EventTitle;
    public string EventDesc;
    public string EventStatus;
    /// <summary>
    /// The order inside each group is type, then count, then id, unlike ItemStr's id then count.
    /// For example, "2*5*3" is type 2, count 5, id 3. Groups are separated by commas. A value that
    /// holds no '*' groups is plain text, and a reader must tell the two forms apart.
    /// </summary>
    public string EventReward;  // type*num*id,... or plain text
    public string IconName;
    public string BgName;
}

/// <summary>
/// 服务器活动
/// </summary>
public class ServerEventInfo
{
    public uint ExcelID;
    public int ServerID;
    public int EventNum;
    public float FloatNum;
    public uint PersonalRewardID;
    public uint AllianceRewardID;
    public uint AchieveRewardID;
    public string EventStr;
    public string RewardStr;    // type*num*id,...
}

public class AchieveReward
{
    public uint ID;
    public uint Points;
    public string RewardStr;
}

public class UniversalPersonalReward
{
    public uint ID;
    /// <summary>
    /// The rank bounds are ints here and in UniversalAllianceReward, but uints in ArenaEventScore.
    /// Comparing a rank across these classes therefore needs a cast.
    /// </summary>
    public int RankBegin;
    public int RankEnd;
    public string RewardStr;
}

public class UniversalAllianceReward
{
    public uint ID;
    public int RankBegin;
    public int RankEnd;
    public string RewardStr;
}

public class ArenaEventScore
{
    public uint RankBegin;
    public uint RankEnd;
    public uint Score;
}

public class ContinuesLoginReward
{
    public uint Day;
    public uint GemReward;
    public uint VipPoint;
    public string ItemStr;
}

public class TotalBuyReward
{
    public int TotalGems;
    public int RewardGems;
    public string ItemStr;
}

public class RechargeDiamond
{
    public uint DiamondNum;
    public uint GiftDiamondNum;
    /// <summary>
    /// Money is the only fractional field in this row, so prices with cents fit here, while the
    /// diamond and VIP amounts are whole unsigned counts.
    /// </summary>
    public double Money;
    public uint VIPPoint;
    public int AllianceGift;
    public string Bonus;
    public string GiftPic;
}

public class FreeGemInfo
{
    public uint ExcelID;
    public string IconName;
    public string RewardDesc;
}

public class LotteryMBInfo
{
    public uint ID;
    public uint DrawPointNum;
    public uint DiamondPrice;
    public uint DevelopPoint;
}

public class GuildInfo
{
    public uint Level;
    public uint GuildDev;
}

public class GuildRight
{
    public uint Position;
    public int Abdicate;
    public int AgreeApply;
    public int AppointDeputy;
    public int Fire;
    public int ModifyComment;
    public int ModifyIntro;
}

public class GuildTechInfo
{
    public uint ExcelID;
    public uint Level;
    public string TechName;
    public int Dev;
}

public class GuildDonationInfo
{
    public uint Times;
    public uint DevAdd;
    public uint DiamondCost;
    public uint DonateNum;
    public uint ResCost;
    public string RewardItem;
}

public class GuildInstanceInfo
{
    public uint ID;
    public uint Dev;
    public float PosX;
    public float PosY;
    public string ItemStr;
    public string ArmyLevelStr;
}

public class HolyCityInfo
{
    public uint Level;
    public uint CityType;
    public uint GrailNum;
    public string RewardStr;
    public string ArmyLevelNumStr;
}

public class CrystalMineInfo
{
    public uint Level;
    public uint Production;
    public uint DetectGold;
    public uint Capcity;
}

public class AllianceCrystalCaveInfo
{
    public uint Level;
    public uint Production;
}

/// <summary>
/// 世界资源, keyed by (ResType, Level).
/// </summary>
public class WorldResInfo
{
    public uint ResType;
    public uint Level;
    public uint Production;     // 每分钟
}

public class BTDesc
{
    public uint ID;
    public float PosX;
    public float PosY;
    public string IconName;
}

/// <summary>
/// 地宫关卡, keyed by (Stage, Level); the army lists have one entry per slot.
/// </summary>
public class BTMBInfo
{
    public uint Stage;
    public uint Level;
    /// <summary>
    /// The three lists are parallel. Index i across ArmyList, ArmyLevelList and ArmyNumList
    /// describes one slot, so all three must keep the same length when entries are added.
    /// </summary>
    public List<uint> ArmyList = new List<uint>();
    public List<uint> ArmyLevelList = new List<uint>();
    public List<uint> ArmyNumList = new List<uint>();
    public string DropItemStr;
}

public class VictorPathInfo
{
    public uint Stage;
    public uint Level;
    public string Name;
    public string IconName;
    public float AtkAdd;
    public float DefAdd;
    /// <summary>
    /// Same parallel-list layout as BTMBInfo. This class also has AtkAdd and DefAdd floats on the
    /// row.
    /// </summary>
    public List<uint> ArmyList = new List<uint>();
    public List<uint> ArmyLevelList = new List<uint>();
    public List<uint> ArmyNumList = new List<uint>();
}

public class InstanceMBInfo
{
    public uint ID;
    /// <summary>
    /// The field name is lowercase (mode) and is used as it stands. Code that reads this field by
    /// name must match that case.
    /// </summary>
    public string mode;
    public string Rule1;
}

public class ChampionSoldierScore
{
    public int ExcelID;
    public int Level;
    public uint Score;
}

/// <summary>
/// 活动说明, one class per event window; ID keys the text.
/// </summary>
public class ChampionDesc
{
    /// <summary>
    /// For this class, ID takes the CMNCMD.CHAMPION_DESC values: RULE 1, SCORE 2, GETSCORE 3.
    /// </summary>
    public int ID;
    public string DescText;
}

public class HolyGrailWarDesc
{
    public int ID;
    public string DescText;
}

public class ArenaEventDesc
{
    public int ID;
    public string DescText;
}

public class DragonTamerDesc
{
    public int ID;
    public string DescText;
}

public class RiseofEmpireDesc
{
    public int ID;
    public string DescText;
}

public class AllianceCrystalCaveDesc
{
    public int ID;
    /// <summary>
    /// The text field is named EventDesc here, where the other description classes use DescText.
    /// </summary>
    public string EventDesc;
}

public class DevelopPointDesc
{
    public uint ID;
    public string DescText;
}

public class HelpInfo
{
    public uint ID;
    public string HelpTitle;
    public string HelpContent;
}

public class BuildQueuePrice
{
    public uint Num;
    public uint Price;
}

public class ChangeResPrice
{
    public uint Level;
    public uint Price;
}

public class BadName
{
    /// <summary>
    /// One filtered word per row. The list of words is the whole table.
    /// </summary>
    public string Word;
}

public class ConfigInfo
{
    /// <summary>
    /// Both the key and the value are raw strings. Any number in Value stays text until the reader
    /// parses it.
    /// </summary>
    public string Key;
    public string Value;
}

public class DetectInfo
{
    public uint Level;
    public uint Gold;
}

// Single-row settings.
public class AccelerateInfo { public float UnitTime; public int UnitCost; public float Discount; }
public class AllianceCrystalCfg { public uint RewardTime; }
public class ArenaInfo { public uint ChallengeNum; public uint AddPrice; public uint BasicPrice; }
public class BTCfg { public uint MaxPlayerNum; }
public class ChampionCfg { public int OccupiedLostScore; }
/// <summary>
/// Despite the name, this holds only counts and costs, no text. RereshDailyQuestCost is used as it
/// stands.
/// </summary>
public class DailyQuestDesc { public int DailyQuestNumPerDay; public int RereshDailyQuestCost; public int ResetDailyQuestCost; public int FinishDailyQuestCost; }
public class FirstBuyReward { public uint Gems; public string ItemStr; }
public class FriendQuota { public uint Price; public uint Num; public uint FriendBasicNum; }
/// <summary>
/// The two bounds are floats, like the fractional fields elsewhere in these tables. MaxBeneift is
/// spelled as it stands.
/// </summary>
public class MarketConfig { public float MaxBeneift; public float MinBenefit; }
public class VictorPathCfg { public uint AddNum; }

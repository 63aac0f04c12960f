using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's design tables, read once from the text assets "MB/&lt;table&gt;" (src/Resources/MB/*.txt): UTF-8,
/// tab-separated, a header row naming the row class's fields, one row a line. A List&lt;uint&gt; cell is '*'-separated
/// and "\n" in a text is a line break. The first use of any member loads them (static constructor).
/// Maps are keyed by the boxed type their callers unbox; the lookups are U3dCmn's (U3dCmnMB.cs).
/// </summary>
public static class CommonMB
{
    // 单值 (MB/CommonMB: one row, a column per field)
    public static int AppID;
    public static uint AddGuildInstancePrice;
    public static uint ResetSkillDiamond;
    public static uint CreateGuild_Cost;
    public static uint DragonMedalResRate;
    public static int DragonRefreshTime;
    public static float SiegeDebuff;

    // 单行配置
    public static AccelerateInfo Accelerate_Info;
    public static AllianceCrystalCfg AllianceCrystal_Cfg;
    public static ArenaInfo Arena_Info;
    public static BTCfg BT_Cfg;
    public static ChampionCfg Champion_Cfg;
    public static DailyQuestDesc DailyQuestDesc_Info;
    public static FirstBuyReward FirstBuyReward_Info;
    public static FriendQuota FriendQuota_Info;
    public static MarketConfig MarketConfig_Cfg;
    public static VictorPathCfg VictorPath_Cfg;
    public static WorkShopCrystalItem WorkShopCrystalItem_Info;

    public static Hashtable Config_Map;             // string -> string
    public static Hashtable DetectInfo_Map;         // level -> gold (uint)
    public static Hashtable ItemInfo_Map, ShopInfo_Map, EquipMakeInfo_Map, TechDesc_Map, SpecialTechDesc_Map, SkillDesc_Map,
        StatusInfo_Map, RechargeDiamond_Map, BTDesc_Map, FreeGemInfo_Map, GuildDonationInfo_Map, InstanceMBInfo_Map,
        GuideQuestInfo_Map, NewbieGuideMBInfo_Map, CharLevelExp_Map;   // uint keys
    public static Hashtable CastleInfo_Map, WareHouseInfo_Map, BarrackInfo_Map, MechPlantInfo_Map, UniversityInfo_Map,
        CityWallInfo_Map, WorkShopInfo_Map;       // building level (uint)
    public static Hashtable BuildingInfo_Map;       // building id (int) -> Hashtable level (int) -> BuildingInfo
    public static Hashtable CityResInfo_Map;        // "ExcelID_Level"
    public static Hashtable VipRightInfo_Map, NewBieQuestInfo_Map, ChampionDesc_Map, HolyGrailWarDesc_Map, ArenaEventDesc_Map,
        DragonTamerDesc_Map, RiseofEmpireDesc_Map, AllianceCrystalCaveDesc_Map;   // int keys

    public static List<SoldierMBInfo> SoldierMB_List;
    public static List<MechMBInfo> MechMBInfo_List;
    public static List<SoldierCounterData> SoldierCounterList;
    public static List<GuildInstanceInfo> GuildInstanceInfo_List;
    public static List<EventInfo> EventInfo_List;
    public static List<ServerEventInfo> ServerEventInfo_List;
    public static List<ContinuesLoginReward> ContinuesLoginReward_List;
    public static List<ChampionSoldierScore> ChampionSoldierScoreList;
    public static List<WorkShopItem> WorkShopItem_List;
    public static List<HelpInfo> HelpInfo_List;

    // Read by U3dCmn's lookups only.
    internal static Hashtable Text_Map;             // tip id (int) -> text
    internal static Hashtable CmnDef_Map, ServerControl_Map, EquipDesc_Map, BuildingDesc_Map, PropertyDesc_Map;
    internal static List<SoldierDescInfo> SoldierDesc_List;
    internal static List<SoldierDeathRate> SoldierDeathRate_List;
    internal static List<UpgradeMechInfo> UpgradeMech_List;
    internal static List<EquipInfo> EquipInfo_List;
    internal static List<TechInfo> TechInfo_List;
    internal static List<SpecialTechInfo> SpecialTechInfo_List;
    internal static List<SkillInfo> SkillInfo_List;
    internal static List<MarketInfo> MarketInfo_List;
    internal static List<CharQuestInfo> CharQuest_List;
    internal static List<BuildQuestInfo> BuildQuest_List;
    internal static List<DailyQuestInfo> DailyQuest_List;
    internal static List<LotteryMBInfo> Lottery_List;
    internal static List<TotalBuyReward> TotalBuyReward_List;
    internal static List<GuildInfo> GuildInfo_List;
    internal static List<GuildTechInfo> GuildTech_List;
    internal static List<GuildRight> GuildRight_List;
    internal static List<HolyCityInfo> HolyCity_List;
    internal static List<CrystalMineInfo> CrystalMine_List;
    internal static List<AllianceCrystalCaveInfo> CrystalCave_List;
    internal static List<WorldResInfo> WorldRes_List;
    internal static List<BTMBInfo> BTMB_List;
    internal static List<VictorPathInfo> VictorPath_List;
    internal static List<DevelopPointDesc> DevelopPointDesc_List;
    internal static List<AchieveReward> AchieveReward_List;
    internal static List<UniversalPersonalReward> PersonalReward_List;
    internal static List<UniversalAllianceReward> AllianceReward_List;
    internal static List<ArenaEventScore> ArenaEventScore_List;
    internal static List<BuildQueuePrice> BuildQueuePrice_List;
    internal static List<ChangeResPrice> ChangeResPrice_List;
    internal static List<BadName> BadName_List;

    static bool loaded;

    static CommonMB()
    {
        Load();
    }

    /// <summary>
    /// Reads every table; later calls do nothing.
    /// </summary>
    public static void Load()
    {
        if (loaded)
            return;
        loaded = true;

        Text_Map = Map<WarnErrTip>("WarnErrTip", r => r.ID, r => r.Text);
        Fill(typeof(CommonMB), null, Table("CommonMB"), 1);
        Accelerate_Info = Row<AccelerateInfo>("Accelerate");
        AllianceCrystal_Cfg = Row<AllianceCrystalCfg>("AllianceCrystalCfg");
        Arena_Info = Row<ArenaInfo>("Arena");
        BT_Cfg = Row<BTCfg>("BTCfg");
        Champion_Cfg = Row<ChampionCfg>("ChampionCfg");
        DailyQuestDesc_Info = Row<DailyQuestDesc>("DailyQuestDesc");
        FirstBuyReward_Info = Row<FirstBuyReward>("FirstBuyReward");
        FriendQuota_Info = Row<FriendQuota>("FriendQuota");
        MarketConfig_Cfg = Row<MarketConfig>("MarketConfig");
        VictorPath_Cfg = Row<VictorPathCfg>("VictorPathCfg");
        WorkShopCrystalItem_Info = Row<WorkShopCrystalItem>("WorkShopCrystalItem");

        Config_Map = Map<ConfigInfo>("Config", r => r.Key, r => r.Value);
        DetectInfo_Map = Map<DetectInfo>("Detect", r => r.Level, r => r.Gold);

        ItemInfo_Map = Map<ItemInfo>("ItemInfo", r => r.ExcelID);
        ShopInfo_Map = Map<ShopItemInfo>("ShopItemInfo", r => r.ExcelID);
        EquipMakeInfo_Map = Map<EquipMakeInfo>("EquipMakeInfo", r => r.ExcelID);
        TechDesc_Map = Map<TechDesc>("TechDesc", r => r.ExcelID);
        SpecialTechDesc_Map = Map<SpecialTechDesc>("SpecialTechDesc", r => r.ID);
        SkillDesc_Map = Map<SkillDesc>("SkillDesc", r => r.SkillID);
        StatusInfo_Map = Map<StatusInfo>("StatusInfo", r => r.StatusID);
        RechargeDiamond_Map = Map<RechargeDiamond>("RechargeDiamond", r => r.DiamondNum);
        BTDesc_Map = Map<BTDesc>("BTDesc", r => r.ID);
        FreeGemInfo_Map = Map<FreeGemInfo>("FreeGemInfo", r => r.ExcelID);
        GuildDonationInfo_Map = Map<GuildDonationInfo>("GuildDonationInfo", r => r.Times);
        InstanceMBInfo_Map = Map<InstanceMBInfo>("InstanceMBInfo", r => r.ID);
        GuideQuestInfo_Map = Map<GuideQuestInfo>("GuideQuestInfo", r => r.ID);
        NewbieGuideMBInfo_Map = Map<NewbieGuideMBInfo>("NewbieGuideMBInfo", r => r.ID);
        CharLevelExp_Map = Map<CharLevelExp>("CharLevelExp", r => r.Level);
        CastleInfo_Map = Map<CastleInfo>("CastleInfo", r => r.Level);
        WareHouseInfo_Map = Map<WareHouseInfo>("WareHouseInfo", r => r.Level);
        BarrackInfo_Map = Map<BarrackInfo>("BarrackInfo", r => r.Level);
        MechPlantInfo_Map = Map<MechPlantInfo>("MechPlantInfo", r => r.Level);
        UniversityInfo_Map = Map<UniversityInfo>("UniversityInfo", r => r.Level);
        CityWallInfo_Map = Map<CityWallInfo>("CityWallInfo", r => r.Level);
        WorkShopInfo_Map = Map<WorkShopInfo>("WorkShopInfo", r => r.Level);
        CityResInfo_Map = Map<CityResInfo>("CityResInfo", r => r.ExcelID + "_" + r.Level);
        VipRightInfo_Map = Map<VipRightInfo>("VipRightInfo", r => r.VipLevel);
        NewBieQuestInfo_Map = Map<NewBieQuestInfo>("NewBieQuestInfo", r => r.ID);
        ChampionDesc_Map = Map<ChampionDesc>("ChampionDesc", r => r.ID);
        HolyGrailWarDesc_Map = Map<HolyGrailWarDesc>("HolyGrailWarDesc", r => r.ID);
        ArenaEventDesc_Map = Map<ArenaEventDesc>("ArenaEventDesc", r => r.ID);
        DragonTamerDesc_Map = Map<DragonTamerDesc>("DragonTamerDesc", r => r.ID);
        RiseofEmpireDesc_Map = Map<RiseofEmpireDesc>("RiseofEmpireDesc", r => r.ID);
        AllianceCrystalCaveDesc_Map = Map<AllianceCrystalCaveDesc>("AllianceCrystalCaveDesc", r => r.ID);
        BuildingInfo_Map = new Hashtable();
        foreach (BuildingInfo b in Rows<BuildingInfo>("BuildingInfo"))
        {
            if (!BuildingInfo_Map.Contains(b.ExcelID))
                BuildingInfo_Map[b.ExcelID] = new Hashtable();
            ((Hashtable)BuildingInfo_Map[b.ExcelID])[b.Level] = b;
        }

        SoldierMB_List = Rows<SoldierMBInfo>("SoldierMBInfo");
        MechMBInfo_List = Rows<MechMBInfo>("MechMBInfo");
        SoldierCounterList = Rows<SoldierCounterData>("SoldierCounter");
        GuildInstanceInfo_List = Rows<GuildInstanceInfo>("GuildInstanceInfo");
        EventInfo_List = Rows<EventInfo>("EventInfo");
        ServerEventInfo_List = Rows<ServerEventInfo>("ServerEventInfo");
        ContinuesLoginReward_List = Rows<ContinuesLoginReward>("ContinuesLoginReward");
        ChampionSoldierScoreList = Rows<ChampionSoldierScore>("ChampionSoldierScore");
        WorkShopItem_List = Rows<WorkShopItem>("WorkShopItem");
        HelpInfo_List = Rows<HelpInfo>("HelpInfo");

        CmnDef_Map = Map<CmnDef>("CmnDef", r => r.ID);
        ServerControl_Map = Map<ServerControl>("ServerControl", r => r.ID);
        EquipDesc_Map = Map<EquipDescInfo>("EquipDescInfo", r => r.ExcelID);
        BuildingDesc_Map = Map<BuildingDesc>("BuildingDesc", r => r.ID);
        PropertyDesc_Map = Map<PropertyDesc>("PropertyDesc", r => r.ID);
        SoldierDesc_List = Rows<SoldierDescInfo>("SoldierDescInfo");
        SoldierDeathRate_List = Rows<SoldierDeathRate>("SoldierDeathRate");
        UpgradeMech_List = Rows<UpgradeMechInfo>("UpgradeMechInfo");
        EquipInfo_List = Rows<EquipInfo>("EquipInfo");
        TechInfo_List = Rows<TechInfo>("TechInfo");
        SpecialTechInfo_List = Rows<SpecialTechInfo>("SpecialTechInfo");
        SkillInfo_List = Rows<SkillInfo>("SkillInfo");
        MarketInfo_List = Rows<MarketInfo>("MarketInfo");
        CharQuest_List = Rows<CharQuestInfo>("CharQuestInfo");
        BuildQuest_List = Rows<BuildQuestInfo>("BuildQuestInfo");
        DailyQuest_List = Rows<DailyQuestInfo>("DailyQuestInfo");
        Lottery_List = Rows<LotteryMBInfo>("LotteryMBInfo");
        TotalBuyReward_List = Rows<TotalBuyReward>("TotalBuyReward");
        GuildInfo_List = Rows<GuildInfo>("GuildInfo");
        GuildTech_List = Rows<GuildTechInfo>("GuildTechInfo");
        GuildRight_List = Rows<GuildRight>("GuildRight");
        HolyCity_List = Rows<HolyCityInfo>("HolyCityInfo");
        CrystalMine_List = Rows<CrystalMineInfo>("CrystalMineInfo");
        CrystalCave_List = Rows<AllianceCrystalCaveInfo>("AllianceCrystalCaveInfo");
        WorldRes_List = Rows<WorldResInfo>("WorldResInfo");
        BTMB_List = Rows<BTMBInfo>("BTMBInfo");
        VictorPath_List = Rows<VictorPathInfo>("VictorPathInfo");
        DevelopPointDesc_List = Rows<DevelopPointDesc>("DevelopPointDesc");
        AchieveReward_List = Rows<AchieveReward>("AchieveReward");
        PersonalReward_List = Rows<UniversalPersonalReward>("UniversalPersonalReward");
        AllianceReward_List = Rows<UniversalAllianceReward>("UniversalAllianceReward");
        ArenaEventScore_List = Rows<ArenaEventScore>("ArenaEventScore");
        BuildQueuePrice_List = Rows<BuildQueuePrice>("BuildQueuePrice");
        ChangeResPrice_List = Rows<ChangeResPrice>("ChangeResPrice");
        BadName_List = Rows<BadName>("BadName");
    }

    /// <summary>
    /// An empty cell reads as "0", for the number parsers.
    /// </summary>
    public static string CheckNullStr(string str)
    {
        return string.IsNullOrEmpty(str) ? "0" : str;
    }

    // The table's lines split into cells; the first is the header.
    static List<string[]> Table(string name)
    {
        List<string[]> lines = new List<string[]>();
        TextAsset asset = Resources.Load("MB/" + name) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("table MB/" + name + " is missing");
            return lines;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string l = line.TrimEnd('\r');
            if (l.Length > 0)
                lines.Add(l.Split('\t'));
        }
        return lines;
    }

    static List<T> Rows<T>(string name) where T : new()
    {
        List<string[]> lines = Table(name);
        List<T> rows = new List<T>();
        for (int i = 1; i < lines.Count; i++)
        {
            object row = new T();
            Fill(typeof(T), row, lines, i);
            rows.Add((T)row);
        }
        return rows;
    }

    static T Row<T>(string name) where T : new()
    {
        List<T> rows = Rows<T>(name);
        return rows.Count > 0 ? rows[0] : new T();
    }

    // Rows keyed by key(row); the value is the row, or value(row) when given.
    static Hashtable Map<T>(string name, Func<T, object> key, Func<T, object> value = null) where T : new()
    {
        Hashtable map = new Hashtable();
        foreach (T row in Rows<T>(name))
            map[key(row)] = value == null ? row : value(row);
        return map;
    }

    // Sets the fields named by the header from line i's cells (row null: static fields of type).
    static void Fill(Type type, object row, List<string[]> lines, int i)
    {
        if (i >= lines.Count)
            return;
        string[] head = lines[0], cells = lines[i];
        for (int c = 0; c < head.Length && c < cells.Length; c++)
        {
            FieldInfo f = type.GetField(head[c], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (f == null)
                Debug.LogError(type.Name + " has no field " + head[c]);
            else if (cells[c].Length > 0 || f.FieldType == typeof(string))
                f.SetValue(row, Parse(f.FieldType, cells[c]));
        }
    }

    static object Parse(Type type, string cell)
    {
        if (type == typeof(string))
            return cell.Replace("\\n", "\n");
        if (type.IsGenericType)
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (string part in cell.Split('*'))
                list.Add(Parse(type.GetGenericArguments()[0], part));
            return list;
        }
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}

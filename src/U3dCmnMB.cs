/*
 * Answers lookups into the design tables held in CommonMB, so that a missing row comes back as a
 * blank one rather than null. Keyed tables go through Get, which falls back to a fresh blank row.
 * List tables go through Find, which takes the first matching row in list order with the same
 * fallback. LowestLevel sorts a level table's keys and returns the first one whose row passes a
 * test. The reward and loot helpers turn a type code plus an id into a name or icon by dispatching
 * to the item, equipment, resource and soldier lookups, and icon names are built from fixed
 * prefixes plus ids.
 */
using System.Collections;
using System.Collections.Generic;
using CMNCMD;

/// <summary>
/// The lookups into the design tables (CommonMB). A key that is not in its table gives a new blank row, whose id
/// is 0, never null; callers probe one past the top level that way.
/// </summary>
public static partial class U3dCmn
{
    /// <summary>
    /// Hashtable matches keys with Equals on the boxed key, so the key must be boxed as the same
    /// type the table was filled with: a uint 3 does not find an int 3 and gives the blank row.
    /// </summary>
    static T Get<T>(Hashtable map, object key) where T : new()
    {
        return map.Contains(key) ? (T)map[key] : new T();
    }

    /// <summary>
    /// Returns the first row in list order that matches, so where several rows match, the earlier
    /// one wins; the class constraint is what lets ?? supply the blank row.
    /// </summary>
    static T Find<T>(List<T> rows, System.Predicate<T> match) where T : class, new()
    {
        return rows.Find(match) ?? new T();
    }

    // 提示文字
    public static string GetWarnErrTipFromMB(long id)
    {
        // The Hashtable indexer gives null for a missing key, so an unknown id yields an empty
        // string; the id is cast to int to match the key type the table must hold.
        return (string)CommonMB.Text_Map[(int)id] ?? string.Empty;
    }

    public static int GetCmnDefNum(uint id)
    {
        return Get<CmnDef>(CommonMB.CmnDef_Map, id).Num;
    }

    public static ServerControl GetServerControl(uint id)
    {
        return Get<ServerControl>(CommonMB.ServerControl_Map, id);
    }

    // 道具, 装备
    public static ItemInfo GetItemInfo(uint excel_id)
    {
        return Get<ItemInfo>(CommonMB.ItemInfo_Map, excel_id);
    }

    public static ItemInfo GetItemDetailByID(uint excel_id)
    {
        return GetItemInfo(excel_id);
    }

    /// <summary>
    /// An entry of a chest by its reward type (1 diamond, 2 item, 3 equipment, 4 resource, 5 soldier), shown as an item.
    /// </summary>
    public static ItemInfo GetItemDetailByID(uint type, uint excel_id)
    {
        // Only items (type 2) have a full row. For the other types an ItemInfo is built with just
        // ExcelID, Name and IconName set and every other field at its default; for example type 4
        // with id 2 gets the name from text 26 and the icon icon_oil.
        if (type == 2)
            return GetItemInfo(excel_id);
        ItemInfo info = new ItemInfo();
        info.ExcelID = excel_id;
        info.Name = GetNameByTypeID(type, excel_id);
        info.IconName = GetIconNameByTypeID(type, excel_id);
        return info;
    }

    public static ShopItemInfo GetShopInfo(uint excel_id)
    {
        return Get<ShopItemInfo>(CommonMB.ShopInfo_Map, excel_id);
    }

    public static EquipInfo GetEquipInfo(uint excel_id, uint level)
    {
        // Equipment has one row per level, so both id and level must match; an unknown level gives
        // the blank row.
        return Find(CommonMB.EquipInfo_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    public static EquipDescInfo GetEquipDesc(uint excel_id)
    {
        return Get<EquipDescInfo>(CommonMB.EquipDesc_Map, excel_id);
    }

    public static uint GetEquipSynthExp(uint excel_id, uint level)
    {
        // Goes through GetEquipInfo, so a missing id or level reads the blank row's SynthExp.
        return GetEquipInfo(excel_id, level).SynthExp;
    }

    /// <summary>
    /// The properties the equipment raises, in PropertyType order; num is the rise in percent.
    /// </summary>
    public static List<PropertyIconInfo> GetEquipValidProperty(EquipInfo equip)
    {
        // The array order sets the property key: index i is looked up as PropertyDesc key i + 1,
        // so ATK is key 1 and ACCURATE key 6; reordering it would pair values with the wrong
        // icons.
        float[] adds = { equip.ATK, equip.DEF, equip.CRIT, equip.RESIST, equip.AVOID, equip.ACCURATE };
        List<PropertyIconInfo> list = new List<PropertyIconInfo>();
        for (uint i = 0; i < adds.Length; i++)
        {
            // Zero and negative values are skipped, so the list holds only raised properties and
            // can be empty.
            if (adds[i] <= 0f)
                continue;
            // i + 1 is a uint, which is the key type PropertyDesc_Map has to hold for this lookup
            // to hit.
            PropertyDesc desc = Get<PropertyDesc>(CommonMB.PropertyDesc_Map, i + 1);
            // Assigned field by field without new, which compiles only because PropertyIconInfo is
            // a struct; each Add stores a copy.
            PropertyIconInfo info;
            info.icon_name = desc.IconName;
            info.title = desc.Title;
            // Fractions become percent: an ATK of 0.12 gives num 12.
            info.num = (uint)System.Math.Round(adds[i] * 100f);
            list.Add(info);
        }
        return list;
    }

    public static string GetPropertyIconName(uint property)
    {
        return Get<PropertyDesc>(CommonMB.PropertyDesc_Map, property).IconName;
    }

    // 士兵, 机甲
    public static SoldierMBInfo GetSoldierInfoFromMb(int excel_id, int level)
    {
        return Find(CommonMB.SoldierMB_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    public static SoldierDescInfo GetSoldierDescFromMb(int excel_id, int level)
    {
        return Find(CommonMB.SoldierDesc_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    public static SoldierDeathRate GetSoldierDeathRateFromMb(int excel_id, int level, int type)
    {
        return Find(CommonMB.SoldierDeathRate_List, r => r.ExcelID == excel_id && r.Level == level && r.Type == type);
    }

    public static string GetIconFromSoldierID(int excel_id, int level)
    {
        // Built from id and level alone, with no table lookup: id 3 at level 2 gives soldier_3_2.
        return "soldier_" + excel_id + "_" + level;
    }

    /// <summary>
    /// weak_id: the soldier that counters this one; strong_id: the soldier this one counters. Left as passed when
    /// the counter table has none.
    /// </summary>
    public static void GetCounterSoldier(int excel_id, ref int weak_id, ref int strong_id)
    {
        // The whole list is scanned without stopping, so when several rows match, the last one
        // sets each ref value, and weak_id and strong_id can come from different rows.
        foreach (SoldierCounterData counter in CommonMB.SoldierCounterList)
        {
            if (counter.CounterSoldierID2 == excel_id)
                weak_id = counter.SoldierID1;
            if (counter.SoldierID1 == excel_id)
                strong_id = counter.CounterSoldierID2;
        }
    }

    public static MechMBInfo GetMechInfo(int excel_id, int level)
    {
        return Find(CommonMB.MechMBInfo_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    public static UpgradeMechInfo GetUpgradeMechInfo(int excel_id, int level)
    {
        return Find(CommonMB.UpgradeMech_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    // 建筑
    public static BuildingInfo GetBuildingInfoFromMb(int excel_id, int level)
    {
        // A two-level table: the outer Hashtable maps a building id to an inner Hashtable of
        // levels. A missing building gives null from the indexer and then a blank row.
        Hashtable levels = CommonMB.BuildingInfo_Map[excel_id] as Hashtable;
        return levels == null ? new BuildingInfo() : Get<BuildingInfo>(levels, level);
    }

    public static BuildingDesc GetBuildingDescFromMb(int excel_id)
    {
        return Get<BuildingDesc>(CommonMB.BuildingDesc_Map, excel_id);
    }

    public static string GetBuildingIcon(int excel_id)
    {
        return GetBuildingDescFromMb(excel_id).IconName;
    }

    public static CastleInfo GetCastleInfo(uint level)
    {
        return Get<CastleInfo>(CommonMB.CastleInfo_Map, level);
    }

    public static BarrackInfo GetBarrackInfo(uint level)
    {
        return Get<BarrackInfo>(CommonMB.BarrackInfo_Map, level);
    }

    public static MechPlantInfo GetMechPlantInfo(uint level)
    {
        return Get<MechPlantInfo>(CommonMB.MechPlantInfo_Map, level);
    }

    public static UniversityInfo GetUniversityInfo(uint level)
    {
        return Get<UniversityInfo>(CommonMB.UniversityInfo_Map, level);
    }

    public static WareHouseInfo GetWareHouseInfo(uint level)
    {
        return Get<WareHouseInfo>(CommonMB.WareHouseInfo_Map, level);
    }

    public static WorkShopInfo GetWorkshopInfo(uint level)
    {
        return Get<WorkShopInfo>(CommonMB.WorkShopInfo_Map, level);
    }

    public static MarketInfo GetMarketInfo(uint level)
    {
        return Find(CommonMB.MarketInfo_List, r => r.Level == level);
    }

    // The lowest level (key) of a level table whose row matches; null when none does.
    static object LowestLevel<T>(Hashtable map, System.Predicate<T> match)
    {
        // Copies the keys and sorts them with the default comparer, which throws if the keys are
        // of mixed types. The ascending order is what makes the first match the lowest level; the
        // copy and sort are repeated on every call.
        ArrayList levels = new ArrayList(map.Keys);
        levels.Sort();
        foreach (object level in levels)
        {
            if (match((T)map[level]))
                return level;
        }
        // Null means no row matched; callers turn it into 0.
        return null;
    }

    public static uint GetCastleLevelForBarrack2(int barrack_num)
    {
        // Unboxing with (uint) needs the table's keys to be boxed uint, and ?? 0u keeps the
        // no-match case the same type. For example with castle levels 1, 2, 3 holding BarrackNum
        // 1, 2, 2, barrack_num 2 gives 2 and barrack_num 3 gives 0.
        return (uint)(LowestLevel<CastleInfo>(CommonMB.CastleInfo_Map, r => r.BarrackNum >= barrack_num) ?? 0u);
    }

    public static uint GetCastleLevelForMint(uint mint_num)
    {
        return (uint)(LowestLevel<CastleInfo>(CommonMB.CastleInfo_Map, r => r.MintNum >= mint_num) ?? 0u);
    }

    /// <summary>
    /// Diamonds for the num-th bought build queue; 0 when no more can be bought.
    /// </summary>
    public static uint GetBuildingQueuePrice(uint num)
    {
        // Num is matched exactly, and the first row in list order wins.
        return Find(CommonMB.BuildQueuePrice_List, r => r.Num == num).Price;
    }

    public static uint GetChangeResPrice(uint level)
    {
        return Find(CommonMB.ChangeResPrice_List, r => r.Level == level).Price;
    }

    /// <summary>
    /// The lowest market level above level with more caravans than caravan_num, 0 if none.
    /// </summary>
    public static uint GetNextMarketLevelForCaravan(uint level, uint caravan_num)
    {
        // Find keeps list order, so the result is the lowest such level only while MarketInfo_List
        // runs by ascending Level; the blank row supplies the none case.
        return Find(CommonMB.MarketInfo_List, r => r.Level > level && r.CaravanNum > caravan_num).Level;
    }

    // 科技, 技能, 状态
    public static TechInfo GetTechInfoFromMb(uint excel_id, uint level)
    {
        return Find(CommonMB.TechInfo_List, r => r.ExcelID == excel_id && r.TechLevel == level);
    }

    public static TechDesc GetTechDescFromMb(uint excel_id)
    {
        return Get<TechDesc>(CommonMB.TechDesc_Map, excel_id);
    }

    public static SpecialTechInfo GetSpecialTechInfoFromMb(uint id, uint level)
    {
        return Find(CommonMB.SpecialTechInfo_List, r => r.ID == id && r.TechLevel == level);
    }

    public static SpecialTechDesc GetSpecialTechDescFromMb(uint id)
    {
        return Get<SpecialTechDesc>(CommonMB.SpecialTechDesc_Map, id);
    }

    public static SkillInfo GetSkillInfoFromMb(uint excel_id, uint level)
    {
        return Find(CommonMB.SkillInfo_List, r => r.ExcelID == excel_id && r.SkillLevel == level);
    }

    public static StatusInfo GetStatusInfo(uint status_id)
    {
        return Get<StatusInfo>(CommonMB.StatusInfo_Map, status_id);
    }

    // VIP
    public static VipRightInfo GetVipInfo(int vip_level)
    {
        return Get<VipRightInfo>(CommonMB.VipRightInfo_Map, vip_level);
    }

    /// <summary>
    /// The VIP level needed to buy one more build queue after bought_num; 0 when no level allows more.
    /// </summary>
    public static int GetNextVipAddBuildQueue(int bought_num)
    {
        // The (int) unbox needs VipRightInfo_Map keys boxed as int, the type GetVipInfo also looks
        // up with. Example: levels 0 to 3 allowing 0, 1, 1, 2 queues and bought_num 1 give level
        // 3.
        return (int)(LowestLevel<VipRightInfo>(CommonMB.VipRightInfo_Map, r => r.BuyBuildQueue > bought_num) ?? 0);
    }

    /// <summary>
    /// The first VIP level above vip_level that may buy more build queues than it.
    /// </summary>
    public static int GetNextVipBuyBuildQueue(int vip_level)
    {
        // A vip_level missing from the table gives the blank row, so now_num is then that row's
        // default count.
        int now_num = GetVipInfo(vip_level).BuyBuildQueue;
        // With the same levels 0 to 3 allowing 0, 1, 1, 2, vip_level 1 gives now_num 1 and the
        // result 3; a level that already has the most queues gives 0.
        return (int)(LowestLevel<VipRightInfo>(CommonMB.VipRightInfo_Map, r => r.VipLevel > vip_level && r.BuyBuildQueue > now_num) ?? 0);
    }

    // 任务
    public static CharQuestInfo GetCharQuestFromMb(int type, int val, int ext_val)
    {
        return Find(CommonMB.CharQuest_List, r => r.Type == type && r.Val == val && r.ExtVal == ext_val);
    }

    public static BuildQuestInfo GetBuildingQuestFromMb(int building_id, int val)
    {
        return Find(CommonMB.BuildQuest_List, r => r.BuildingID == building_id && r.Val == val);
    }

    public static DailyQuestInfo GetDailyQuestFromMb(int type, int star)
    {
        return Find(CommonMB.DailyQuest_List, r => r.Type == type && r.Star == star);
    }

    // 抽奖, 充值, 奖励
    public static LotteryMBInfo GetLotteryInfo(uint id)
    {
        return Find(CommonMB.Lottery_List, r => r.ID == id);
    }

    /// <summary>
    /// The next top-up tier above total_gems (the table runs upward); a blank one when all are reached.
    /// </summary>
    public static TotalBuyReward GetTotalBuyInfo(int total_gems)
    {
        // Find keeps list order, so this is the next tier up only while the list rises by
        // TotalGems: with tiers 100, 500, 1000, total_gems 500 gives the 1000 tier.
        return Find(CommonMB.TotalBuyReward_List, r => r.TotalGems > total_gems);
    }

    /// <summary>
    /// The reward of a login day; days past the table take its last row.
    /// </summary>
    public static ContinuesLoginReward GetNextDayReward(uint day)
    {
        List<ContinuesLoginReward> list = CommonMB.ContinuesLoginReward_List;
        ContinuesLoginReward reward = list.Find(r => r.Day == day);
        // The fallback compares with the last row's Day, so it needs the list to end on its
        // highest day. With days 1 to 7, day 9 gets day 7's row, while a missing day below 7 gets
        // the blank row.
        if (reward == null && list.Count > 0 && day > list[list.Count - 1].Day)
            reward = list[list.Count - 1];
        return reward ?? new ContinuesLoginReward();
    }

    public static double GetPriceFromDiamond(uint diamond_num)
    {
        return Get<RechargeDiamond>(CommonMB.RechargeDiamond_Map, diamond_num).Money;
    }

    public static int GetAccelerateDiscount(int diamond)
    {
        // Rounds up: with a Discount of 0.5, 7 diamonds cost 4. The product is computed in float
        // before Ceiling.
        return (int)System.Math.Ceiling(diamond * (1f - CommonMB.Accelerate_Info.Discount));
    }

    public static uint GetArenaEventScore(uint rank)
    {
        // Both ends of a rank band are inclusive. With bands 1-1 and 2-10, rank 10 falls in the
        // second, and a rank outside all bands reads the blank row's Score.
        return Find(CommonMB.ArenaEventScore_List, r => rank >= r.RankBegin && rank <= r.RankEnd).Score;
    }

    public static List<AchieveReward> GetAchieveRewardList(uint id)
    {
        // FindAll returns a new list holding every row with the id, in list order, and an empty
        // list when none has it.
        return CommonMB.AchieveReward_List.FindAll(r => r.ID == id);
    }

    public static List<UniversalPersonalReward> GetUniversalPersonalRewardList(uint id)
    {
        return CommonMB.PersonalReward_List.FindAll(r => r.ID == id);
    }

    public static List<UniversalAllianceReward> GetUniversalAllianceRewardList(uint id)
    {
        return CommonMB.AllianceReward_List.FindAll(r => r.ID == id);
    }

    // 联盟
    public static GuildInfo GetGuildInfo(uint level)
    {
        return Find(CommonMB.GuildInfo_List, r => r.Level == level);
    }

    public static GuildTechInfo GetGuildTechInfo(uint excel_id, uint level)
    {
        return Find(CommonMB.GuildTech_List, r => r.ExcelID == excel_id && r.Level == level);
    }

    public static GuildDonationInfo GetGuildDonationInfo(uint times)
    {
        return Get<GuildDonationInfo>(CommonMB.GuildDonationInfo_Map, times);
    }

    public static GuildRight GetGuildRight(uint position)
    {
        return Find(CommonMB.GuildRight_List, r => r.Position == position);
    }

    public static GuildInstanceInfo GetGuildInstanceInfo(uint stage)
    {
        return Find(CommonMB.GuildInstanceInfo_List, r => r.ID == stage);
    }

    // 世界
    public static HolyCityInfo GetHolyCityInfo(uint level)
    {
        return Find(CommonMB.HolyCity_List, r => r.Level == level);
    }

    public static CrystalMineInfo GetCrystalMineInfo(uint level)
    {
        return Find(CommonMB.CrystalMine_List, r => r.Level == level);
    }

    public static AllianceCrystalCaveInfo GetAllianceCrystalCaveData(uint level)
    {
        return Find(CommonMB.CrystalCave_List, r => r.Level == level);
    }

    public static WorldResInfo GetWorldResInfo(uint res_type, uint level)
    {
        return Find(CommonMB.WorldRes_List, r => r.ResType == res_type && r.Level == level);
    }

    public static string GetWorldResName(uint res_type)
    {
        return GetResName(res_type);
    }

    // RESOURCE_TYPE: 1 iron, 2 oil, 3 silicon, 4 gold (texts 25-28).
    public static string GetResName(uint res_type)
    {
        // Types outside 1 to 4 return empty without touching the text table.
        return res_type >= 1 && res_type <= 4 ? GetWarnErrTipFromMB(24 + res_type) : string.Empty;
    }

    public static BTMBInfo GetBTLevelInfoFromMb(uint stage, uint level)
    {
        return Find(CommonMB.BTMB_List, r => r.Stage == stage && r.Level == level);
    }

    /// <summary>
    /// The force of the level's troops: each slot's soldier Force times its number.
    /// </summary>
    public static int GetBTLevelForce(BTMBInfo info)
    {
        float force = 0f;
        // The loop stops at the shortest of the three lists, so a slot missing its level or count
        // is ignored; a soldier row that is not found adds the blank row's Force.
        for (int i = 0; i < info.ArmyList.Count && i < info.ArmyLevelList.Count && i < info.ArmyNumList.Count; i++)
            force += GetSoldierInfoFromMb((int)info.ArmyList[i], (int)info.ArmyLevelList[i]).Force * info.ArmyNumList[i];
        // Summed in float and truncated toward zero: slots of Force 1.5 times 3 and 2 times 4 give
        // 12.5, returned as 12.
        return (int)force;
    }

    public static VictorPathInfo GetVPInfoByID(uint stage, uint level)
    {
        return Find(CommonMB.VictorPath_List, r => r.Stage == stage && r.Level == level);
    }

    public static string GetVPLevelIconName(uint stage, uint level)
    {
        return GetVPInfoByID(stage, level).IconName;
    }

    public static DevelopPointDesc GetDevelopPointDesc(uint id)
    {
        return Find(CommonMB.DevelopPointDesc_List, r => r.ID == id);
    }

    public static bool IsContainBadName(string name)
    {
        // string.Contains is ordinal and case-sensitive, so a listed word matches anywhere inside
        // name, but only in the same case.
        return CommonMB.BadName_List.Exists(r => name.Contains(r.Word));
    }

    // 图标
    public static string GetDiamondIconName() { return "icon_diamond"; }
    public static string GetGoldIconName() { return "icon_gold"; }
    public static string GetIronIconName() { return "icon_iron"; }
    public static string GetOilIconName() { return "icon_oil"; }
    public static string GetSiliconIconName() { return "icon_silicon"; }
    public static string GetExpIconName() { return "icon_exp"; }
    public static string GetHolyGrailIcon() { return "icon_holy_grail"; }
    public static string GetDragonMedalIcon() { return "icon_dragon_medal"; }
    public static string GetTransparentPic() { return "transparent"; }
    public static string GetCharIconName(int head_id) { return "head_" + head_id; }
    public static string GetCharSmpIconName(int head_id) { return "head_smp_" + head_id; }
    public static string GetCharPicName(uint head_id) { return "char_pic_" + head_id; }
    public static string GetHolyCityIcon(uint city_type) { return "holy_city_" + city_type; }

    public static string GetResIconName(uint res_type)
    {
        // The cases follow RESOURCE_TYPE; anything else gives an empty name.
        switch (res_type)
        {
            case 1: return GetIronIconName();
            case 2: return GetOilIconName();
            case 3: return GetSiliconIconName();
            case 4: return GetGoldIconName();
        }
        return string.Empty;
    }

    /// <summary>
    /// Icon of a reward string entry "type*num*id": 1 diamond, 2 item, 3 equipment, 4 resource (id = RESOURCE_TYPE),
    /// 5 soldier (id, level 1).
    /// </summary>
    public static string GetIconNameByTypeID(uint type, uint id)
    {
        switch (type)
        {
            case 1: return GetDiamondIconName();
            case 2: return GetItemInfo(id).IconName;
            case 3: return GetEquipDesc(id).IconName;
            case 4: return GetResIconName(id);
            // Soldiers are shown with their level 1 icon whatever their level.
            case 5: return GetIconFromSoldierID((int)id, 1);
        }
        return string.Empty;
    }

    /// <summary>
    /// Private twin of GetIconNameByTypeID with the same type codes, used by GetItemDetailByID to
    /// name entries that are not items.
    /// </summary>
    static string GetNameByTypeID(uint type, uint id)
    {
        switch (type)
        {
            // Diamond has no table row, so its name comes from text 29, as in GetNameFromLootUnit.
            case 1: return GetWarnErrTipFromMB(29);
            case 2: return GetItemInfo(id).Name;
            case 3: return GetEquipDesc(id).Name;
            case 4: return GetResName(id);
            // Reads the soldier's level 1 row, so a soldier with no level 1 row gets the blank
            // row's Name.
            case 5: return GetSoldierInfoFromMb((int)id, 1).Name;
        }
        return string.Empty;
    }

    // LootUnit.enum_rst: 1-4 resources, 5 diamond, 6 item, 7 exp, 8 equipment, 9-12 event scores.
    public static string GetIconNameFromLootUnit(GAMECMD.LootUnit loot)
    {
        // Types not listed fall through to GetResIconName with nType1 as the resource type, so
        // loot types 1 to 4 reuse RESOURCE_TYPE numbering and types 9 and 12 get an empty icon.
        switch (loot.nType1)
        {
            case 5: return GetDiamondIconName();
            // For items and equipment the table id travels in nExtData2.
            case 6: return GetItemInfo(loot.nExtData2).IconName;
            case 7: return GetExpIconName();
            case 8: return GetEquipDesc(loot.nExtData2).IconName;
            case 10: return GetHolyGrailIcon();
            case 11: return GetDragonMedalIcon();
        }
        return GetResIconName(loot.nType1);
    }

    public static string GetNameFromLootUnit(GAMECMD.LootUnit loot)
    {
        // Besides the listed cases only types 1 to 4 get a name; the event score types 9 to 12
        // come back empty.
        switch (loot.nType1)
        {
            case 5: return GetWarnErrTipFromMB(29);
            case 6: return GetItemInfo(loot.nExtData2).Name;
            case 7: return GetWarnErrTipFromMB(161);
            case 8: return GetEquipDesc(loot.nExtData2).Name;
        }
        return GetResName(loot.nType1);
    }

    // LotteryUnit award type: 1 item, 2 equipment.
    public static string GetIconNameFromLotteryUnit(GAMECMD.LotteryUnit unit)
    {
        // Any award type other than 2 is looked up as an item.
        return unit.nAwardType2 == 2 ? GetEquipDesc(unit.nAwardID3).IconName : GetItemInfo(unit.nAwardID3).IconName;
    }
}

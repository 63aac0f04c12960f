/*
 * Declares numeric game codes as enums and, in CTSCMD, one plain struct per game command whose
 * fields hold that command's arguments; there are no methods, so the types carry data only. Most
 * command structs open with a byte nCmd1 followed by a uint nGameCmd2, and the digit ending each
 * field name gives its position in the struct, counting from 1 and including const members.
 * Payloads of variable size pair a count or length field with an array field that follows it,
 * while fixed-size text such as names pairs a const length with a byte array. The enums name codes
 * such as item-use kinds, timed-event kinds, technologies and soldier sorts, all with int as their
 * underlying type.
 */
namespace CMNCMD
{
    /// <summary>
    /// Numbering starts at 1 with no zero member, so a default-initialised field of this type holds
    /// 0, which is neither mine nor others; a check that expects one of the two names has to handle
    /// that unnamed value.
    /// </summary>
    internal enum YAOQIANSHU_CATEGORY
    {
        mine = 1,
        others = 2
    }
    /// <summary>
    /// Values run 1 through 4 with no gaps and no zero member, so default(UPDATETYPE) is an unnamed
    /// 0; the trailing comma after SYNC_TYPE_DRUG is legal C# and adds no member.
    /// </summary>
    internal enum UPDATETYPE
    {
        SYNC_TYPE_HERO = 1,             //英雄主命令
        SYNC_TYPE_CHAR = 2,             //人物主命令
        SYNC_TYPE_ITEM = 3,             //物品主命令
        SYNC_TYPE_DRUG = 4,
    }
    /// <summary>
    /// Members take implicit values: instance_status_none is set to 0, instance_status_start
    /// becomes 1 and instance_status_combat 2. Inserting a member between them would shift every
    /// later value, changing what each name means as a number.
    /// </summary>
    public enum WC_STATUS
    {
        instance_status_none = 0,
        instance_status_start,
        instance_status_combat
    }

    /// <summary>
    /// Every value is explicit, so declaration order does not decide the numbers: DRAGON_EGG is 14
    /// although listed before CHANGEHEAD at 13, and no member has 12. Casting 12 to this enum still
    /// compiles and gives an unnamed value.
    /// </summary>
    internal enum UseItemType
    {
        STATUS = 1,
        RESOURCE = 2,
        ACC = 3,
        CHEST = 4,  //宝箱
        RANDOMMOVE = 5, //随机迁城符
        MOVECITY = 6,  //随机迁城符
        CHANGENAME = 7,  //城市改名
        MEDAL = 8,  //勋章
        RANDOMCHEST = 9,  //随机宝箱
        ARMYCHEST = 10,
        EXP = 11,    //英雄经验
        DRAGON_EGG = 14, //蛋
        CHANGEHEAD = 13,  //改头像
    }

    /// <summary>
    /// Starts at 1, so 0 is not a named period; HISTORY, LAST_WEEK and THIS_WEEK take 1, 2 and 3.
    /// </summary>
    public enum TROOP_KILL_TYPE
    {
        HISTORY = 1,
        LAST_WEEK = 2,
        THIS_WEEK = 3,
    }

    /// <summary>
    /// Unlike most enums here, numbering starts at 0, so UTC is also the value an uninitialised
    /// field of this type holds.
    /// </summary>
    public enum TIME_ZONE_TYPE
    {
        UTC = 0,
        PST = 1, //太平洋时区
        CHINA = 2,
    }

    /// <summary>
    /// The values are sparse, 1, 2, 10, 20 and 21, so arithmetic over them leaves the named set:
    /// VERSION_91 + 1 is 3, which has no name, and the next named value after 2 is 10.
    /// </summary>
    public enum VERSION_TYPE
    {
        VERSION_INNER = 1,//注：VERSION_INNER－VERSION_91－VERSION_APPSTORE三个版本相当于皮肤升级，例如：保持进度，升级到下个版本的境界
        VERSION_91 = 2,
        VERSION_APPSTORE = 10,
        GOOGLE_PLAY = 20,
        AMAZON_STORE = 21,
    }

    /// <summary>
    /// Codes are explicit and sparse: te_type_arena is 9 although listed after
    /// te_type_make_equipment at 10, and 8, 11 to 21, the numbers between 22 and 37, and 38 have no
    /// name. The subtype enums below each restart at 1, so the number 1 is a member of several of
    /// them.
    /// </summary>
    internal enum TIME_EVENT
    {
        te_type_building = 1,
        te_type_status = 2,
        te_type_produce = 3,
        te_type_research = 4,
        te_type_train_army = 5,
        te_type_combat = 6,
        te_type_make_item = 7,
        te_type_make_equipment = 10,
        te_type_arena = 9,
        te_type_make_diamond = 22,
        te_type_magic = 37,
        te_type_mech = 39,
    }
    /// <summary>
    /// This type shares its name with the TIME_EVENT member te_type_building; the two do not clash
    /// because that member is only reached through TIME_EVENT, as in TIME_EVENT.te_type_building.
    /// </summary>
    internal enum te_type_building
    {
        te_subtype_building_build = 1,
        te_subtype_building_upgrade = 2
    }
    /// <summary>
    /// Same two-member shape as te_type_building: build is 1 and upgrade is 2.
    /// </summary>
    internal enum te_type_alliance_build
    {
        te_subtype_alliance_building_build = 1,
        te_subtype_alliance_building_upgrade = 2
    }
    /// <summary>
    /// A single member, te_subtype_production_gold, equal to 1; any other number cast to this type
    /// has no name.
    /// </summary>
    internal enum te_type_production
    {
        te_subtype_production_gold = 1,
    }
    internal enum te_type_once_person
    {
        te_subtype_once_christmas_tree = 1,
        te_subtype_once_population = 2
    }
    /// <summary>
    /// building (1), gold (3) and research (4) have the same numbers as TIME_EVENT's
    /// te_type_building, te_type_produce and te_type_research, while march sits at 1000, outside
    /// every TIME_EVENT value.
    /// </summary>
    internal enum enum_accelerate_type
    {
        march = 1000,
        building = 1,
        gold = 3,
        research = 4
    }
/// <summary>
/// The explicit int base is also the C# default; IRON_MINE through GOLDCITY take 1 to 4, the same
/// numbers as IRON_TECH through GOLD_TECH in TECH_TYPE.
/// </summary>
public enum WORLD_RESOURCE : int
{
    IRON_MINE = 1,
    OIL_MINE = 2,
    SILICON_MINE = 3,
    GOLDCITY = 4
};

//科技类型
public enum TECH_TYPE : int
{
    //兵种生产改造
    SWORD_ATK = 100,
    /// <summary>
    /// The soldier codes pair up by SoldierSort value s: attack is 98 + 2s and defence is 99 + 2s,
    /// so CAVALRY (3) gives 104 and 105 and CATAPULT (4) gives 106 and 107.
    /// </summary>
    SWORD_DEF = 101,
    ARCHER_ATK = 102,
    ARCHER_DEF = 103,
    CAVALRY_ATK = 104,
    CAVALRY_DEF = 105,
    CATAPULT_ATK = 106,
    CATAPULT_DEF = 107,
    /// <summary>
    /// Numbering restarts at 1 here, so these eight codes (1 to 8) never overlap the soldier codes
    /// (100 to 107), and ordering TECH_TYPE by value puts this group first even though it is
    /// declared second.
    /// </summary>
    IRON_TECH = 1,
    OIL_TECH = 2,
    SILICON_TECH = 3,
    GOLD_TECH = 4,
    STORAGE_TECH = 5,  //存储介质升级
    BUILD_ACC = 6,  //建造加速
    MARCH_ACC = 7,  //行军加载
    COLLECT_ACC = 8 //开采加载
};

/// <summary>
/// Values 1 to 4 follow the same order as the soldier pairs in TECH_TYPE: SWORDSMAN (1) lines up
/// with SWORD_ATK and SWORD_DEF at 100 and 101.
/// </summary>
public enum SoldierSort : int
{
    SWORDSMAN = 1,
    ARCHER = 2,
    CAVALRY = 3,
    CATAPULT = 4
}
}
namespace CTSCMD
{
    /// <summary>
    /// 获得角色数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_CHAR_ATB_T_OLD
    {
        /// <summary>
        /// These two fields, a byte followed by a uint, open most structs in this namespace; a
        /// struct such as this one with nothing else is a header-only request. The trailing digit
        /// counts position, so nGameCmd2 is the second field everywhere it appears.
        /// </summary>
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 建造建筑
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_BUILD_BUILDING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Two uint identifiers follow the header; the nAutoID name reappears as the third field of
        /// the acceleration and time-up structs below, while nExcelID is an int rather than a uint
        /// in several later structs.
        /// </summary>
        public uint nExcelID3;
        public uint nAutoID4;
    }
    /// <summary>
    /// 打开建造窗口
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_OPEN_BUILD_WND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 加速建造建筑
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ACCE_BUILDING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nAutoID3 keeps the same position as in the time-up struct; the nTime5 and nMoneyType6
        /// pair matches the time-then-money-type pair at the end of the research and
        /// gold-production acceleration structs, whose comments give the time in seconds.
        /// </summary>
        public uint nAutoID3;
        public uint nType4;
        public uint nTime5;
        public uint nMoneyType6;
    }
    /// <summary>
    /// 进度条结束
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_TIME_UP_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nAutoID3;
    }
    /// <summary>
    /// 迁城
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_MOVE_CITY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Coordinates here are uint, so only non-negative positions fit; the later
        /// position-transfer struct carries them as signed int instead.
        /// </summary>
        public uint nPosX3;
        public uint nPosY4;
        public uint nNum5;
    }
    /// <summary>
    /// 获取建筑列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_BUILDING_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    //战斗引擎
    /// <summary>
    /// 创建关卡
    /// </summary>
    internal struct CTS_GAMECMD_CREATE_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;   //关卡分类
        public uint nStage4;  //关卡大类下的小分类区别
	}
    /// <summary>
    /// 玩家视角加入关卡的创建者
    /// </summary>
    internal struct CTS_GAMECMD_JOIN_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The join, destroy and exit structs share one layout, a header plus a 64-bit
        /// nInstanceID3, and differ only in their type name.
        /// </summary>
        public ulong nInstanceID3;
	}
    internal struct CTS_GAMECMD_DESTROY_INSTANCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
    }
    internal struct CTS_GAMECMD_EXIT_INSTANCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
    }
    /// <summary>
    /// 加入关卡的请求更新，通过nExcelID参数区分关卡
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCEDATA_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nExcelID3 is an int here but a uint in the building struct above; both are 32 bits, yet
        /// a value above 2147483647 reads as negative in this one.
        /// </summary>
        public int nExcelID3;
        public ulong nInstanceID4;
    }
    /// <summary>
    /// 加入关卡的伤害信息，通过nExcelID参数区分关卡
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCELOOT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        public ulong nInstanceID4;
    }
    /// <summary>
    /// 加入关卡的助阵数据，通过nExcelID参数区分关卡
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCEDESC_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        /// <summary>
        /// Same opening as the data and loot requests, but the fourth field is an int nClass4
        /// rather than a 64-bit instance id.
        /// </summary>
        public int nClass4;
    }
    /// <summary>
    /// 获取请求玩家的关卡信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCE_LIST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
        public uint nStage4;
	}
    /// <summary>
    /// 加入关卡的完成情况更新
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCE_STATUS_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The combat-result struct lists the known nCombatType3 values (1, 2, 3). The next struct
        /// differs in name only by a missing underscore and carries no payload.
        /// </summary>
        public uint nCombatType3;
	};
    internal struct CTS_GAMECMD_GET_INSTANCESTATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 获取请求玩家信息，类似getinstancedata
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCE_CHAR_DATA_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
	};
    /// <summary>
    /// 获取助阵英雄信息，类似getinstancedata
    /// </summary>
	internal struct CTS_GAMECMD_GET_INSTANCE_HERO_DATA_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
	};
    /// <summary>
    /// 更新关卡信息，可能是保持冷却时兴
    /// </summary>

	internal struct CTS_GAMECMD_UPDATE_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	};
    /// <summary>
    /// 玩家输入请求关卡的伤害数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_INSTANCE_LOOT_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
	};
    /// <summary>
    /// 关卡完成时的结果数据
    /// </summary>
    internal struct CTS_GAMECMD_COMBAT_RESULT_INSTANCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nCombatType3;   //战斗分类：iPVE = 1, iPVP = 2,iPVV = 3
        public ulong nInstanceID4;  //战斗ID
    }
    /// <summary>
    /// 玩家踢出伤害统计信息请求
    /// </summary>
    internal struct CTS_GAMECMD_KICK_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        /// <summary>
        /// Five fields: the int nExcelID3 comes before the two 64-bit ids, whereas the kick-player
        /// struct that follows drops it, moving the instance and object ids up to positions 3 and
        /// 4.
        /// </summary>
        public ulong nInstnaceID4;
        public ulong nObjID5;
    }
    internal struct CTS_GAMECMD_INSTANCE_KICK_PLAYER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
        public ulong nObjID4;
    }
    /// <summary>
    /// 修改助阵英雄
    /// </summary>
    internal struct CTS_GAMECMD_CONFIG_INSTANCEHERO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        public ulong nInstanceID4;
        /// <summary>
        /// Exactly five fixed hero slots, each a ulong; the count cannot change, unlike the
        /// instance hero-config struct further down where nNum4 and the nHeroID5 array carry any
        /// number of ids.
        /// </summary>
        public ulong n1Hero5;
        public ulong n2Hero6;
        public ulong n3Hero7;
        public ulong n4Hero8;
        public ulong n5Hero9;
    }
    /// <summary>
    /// 请求关卡的玩家状态
    /// </summary>
    internal struct CTS_GAMECMD_GET_ENEMY_LIST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	};
    /// <summary>
    /// 关卡结果信息请求序列化
    /// </summary>
    internal struct CTS_GAMECMD_GET_COMBAT_LOG_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
    }
    /// <summary>
    /// 关卡结果信息请求序列化
    /// </summary>
    internal struct CTS_GAMECMD_GET_COMBAT_LOG_VALORCITY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;
    }
    /// <summary>
    /// 关卡结果信息请求序列化
    /// </summary>
    internal struct CTS_GAMECMD_GET_COMBAT_LOG_PVP_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;
    }
    internal struct CTS_GAMECMD_GET_COMBAT_LOG_WORLDRES_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nEventID3;
    }
    /// <summary>
    /// 保存助阵队形
    /// </summary>
    internal struct CTS_GAMECMD_INSTANCE_SAVE_HERO_DEPLOY_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
        public int nNum4;
        /// <summary>
        /// The array is a reference field: a default instance holds null, and copying the struct
        /// copies the reference, so both copies share one array. Nothing in the struct ties nNum4
        /// to data5.Length; keeping them equal is up to whoever fills it.
        /// </summary>
        public byte[] data5;
	};
    /// <summary>
    /// 获取指定关卡的玩家队形
    /// </summary>
    internal struct CTS_GAMECMD_GET_DEFENDER_DEPLOY_INSTANCE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// All three selectors are uint here, including nExcelID3, which is int in the instance
        /// data and loot requests.
        /// </summary>
        public uint nExcelID3;
        public uint nStageID4;
        public uint nLevel5;
 	};
    /// <summary>
    /// 获取玩家布阵信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_DEFENDER_DEPLOY_VICTORPATH_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nLevel3;
	};
    /// <summary>
    /// 修改助阵英雄
    /// </summary>
    internal struct CTS_GAMECMD_INSTANCE_CONFIG_HERO_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
        public int nNum4;
        /// <summary>
        /// nNum4 is a signed int count, so a negative value fits; each element of nHeroID5 is 64
        /// bits, and as with the deployment struct the count and the array length are kept
        /// separately.
        /// </summary>
        public ulong[] nHeroID5; 
	};
    /// <summary>
    /// 保证玩家的服务在线
    /// </summary>
    internal struct CTS_GAMECMD_INSTANCE_READY_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nInstanceID3;
        /// <summary>
        /// bReady4 is a byte, not a bool, so any value from 0 to 255 can be stored in it.
        /// </summary>
        public byte bReady4;
	};
    /// <summary>
    /// 补充关卡英雄
    /// </summary>
    internal struct CTS_GAMECMD_HERO_SUPPLY_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nCombatType3;   //战斗分类：iPVE = 1, iPVP = 2,iPVV = 3
        public int nNum4;
        /// <summary>
        /// Same count-then-array shape as the hero-config struct, but the combat type comes first,
        /// so the count is the fourth field and the array the fifth.
        /// </summary>
        public ulong[] HeroIDs5; 
	};
    /// <summary>
    /// 补充关卡士兵
    /// </summary>
    public struct CTS_GAMECMD_INSTANCE_SUPPLY_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nCombatType3;   //战斗分类：iPVE = 1, iPVP = 2,iPVV = 3
        /// <summary>
        /// Declared public, so unlike most structs in this namespace it is visible outside the
        /// assembly.
        /// </summary>
        public ulong nInstanceID4;
	};
    /// <summary>
    /// 获取关卡购买次数
    /// </summary>
    internal struct CTS_GAMECMD_INSTANCE_BUY_NUM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nCombatType3;
	}
    //英雄相关
    /// <summary>
    /// 获取英雄信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_HERO_DATA_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Here the count is the third field and the id array the fourth, one position earlier than
        /// in the hero-supply struct, because no combat type precedes them.
        /// </summary>
        public int nNum3;
        public ulong[] HeroIDs4;
	}
    /// <summary>
    /// 操作：设置配置的英雄数据信息
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_CONFIG_HERO_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        public int nArmyType4;
        public int nArmyLevel5;
        public int nArmyNum6;
	};
    /// <summary>
    /// 操作：设置英雄培育数据信息
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ADD_GROW_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        /// <summary>
        /// fGrow4 is a single-precision float with about seven significant digits, so a value such
        /// as 1.1f is held as 1.10000002384185791015625.
        /// </summary>
        public float fGrow4;
	}
    /// <summary>
    /// 物品相关
    /// </summary>
    /// *************************分割线********************************
    /// <summary>
    /// 获取英雄装备信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_EQUIP_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 获取背包物品信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 获取某个英雄所穿戴的装备
    /// </summary>
    internal struct CTS_GAMECMD_EQUIP_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        public ulong nItemID4;
	}
    /// <summary>
    /// 脱下穿戴的装备
    /// </summary>
    internal struct CTS_GAMECMD_DISEQUIP_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        public ulong nItemID4;
	}
    /// <summary>
    /// 卸下背包中的装备
    /// </summary>
    internal struct CTS_GAMECMD_DISCOMPOS_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// This struct, the add-item struct and the compose-item struct share one layout, two ints
        /// after the header; only the type name tells them apart.
        /// </summary>
        public int nExcelID3;
        public int nNum4;
	}
    /// <summary>
    /// 镶嵌
    /// </summary>
    internal struct CTS_GAMECMD_MOUNT_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        public ulong nEquipID4;
        /// <summary>
        /// The slot index is a signed int, so a negative index fits; the gem is given by nExcelID6
        /// and the equipment by the 64-bit nEquipID4.
        /// </summary>
        public int nSlotIdx5;
        public int nExcelID6;
    }
    /// <summary>
    /// 获取宝石
    /// </summary>
    internal struct CTS_GAMECMD_GET_GEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 操作：设置ags绑定手机
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_BIND_DEVICE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// A const member is static and fixed at compile time, so it takes no space in each
        /// instance, yet it still takes the number 3 in the suffix sequence; szMAC4 is the third
        /// instance field. The struct does not size the array: a default instance holds null, and
        /// nothing forces a length of 64.
        /// </summary>
        public const int len3 = 64;
        public byte[] szMAC4;
	}
    //debug相关
    /// <summary>
    /// 前台添加物品
    /// </summary>
    internal struct CTS_GAMECMD_ADD_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        public int nNum4;
	}
    /// <summary>
    /// 前台删除物品
    /// </summary>
    internal struct CTS_GAMECMD_DEL_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Unlike its neighbours, this struct names the item by a 64-bit nItemID3 instead of an int
        /// nExcelID3; the count stays a signed int.
        /// </summary>
        public ulong nItemID3;
        public int nNum4;
	}
    /// <summary>
    /// 前台合成物品
    /// </summary>
    internal struct CTS_GAMECMD_COMPOS_ITEM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
        public int nNum4;
	}
    //**********分割线**********
    /// <summary>
    /// 获取外城城防数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_CITY_DEFENSE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 配置动态城防
    /// </summary>
    internal struct CTS_GAMECMD_CONFIG_CITY_DEFENSE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// bAutoSupply3 is a byte rather than a bool. The int nSize4 followed by a byte array is
        /// the same size-plus-bytes shape used by the arena upload and goldmine hero-config
        /// structs.
        /// </summary>
        public byte bAutoSupply3;
        public int nSize4;
        public byte[] nHeroData5;
	}
    /// <summary>
    /// 获取历史聊天日志
    /// </summary>
    internal struct CTS_GAMECMD_CHAT_GET_RECENT_CHAT_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	};
    /// <summary>
    /// 世界聊天
    /// </summary>
    internal struct CTS_GAMECMD_CHAT_WORLD_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Text travels as a raw byte array beside an int length; the struct fixes no text
        /// encoding, so both ends have to agree on one, and nTextLen3 is not checked against
        /// szText4.Length.
        /// </summary>
        public int nTextLen3;
        public byte[] szText4;
	}
    /// <summary>
    /// 队伍聊天
    /// </summary>
    internal struct CTS_GAMECMD_CHAT_GROUP_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nTextLen3;
        public byte[] szText4;
	}
    /// <summary>
    /// 私聊
    /// </summary>
    internal struct CTS_GAMECMD_CHAT_PRIVATE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The 64-bit peer id sits before the length, pushing the length and the text to positions
        /// 4 and 5 compared with the world, group and alliance chat structs.
        /// </summary>
        public ulong nPeerAccountID3;
        public int nTextLen4;
        public byte[] szText5;
	}
    /// <summary>
    /// 联盟聊天
    /// </summary>
    internal struct CTS_GAMECMD_CHAT_ALLIANCE_T //chat
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nTextLen3;
        public byte[] szText4;
	}
    /// <summary>
    /// 邮件
    /// </summary>
    /// *************************分割线********************************
    /// <summary>
    /// 发送邮件
    /// </summary>
    internal struct CTS_GAMECMD_ADD_MAIL_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Same shape as private chat: a 64-bit target id, then an int length, then the text bytes.
        /// </summary>
        public ulong nToCharID3;
        public int nTextLen4;
        public byte[] szText5;
	}
    /// <summary>
    /// 先不管
    /// </summary>
    internal struct CTS_GAMECMD_ADD_MAIL_N_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 获取角色的邮件
    /// </summary>
    internal struct CTS_GAMECMD_GET_MAIL_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nFromNum3 and nToNum4 give a range of mail numbers; nType5 is a byte, so only types 0 to
        /// 255 fit.
        /// </summary>
        public uint nFromNum3;
        public uint nToNum4;
        public byte nType5;
    }
    /// <summary>
    /// 角色的支付订单
    /// </summary>
    internal struct CTS_GAMECMD_GET_PAY_SERIAL_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 删除角色的邮件
    /// </summary>
    internal struct CTS_GAMECMD_DELETE_MAIL_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nMailI3;
	}
    /// <summary>
    /// 删除角色的所有邮件
    /// </summary>
    internal struct CTS_GAMECMD_DELETE_MAIL_ALL_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nMailType3 is a uint selector, where the single-delete struct above takes a uint id.
        /// </summary>
        public uint nMailType3;
	}
    internal struct CTS_GAMECMD_GET_PLAYERCARD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAccountID3;
    }
    internal struct CTS_GAMECMD_CHAR_IS_ONLINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAccountID3;
    }
    internal struct CTS_GAMECMD_GET_PLAYERCARD_POS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nPosX3 is signed and nPosY4 unsigned, so only the X coordinate can carry a negative
        /// value.
        /// </summary>
        public int nPosX3;
        public uint nPosY4;
    }
    internal struct CTS_GAMECMD_GET_PLAYERCARD_NAME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Same const-then-array pattern as the device-binding struct, with 32 as the constant; the
        /// const takes suffix 3 and the name array suffix 4.
        /// </summary>
        public const int len3 = 32;
        public byte[] szCharName4;
    }
    //领地、世界地图相关
    /// <summary>
    /// 迁移到某坐标处
    /// </summary>
    internal struct CTS_GAMECMD_OPERATION_TRANSFER_POS_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The coordinate fields have no position suffix, unlike most structs here, and are signed
        /// ints, whereas the move-city struct uses uints.
        /// </summary>
        public int nPosX;
        public int nPosY;
	};
    /// <summary>
    /// 掷骰子
    /// </summary>
    internal struct CTS_GAMECMD_ROLL_THE_DICE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	};
    /// <summary>
    /// 获取地图指定坐标附近理论地图数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_WORLD_AREA_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Two unsigned coordinate pairs, a start pair in positions 3 and 4 and a to pair in
        /// positions 5 and 6.
        /// </summary>
        public uint nPosX3;
        public uint nPosY4;
        public uint nToPosX5;
        public uint nToPosY6;
    }
    /// <summary>
    /// 获取坐标对于地图数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_TILE_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPosX3;
        public uint nPosY4;
    }
    /// <summary>
    /// Declares no fields at all, not even the nCmd1 and nGameCmd2 pair; C# still gives an empty
    /// struct a size of one byte.
    /// </summary>
    internal struct CTS_GAMECMD_UPDATE_WORLD_AREA_INFO_T
	{
	}
    /// <summary>
    /// 向聚义厅上传数据
    /// </summary>
    internal struct CTS_GAMECMD_ARENA_UPLOAD_DATA_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public int nSize3;
        public byte[] Data4;
	}
    /// <summary>
    /// 聚义厅获取第几名信息
    /// </summary>
    internal struct CTS_GAMECMD_ARENA_GET_RANK_LIST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nPageSize3 comes before nPage4 here, whereas the gold-deal and valor structs put the
        /// page first and the page size second.
        /// </summary>
        public uint nPageSize3;
        public uint nPage4;
    }
    /// <summary>
    /// 聚义厅获取状态
    /// </summary>
    internal struct CTS_GAMECMD_ARENA_GET_STATUS_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nNum3;
	}
    internal struct CTS_GAMECMD_ARENA_GET_DEPLOY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 聚义厅购买挑战次数或者免战时间
    /// </summary>
    internal struct CTS_GAMECMD_ARENA_PAY_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nMoneyType3 precedes the count nNum4; the buy-item struct below lists its money type
        /// last instead.
        /// </summary>
        public uint nMoneyType3;
        public uint nNum4;
	}
    // 排行榜
    /// <summary>
    /// 查询排行榜
    /// </summary>
    internal struct CTS_GAMECMD_GET_RANK_LIST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Takes a starting position and a count (nFrom4, nNum5) rather than a page number and page
        /// size.
        /// </summary>
        public uint nType3;
        public uint nFrom4;
        public uint nNum5;
	}
    /// <summary>
    /// 查询自己的排行
    /// </summary>
    internal struct CTS_GAMECMD_GET_MY_RANK_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
	}
/// <summary>
    /// 掠夺资源
    /// </summary>
    internal struct CTS_GAMECMD_GET_SELF_GOLDMINE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    internal struct CTS_GAMECMD_GET_GOLDMINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Three uint selectors follow the header; none can be negative.
        /// </summary>
        public uint nArea3;
        public uint nLevel4;
        public uint nIdx5;
    }
    internal struct CTS_GAMECMD_GET_WORLD_RES_CARD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The 64-bit nID3 is the only payload.
        /// </summary>
        public ulong nID3;
    }
    internal struct CTS_GAMECMD_DROP_GOLDMINE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GOLDMINE_CONFIG_HERO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nSize3;
        public byte[] nHeroData4;
    }
    /// <summary>
    /// 操作：修改修改任意hero属性KEY-值对
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_SET_HERO_FLAG_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// These fields carry no position suffix. key is an int while value is a byte, so only
        /// values 0 to 255 can be set.
        /// </summary>
        public ulong nHeroID;
        public int key;//enum FLAG_TYPE  defind in game.h
        public byte value;
    }
    /// <summary>
    /// 获取方式：游戏列表获取
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_GET_GAMELIST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Three signed int fields without position suffixes, used as stands.
        /// </summary>
        public int nMordeID;
        public int nLevel;
        public int nType;
	}   
    /// <summary>
    /// 获取角色数据修改md5
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_GET_ONLINE_ATB_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 获取所有的表格的md5
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_GET_SHARID_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    
    /// <summary>
    /// 获取角色的任务
    /// </summary>
    internal struct CTS_GAMECMD_GET_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色每日任务
    /// </summary>
    internal struct CTS_GAMECMD_GET_DAILY_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 操作：取消每日任务
    /// </summary>
    internal struct CTS_GAMECMD_ABANDON_DAILY_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 角色接受每日任务
    /// </summary>
    internal struct CTS_GAMECMD_ACCEPT_DAILY_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
	}
    /// <summary>
    /// 角色纯粹完成每日任务
    /// </summary>
    internal struct CTS_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色完成每日任务
    /// </summary>
    internal struct CTS_GAMECMD_FINISH_DAILY_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色获取建筑的任务
    /// </summary>
    internal struct CTS_GAMECMD_GET_BUILDING_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色获取人物主要数据的任务
    /// </summary>
    internal struct CTS_GAMECMD_GET_CHAR_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色完成新手的任务
    /// </summary>
    internal struct CTS_GAMECMD_FINISH_NEWBIE_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nStep3;
	}
    /// <summary>
    /// 角色的任务通知
    /// </summary>
    internal struct CTS_GAMECMD_GET_NOTIFICATION_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色完成任务
    /// </summary>
    internal struct CTS_GAMECMD_DONE_QUEST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
    }
    /// <summary>
    /// 角色获取完成的数量
    /// </summary>
    internal struct CTS_GAMECMD_GET_FINISHED_QUEST_NUM_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 角色完成建筑的任务
    /// </summary>
    internal struct CTS_GAMECMD_FINISH_BUILDING_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
        /// <summary>
        /// nBuildingID4 is a uint, so the -1 named in its comment has to be written with an
        /// unchecked cast and is stored as 4294967295 (0xFFFFFFFF); code testing for none must
        /// compare against that number.
        /// </summary>
        public uint nBuildingID4; //-1 for none
	}
    /// <summary>
    /// 角色完成有关在线时间的任务
    /// </summary>
    internal struct CTS_GAMECMD_FINISH_ONLINE_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
	}
    /// <summary>
    /// 角色完成角色数据的任务
    /// </summary>
    internal struct CTS_GAMECMD_FINISH_CHAR_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
    }
    /// <summary>
    /// 方法属性：获取角色的在线数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_ONLINE_QUEST_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// 增加队列
    /// </summary>
    internal struct CTS_GAMECMD_GET_DONATE_SOLDIER_QUEUE_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
	}
    /// <summary>
    /// now using
    /// </summary>
    internal struct CTS_GAMECMD_GET_LEFT_DONATE_SOLDIER_T
	{
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_ACCELERATE_MARCH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// A 64-bit event id followed by a uint time; the enum_accelerate_type member march is
        /// 1000, but nothing in this struct refers to that enum.
        /// </summary>
        public ulong nEventID3;
        public uint nTime4;
    }
    internal struct CTS_GAMECMD_GET_MARCH_STATUS_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_SELF_GOLD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    ///  找人
    /// </summary>
    internal struct CTS_GAMECMD_GET_GOLD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nPage3;
        public uint nPageSize4;
    }
    /// <summary>
    ///  获取账户的所有探矿信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_GOLDORE_SMP_INFO_ALL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nNum3 is a signed int count and AccountIdArray4 a reference to 64-bit ids; a default
        /// instance holds null, and the count is not tied to the array length.
        /// </summary>
        public int nNum3;
        public ulong[] AccountIdArray4;
    }
    internal struct CTS_GAMECMD_OPERATE_ADD_GOLD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Both amounts are uint, so each ranges from 0 to 4294967295 and neither can be negative.
        /// </summary>
        public uint nGold3;
        public uint nPrice4;
    }
    internal struct CTS_GAMECMD_OPERATE_CANCEL_GOLD_DEAL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The 64-bit nTransactionID3 is also the third field of the market-buy struct that
        /// follows, which adds a money type.
        /// </summary>
        public ulong nTransactionID3;
    }
    internal struct CTS_GAMECMD_OPERATE_BUY_GOLD_IN_MARKET_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nTransactionID3;
        public uint nMoneyType4;
    }
    internal struct CTS_GAMECMD_GET_OTHER_GOLDORE_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAccountID3;
    }
    internal struct CTS_GAMECMD_OPERATE_BUY_ITEM_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nExcelID3;
        public uint nNum4;
        /// <summary>
        /// The money type comes last here, after the item id and count.
        /// </summary>
        public uint nMoneyType5;
    }
    internal struct CTS_GAMECMD_OPERATE_CHANGE_NAME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Const 32 then a name array, the same pattern as the player-card name struct.
        /// </summary>
        public const int len3 = 32;
        public byte[] szNewName4;
    }
    internal struct CTS_GAMECMD_OPERATE_CHANGE_HERO_NAME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nHeroID3;
        /// <summary>
        /// With nHeroID3 before it, the const becomes len4 and the name array szNewName5; the const
        /// still adds no instance storage.
        /// </summary>
        public const int len4 = 32;
        public byte[] szNewName5;
    }
    internal struct CTS_GAMECMD_OPERATE_CHECK_DRAW_LOTTERY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public uint nType3;
    }
    //联盟相关
    /// *************************分割线********************************
    /// <summary>
    /// 操作：建造联盟建筑
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_BUILD_ALLI_BUILDING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nExcelID3;
    }
    /// <summary>
    /// 操作：添加好友
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_APPLY_FRIEND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nPeerAccountID3;
    }
    /// <summary>
    /// 操作：准许好友
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_APPROVE_FRIEND_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nPeerAccountID3;
    }
    /// <summary>
    /// 操作：添加训练部队
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ADD_TRAINING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// A uint count of time units, then a signed int nNum4 with the HeroIDs5 array, the same
        /// count-then-array shape as hero supply.
        /// </summary>
        public uint nTimeUnitNum3;
        public int nNum4;
        public ulong[] HeroIDs5;
    }
    /// <summary>
    /// 操作:增加联盟邮件
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ADD_ALLIANCE_MAIL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// An int length then text bytes; the GM-mail struct below uses the same shape with the
        /// field named nLength3.
        /// </summary>
        public int nLen3;
        public byte[] szText4;
    }
    internal struct CTS_GAMECMD_GET_ALLIANCE_MAIL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：增加增加GM邮件
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ADD_GM_MAIL_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public int nLength3;
        public byte[] szGmMail4;
    }
    /// <summary>
    /// 操作：获取指定好友申请
    /// </summary>
    internal struct CTS_GAMECMD_GET_MY_FRIEND_APPLY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：获取系统申请
    /// </summary>
    internal struct CTS_GAMECMD_GET_OTHERS_FRIEND_APPLY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_FRIEND_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：取消好友申请
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_CANCEL_FRIEND_APPLY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nPeerAccountID3;
    }
    /// <summary>
    /// 获取英雄动态数据
    /// </summary>
    internal struct CTS_GAMECMD_GET_IMPORTANT_CHAR_ATB_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 获取玩家当前所在联盟信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：搜索联盟卡
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_SEARCH_ALLIANCE_BY_NAME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The name length is a uint here, unlike the signed int text lengths in chat and mail, and
        /// these fields have no position suffix.
        /// </summary>
        public uint nLen;
        public byte[] szAllianceName;
    }
    /// <summary>
    /// 操作：按规则搜索联盟
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_SEARCH_ALLIANCE_BY_RULE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// salience is a signed int and nType a uint, both without position suffixes.
        /// </summary>
        public int salience;
        public uint nType;
    }
    /// <summary>
    /// 操作：取消加入联盟申请
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_CANCEL_JOIN_ALLI_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 查看联盟申请列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_JOIN_EVENT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_MY_ALLIANCE_JOIN_EVENT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 查看联盟卡
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_CARD_BY_ID_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAllianceID3;
    }
    /// <summary>
    /// 查看联盟卡列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_CARD_BY_RANK_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Two uint bounds on rank select a range of alliance cards.
        /// </summary>
        public uint nFromRank3;
        public uint nToRank4;
    }
    /// <summary>
    /// 操作：获取联盟成员列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_MEMBER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：获取联盟建筑列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_BUILDING_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_ALLIANCE_BUILDING_TE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：接受入盟申请
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ACCEPT_ALLI_MEMBER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The internal accept struct keeps the suffix (nMemberID3), while the public alliance
        /// structs that follow drop it and use nMemberID.
        /// </summary>
        public ulong nMemberID3;
    }
    /// <summary>
    /// 操作：拒绝入盟申请
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_REFUSE_ALLI_MEMBER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID;
    }
    /// <summary>
    /// 操作：将成员T出联盟
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_KICK_ALLI_MEMBER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID;
    }
    /// <summary>
    /// 操作：离开联盟
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_LEAVE_ALLI_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：查看联盟成员信息
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_LOOKUP_ALLI_MEMBER_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID;
    }
    /// <summary>
    /// 操作：set alliance member identity
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_SET_INDENTITY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID;
        /// <summary>
        /// A 64-bit member id and a uint identity value; the rank-setting struct below has the same
        /// layout with nRank.
        /// </summary>
        public uint nIdentity;
    }
    /// <summary>
    /// 操作：set alliance member rank
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_SET_RANK_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nMemberID;
        public uint nRank;
    }
    /// <summary>
    /// 操作：外交请求
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_DEAL_ALLIANCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAllianceID;
        public uint nType;
    }
    /// <summary>
    /// 操作：禅让
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ABDICATE_ALLI_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Const 32 then a name array; the member is named here, while the kick and refuse structs
        /// name one by 64-bit id.
        /// </summary>
        public const int len3 = 32;
        public byte[] szMemberName4;
    }
    /// <summary>
    /// 操作：解散联盟
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_DEMOLISH_ALLIANCE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：获取联盟外交记录
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_GET_ALLIANCE_DEALOG_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAllianceID;
    }
    /// <summary>
    /// 操作：获取联盟大事件列表
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_LOG_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 操作：联盟捐赠
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_DONATE_TECH_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// Three uint amounts and a byte nGrade last, so the grade only reaches 255.
        /// </summary>
        public uint nType;
        public uint nMoneyOre;
        public uint nCoin;
        public byte nGrade;
    }
    /// <summary>
    /// 获取联盟集市信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_ALLIANCE_TRADE_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 开始联盟集结
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ALLIANCE_TRADE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 更新联盟集市资源
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_UPDATE_ALLIANCE_TRADE_T
    {
        public byte nCmd1;
        /// <summary>
        /// Unlike its neighbours, no nGameCmd2 follows nCmd1: the uint nUnID takes the second
        /// position and a signed int nNum the third.
        /// </summary>
        public uint nUnID;
        public int nNum;
    }
    /// <summary>
    /// 更新联盟卡片宣言
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_UPDATE_ALLIANCE_CARD_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// The largest fixed text constant in this namespace, 128; like the other consts it is
        /// static and does not size szText, which is null in a default instance.
        /// </summary>
        public const int len = 128;
        public byte[] szText;
    }
    /// <summary>
    /// 总天梯的数据信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_VALOR_WAR_RANK_MAN_T
    {
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;
        public uint nPage3;  //获取列表数据的起始序号，0－从第一条开始
        public uint nPageSize4;  //需要列表条数，0－从第一条开始
    }
    /// <summary>
    /// 联盟天梯的数据信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_VALOR_WAR_RANK_ALLIANCE_T
    {
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;
        public uint nPage3;  //获取列表数据的起始序号，0－从第一条开始
        public uint nPageSize4;  //需要列表条数，0－从第一条开始
    }
    /// <summary>
    /// 总天梯的日志信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_VALOR_WAR_LOG_MAN_T
    {
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;
        public uint nPage3;  //获取列表数据的起始序号，0－从第一条开始
        public uint nPageSize4;  //需要列表条数，0－从第一条开始
    }
    /// <summary>
    /// 联盟天梯的日志信息
    /// </summary>
    internal struct CTS_GAMECMD_GET_VALOR_WAR_LOG_ALLIANCE_T
    {
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;
        public uint nPage3;  //获取列表数据的起始序号，0－从第一条开始
        public uint nPageSize4;  //需要列表条数，0－从第一条开始
    }
    /// <summary>
    /// 查询训练队列
    /// </summary>
    internal struct CTS_GAMECMD_GET_TRAINING_TE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 查询科技队列
    /// </summary>
    internal struct CTS_GAMECMD_GET_RESEARCH_TE_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 查询生产队列
    /// </summary>
    internal struct CTS_GAMECMD_GET_PRODUCTION_TE_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// This struct and the production-event struct below share one layout, a header plus a
        /// 64-bit nAccountID3.
        /// </summary>
        public ulong nAccountID3;
    }
    internal struct CTS_GAMECMD_GET_PRODUCTION_EVENT_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        public ulong nAccountID3;
    }
    /// <summary>
    /// 查询建筑队列
    /// </summary>
    internal struct CTS_GAMECMD_GET_BUILDING_TE_LIST_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_CHRISTMAS_TREE_INFO_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_SERVER_TIME_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_SOLDIER_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    internal struct CTS_GAMECMD_GET_TECHNOLOGY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 增加英雄经验
    /// </summary>
    public struct CTS_GAMECMD_OPERATE_HERO_EXP_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
        /// <summary>
        /// nHeroID is 64 bits and nExp a uint, so the experience amount cannot be negative.
        /// </summary>
        public ulong nHeroID;
        public uint nExp;
    }
    internal struct CTS_GAMECMD_GET_PRIVATE_LOG_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 听说是聚义厅的作战记录
    /// </summary>
    /// *************************分割线*******************************
    /// <summary>
    /// 获取天梯排行榜
    /// </summary>
    internal struct CTS_GAMECMD_GET_VALOR_CITY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 购买体力请求
    /// </summary>
    internal struct CTS_GAMECMD_BUY_ENERGY_T
    {
        public byte nCmd1;
        public uint nGameCmd2;
    }
    /// <summary>
    /// 活动：加速科技
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ACCE_RESEARCH_T
    {
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;  //GAME_CMD
        public uint nExcelID3;   //科技ID
        public uint nTime4;  //加速时间，单位秒
        public uint nMoneyType5; //货币类型
    }
    /// <summary>
    /// 活动：生产加速
    /// </summary>
    internal struct CTS_GAMECMD_OPERATE_ACCE_GOLD_PRODUCE_T
    {
        /// <summary>
        /// The same five-field layout as the research acceleration above, with a building id as the
        /// third field in place of a technology id.
        /// </summary>
        public byte nCmd1;  //GAME_CMD
        public uint nGameCmd2;  //GAME_CMD
        public uint nAutoID3;    //建筑的ID
        public uint nTime4;  //加速时间，单位秒
        public uint nMoneyType5; //货币类型
    }
}

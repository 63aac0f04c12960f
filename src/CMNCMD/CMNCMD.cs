/*
 * Defines, in one namespace, the named integer codes and the one small record that the rest of the
 * program can share: message headers, item and event identifiers, game states and a long list of
 * text keys. Nothing here holds state or runs logic; each enum only fixes which number goes with
 * which name. Some enums set their first value and let C# count up by one from there, some pin
 * every value, and some jump to a new start partway, so a member's number can depend on its
 * position as well as its name. Enums marked internal can be used only inside the same assembly;
 * the public ones are visible to any code that references it.
 */
namespace CMNCMD
{
    /// <summary>
    /// Values 1 to 4 are all written out, so reordering the lines changes nothing;
    /// default(MSG_HEAD) is 0, which has no name here.
    /// </summary>
    internal enum MSG_HEAD
    {
        MSG_EXCHANGE_KEY = 1,
        MSG_KA = 2,
        MSG_CLOSE = 3,
        MSG_DATA = 4
    }

    /// <summary>
    /// Only 102 and 112 are named; any other integer cast to SUBCMD is still a legal value but
    /// matches neither member.
    /// </summary>
    internal enum SUBCMD
    {
        CLIENT_CLS4Web_DATA = 102,
        CLS4Web_CLIENT_DATA = 112
    }

    /// <summary>
    /// IPHONEX is 4, after ANDROIDPHONE's 3, so the three iPhone-named members do not hold
    /// consecutive numbers.
    /// </summary>
    public enum IPHONE_TYPE
    {
        IPHONE = 1,
        IPHONE5 = 2,
        ANDROIDPHONE = 3,
        IPHONEX = 4
    }

    /// <summary>
    /// resource is 1, other counts on to 2, and protect jumps to 5, leaving 3 and 4 unnamed.
    /// </summary>
    public enum STATUS_TYPE
    {
        resource = 1,
        other,
        protect = 5
    }

    /// <summary>
    /// Members after an explicit value count up from it: IRON_STATUS 1 through GOLD_STATUS 4, then
    /// ATK_BOOST 7 through EXP_ACC 13, then BAN_CHAT 1000, BAN_MAIL 1001 and BAN_GM_MAIL 1002, so 5
    /// and 6 have no name.
    /// </summary>
    public enum STATUS_DETAIL_TYPE
    {
        IRON_STATUS = 1,
        OIL_STATUS,
        SILICON_STATUS,
        GOLD_STATUS,
        ATK_BOOST = 7,
        DEF_BOOST,
        MARCH_ACC,
        COLLECT_ACC,
        BUILDING_ACC,
        TRAIN_ACC,
        EXP_ACC,
        BAN_CHAT = 1000,
        BAN_MAIL,
        BAN_GM_MAIL
    }

    /// <summary>
    /// No value is written, so ALL is 0, which is also default(RESOURCE_TYPE), and IRON through
    /// GOLD are 1 to 4, the same numbers as IRON_STATUS through GOLD_STATUS above.
    /// </summary>
    public enum RESOURCE_TYPE
    {
        ALL,
        IRON,
        OIL,
        SILICON,
        GOLD
    }

    /// <summary>
    /// SWORD_ATK through CATAPULT_DEF fill 1 to 8 in pairs, so each _ATK member is odd and the _DEF
    /// member after it is one higher; COM stands apart at 100.
    /// </summary>
    public enum SKILL_TYPE
    {
        SWORD_ATK = 1,
        SWORD_DEF,
        ARCHER_ATK,
        ARCHER_DEF,
        CAVALRY_ATK,
        CAVALRY_DEF,
        CATAPULT_ATK,
        CATAPULT_DEF,
        COM = 100
    }

    public enum MODIFY_NAME_TYPE
    {
        LORD_NAME = 1,
        HERO_NAME
    }

    public enum SPECIAL_TECH
    {
        MISSILE = 1,
        ARTILLERY
    }

    /// <summary>
    /// Every value is explicit, so members need not be in numeric order, as with CRYSTAL 52000
    /// before MEDAL 8000 and the egg items after ADD_ENERGY. Give any new member its own number:
    /// one left implicit takes the previous value plus one, and placed after MEDAL it would become
    /// 8001, the same as ADD_COM, which C# accepts without error.
    /// </summary>
    internal enum ItemExcelID
    {
        ORE_RATE_1DAY = 1020,
        ORE_RATE_WEEK = 1021,
        PROTECT_8_HOURS = 1101,
        PROTECT_1_DAY = 1102,
        PROTECT_3_DAY = 1103,
        ORE_ITEM_10K = 2021,
        ORE_ITEM_30K = 2022,
        ORE_ITEM_150K = 2024,
        ORE_ITEM_2000K = 2026,
        ORE_ITEM_6000K = 2027,
        LOCATE_MOVE_CITY = 6000,
        MODIFY_CHAR_NAME = 7000,
        MODIFY_GUILD_NAME = 7001,
        MODIFY_HEAD_ICON = 7002,
        CRYSTAL = 52000,
        MEDAL = 8000,
        ADD_COM = 8001,
        DRAW_POINT = 8005,
        VP_RESET = 8006,
        BT_RESET = 8007,
        BLUE_PRINT = 50000,
        ADD_ENERGY = 100001,
        NORMAL_DRAGON_EGG = 40001,
        HIGH_DRAGON_EGG = 40002
    }

    /// <summary>
    /// ACC is 1 and the rest count on, so RES is 2 and OTHER is 6.
    /// </summary>
    internal enum ItemType
    {
        ACC = 1,
        RES,
        BATTLE,
        Chest,
        EquipMaterial,
        OTHER
    }

    /// <summary>
    /// EQUIP through CITYHALL take 1 to 4, then MECHPLANT and CONQUEST are pinned at 8 and 9,
    /// leaving 5 to 7 without names.
    /// </summary>
    public enum GAME_FEATURE
    {
        EQUIP = 1,
        BURIEDTREASURE,
        ARMY,
        CITYHALL,
        MECHPLANT = 8,
        CONQUEST = 9
    }

    /// <summary>
    /// NORMAL is 0 and so is default(HeroState). Implicit members follow the value before them:
    /// COMBAT_WORLD_CONQUEST is 101, COMBAT_INSTANCE_GUILD 102 and COMBAT_CITY_DEFENSE 1001.
    /// </summary>
    public enum HeroState
    {
        NORMAL = 0,
        COMBAT_PVE_RAID = 1,
        COMBAT_PVP = 2,
        HONOR_CITY_ATTACK = 20,
        COMBAT_HERO_WORLD_RESOURCE = 30,
        COMBAT_VICTORY_PATH = 100,
        COMBAT_WORLD_CONQUEST,
        COMBAT_INSTANCE_GUILD,
        COMBAT_HERO_TRAINING = 1000,
        COMBAT_CITY_DEFENSE
    }

    /// <summary>
    /// combat_pvp_mode_occupy counts on from 1 to 2.
    /// </summary>
    public enum PVP_TYPE
    {
        combat_pvp_mode_loot = 1,
        combat_pvp_mode_occupy
    }

    /// <summary>
    /// BUILD_TIME_REDUCE starts at 2, so RESOURCE_RATE_ADD is 3, and neither 0 nor 1 has a name.
    /// </summary>
    public enum KINGDOM_EVENT_TYPE
    {
        BUILD_TIME_REDUCE = 2,
        RESOURCE_RATE_ADD
    }

    /// <summary>
    /// Starts at 0, so a field of this type left at its default reads NORMAL; PRODUCE is 1 and
    /// RESUIT 2.
    /// </summary>
    internal enum ProduceState
    {
        NORMAL = 0,
        PRODUCE,
        RESUIT
    }

    /// <summary>
    /// ATK is 1 and the rest count on, ending with ACCURATE at 6.
    /// </summary>
    public enum PropertyType
    {
        ATK = 1,
        DEF,
        CRIT,
        RESIST,
        AVOID,
        ACCURATE
    }

    /// <summary>
    /// Being a struct, it is copied on assignment and when passed by value, so changing a copy
    /// leaves the original as it was; a default instance has both strings null and num 0.
    /// </summary>
    public struct PropertyIconInfo
    {
        public string icon_name;
        public string title;
        /// <summary>
        /// num is unsigned, so it can never hold a negative count.
        /// </summary>
        public uint num;
    }

    /// <summary>
    /// The defender score is 2, one after the attacker score.
    /// </summary>
    public enum GRAIL_SCORE_TYPE
    {
        ext_cs_attacker_score = 1,
        ext_cs_defender_score
    }

    /// <summary>
    /// MAIN_CITY is 1, FARM_CITY 2 and WORLD_MAP 3.
    /// </summary>
    public enum SCENE_TYPE
    {
        MAIN_CITY = 1,
        FARM_CITY,
        WORLD_MAP
    }

    /// <summary>
    /// All values are explicit and sparse, so 2 to 5, 7, 10 and 11 have no member.
    /// </summary>
    public enum SERVER_EVENT_TYPE
    {
        ALLIANCE_CONQUEST = 1,
        CAMPAIGNSHIP = 6,
        ARENAEVENT = 8,
        HOLYGRAILWAR = 9,
        RISEOFEMPIRE = 12,
        ALLIANCE_CRYSTAL = 13,
        DRAGON_TAMER = 14,
        DRAGON_SUMMON = 15
    }

    /// <summary>
    /// Every value is written out and they run 1 to 6 without gaps.
    /// </summary>
    public enum RISEOFEMPIRE_EVENT_TYPE
    {
        RESEARCH = 1,
        BUILD = 2,
        TRAINTROOPS = 3,
        LOTTERY = 4,
        SPECAIL_TECH = 5,
        MECH_TROOPS = 6
    }

    /// <summary>
    /// HIDE is 1, LOCATE 2 and ATTACK 3.
    /// </summary>
    public enum PLAYERCARD_TYPE
    {
        HIDE = 1,
        LOCATE,
        ATTACK
    }

    /// <summary>
    /// Positions run from guild_position_chief at 1 to guild_position_member at 4.
    /// </summary>
    public enum GuildPost
    {
        guild_position_chief = 1,
        guild_position_vice_chief,
        guild_position_elder,
        guild_position_member
    }

    /// <summary>
    /// The five rank_type members take 1 to 5; max_rank_query_num sits in the same enum at 50, so
    /// listing this enum's values, for example with Enum.GetValues, returns it alongside them.
    /// </summary>
    public enum RANK_TYPE
    {
        rank_type_char_level = 1,
        rank_type_char_gold,
        rank_type_char_diamond,
        rank_type_instance_vp,
        rank_type_arena,
        max_rank_query_num = 50
    }

    /// <summary>
    /// ATTACK is 1 and LEADER 4.
    /// </summary>
    internal enum GemSort
    {
        ATTACK = 1,
        DEFENSE,
        LIFE,
        LEADER
    }

    /// <summary>
    /// NORMAL_SHOP is 1 and LIMIT_SHOP 2.
    /// </summary>
    public enum ShopType
    {
        NORMAL_SHOP = 1,
        LIMIT_SHOP
    }

    /// <summary>
    /// FBSHARE is 1 and the rest count on, ending with VUNGLE at 8.
    /// </summary>
    public enum FreeGemType
    {
        FBSHARE = 1,
        RATE,
        ADCOLONY,
        FLURRY,
        TAPJOY,
        TAPJOY_WEB,
        FBLOGIN,
        VUNGLE
    }

    /// <summary>
    /// Values run 1 to 8, with MAIL_FLAG_SCOUT_CRYSTAL last at 8.
    /// </summary>
    internal enum MAIL_FLAG
    {
        MAIL_FLAG_NORMAL = 1,
        MAIL_FLAG_COMBAT,
        MAIL_FLAG_AWARD,
        MAIL_GM,
        MAIL_FLAG_SHOW_LOOT,
        MAIL_FLAG_SCOUT_PLAYER,
        MAIL_FLAG_SCOUT_WORLDRES,
        MAIL_FLAG_SCOUT_CRYSTAL
    }

    /// <summary>
    /// MAIL_TYPE_SYSTEM is set to 4, so 3 has no member.
    /// </summary>
    internal enum MAIL_TYPE
    {
        MAIL_TYPE_PRIVATE = 1,
        MAIL_TYPE_GUILD,
        MAIL_TYPE_SYSTEM = 4
    }

    /// <summary>
    /// Numbering starts at 0 with mail_reward_type_none, which is also default(GoodsSort);
    /// mail_reward_type_gold ends at 4.
    /// </summary>
    internal enum GoodsSort
    {
        mail_reward_type_none,
        mail_reward_type_item,
        mail_reward_type_diamond,
        mail_reward_type_crystal,
        mail_reward_type_gold
    }

    /// <summary>
    /// NO_REMIND is 0 and is what an unset field of this type holds; ALLIANCE_APPLY is 4.
    /// </summary>
    public enum REMIND_TYPE
    {
        NO_REMIND,
        ANNOUNCE_REMIND,
        FRIEND_APPLY,
        GOLD_RIPE,
        ALLIANCE_APPLY
    }

    /// <summary>
    /// march_type_advance is 1, march_type_back 2 and march_type_back_no_combat 3.
    /// </summary>
    internal enum MARCH_TYPE
    {
        march_type_advance = 1,
        march_type_back,
        march_type_back_no_combat
    }

    /// <summary>
    /// SOLDIER_SORT_HELP to HONOR_BATTLE take 1 to 4, then RISEOFEMPIRE jumps to 13 and
    /// ALLIANCE_ASSIST and MARKET follow as 14 and 15.
    /// </summary>
    public enum HELP_TYPE
    {
        SOLDIER_SORT_HELP = 1,
        GOLD_HELP,
        VIP_HELP,
        HONOR_BATTLE,
        RISEOFEMPIRE = 13,
        ALLIANCE_ASSIST,
        MARKET
    }

    /// <summary>
    /// With no value written, UNKNOWN_ERR is 0 and each later member is one more than the one above
    /// it, so a member's number is its position in the list: NET_ERR is 1 and VUNGLE_NOT_AVAILABLE
    /// is 485. Inserting or removing a member anywhere before VUNGLE_NOT_AVAILABLE shifts the
    /// number of every member after it.
    /// </summary>
    internal enum MB_TEXT
    {
        UNKNOWN_ERR,
        NET_ERR,
        NET_REQ_TIMEOUT,
        CREATE_ACCOUNT_ERR,
        CREATE_CHAR_ERR,
        CHAR_NAME_DUPLICATE,
        NO_ACCOUNT,
        PASS_WRONG,
        PLAYER_ALREADY_ONLINE,
        NO_CHAR,
        ACCOUNT_EMPUTY,
        NAME_TOO_LONG,
        LOGIN_ERR,
        NAME_IS_NULL,
        MAIL_ADDRESS_WRONG,
        PASS_ISONLY_NUM_LETTER,
        PASS_TOO_SHORT,
        PASS_TOO_LONG,
        PASS_NOT_SAME,
        MAIL_ACCOUNT_TOO_LONG,
        OLD_PASS_WRONG,
        REGISTER_MAIL_ACCOUNT_OK,
        MODIFY_PASS_OK,
        THE_MAIL_REGISTERED,
        LOAD_MB_ERR,
        IRON,
        OIL,
        SILICON,
        GOLD,
        DIAMOND,
        IRON_NOT_ENOUGH,
        OIL_NOT_ENOUGH,
        SILICON_NOT_ENOUGH,
        GOLD_NOT_ENOUGH,
        DIAMOND_NOT_ENOUGH,
        HAVE_NUMBER,
        TRAIN_NUMBER,
        UPGRADE,
        INSTANT_UPGRADE,
        TRAIN,
        INSTANT_TRAIN,
        WAITING,
        CANCEL,
        SPEED_UP,
        THOUSAND,
        TEN_THOUSAND,
        MILLION,
        SURE_CANCEL_WORK,
        SURE_CANCEL_WAIT_WORK,
        TRAIN_NUM_IS_NULL,
        TRAIN_FINISH,
        LORD_LEVEL,
        LORD_VIP,
        IRON_MINE,
        OIL_WELL,
        SILICON_MINE,
        WORLD_GOLD_MINE,
        WORLD_RES_TITLE,
        RES_NOT_ENOUGH,
        BUILDING_TOP_LEVEL,
        BUILDING_QUEUE_FULL,
        CASTLE_TITLE,
        UNIVERSITY_TITLE,
        WAREHOUSE_TITLE,
        BARRACK_TITLE,
        EMBASSY_TITLE,
        WORKSHOP_TITLE,
        MARKET_TITLE,
        STEEL_TITLE,
        OIL_TITLE,
        SILICON_TITLE,
        MINTE_TITLE,
        ITEMS_TITLE,
        QUEST_TITLE,
        ARMY_TITLE,
        MAIL_TITLE,
        GUILD_TITLE,
        CHAT_TITLE,
        TECH_UPGRADE_DESC,
        MAKE_ITEM_NUM_IS_NULL,
        USE_ITEM_OK,
        BUY_OK,
        MARCH_TARGET,
        MARCH_GO,
        MARCH_RETURN,
        MARCH_COLLECT,
        WORLD_RES_PRODUCTION,
        RES_NO_OCCUPY,
        RES_NO_OCCUPY_DESC,
        RES_OCCUPY,
        RES_OCCUPY_DESC,
        WORLD_CITY_DESC,
        RES_OCCUPY_YOURSELF,
        WORLD_CITY_TITLE,
        RECALL_MARCH,
        COLLECT_OK,
        FAVORITE_IS_FULL,
        SURE_DELETE_POS,
        MARCH_QUEUE,
        MARCH_QUEUE_FULL,
        MAIL_FROM,
        SYSTEM,
        GM,
        ATTACK_TITLE,
        DEFENDER_TITLE,
        SURE_CLEAR_MAIL,
        RECEIVER_IS_NULL,
        CONTENT_IS_NULL,
        RECEIVE_TOO_LONG,
        TITLE_TOO_LONG,
        CONTENT_TOO_LONG,
        SEND_TOO_MUCH,
        OTHER_MAIL_IS_FULL,
        BAD_CHAR,
        DELETE_TITLE,
        CLAIM_TITLE,
        WC_TRY_NUM,
        WC_REWARD_DESC,
        WC_FRIEND_ATK_FULL,
        WC_TRY_NUM_FULL,
        TARGET,
        TRANSPORT,
        MARCH_TIME,
        CHAR_NAME,
        EQUIP,
        UPGRADE_EQUP,
        SYNTH_EQUIP,
        ATK_TITLE,
        DEF_TITLE,
        CRIT_TITLE,
        RESIST_TITLE,
        AVOID_TITLE,
        ACCURATE_TITLE,
        SKILL_NEED_CHAR_LEVEL,
        SKILL_NEED_MEDAL,
        CAN_NOT_BUILD,
        SURE_CANCEL_BUILDING,
        SURE_RESET_CHAR_SKILL,
        SOLDIER_TALENT,
        ALL_ARMY,
        STRONG_VS,
        WEAK_VS,
        SURE_QUIT_WC,
        SURE_RESET_VP,
        VP_TRYNUM_NOT_ZERO,
        VP_RESET_NUM_USEUP,
        NO_ITEM_USE,
        MARCH_TITLE,
        COLLECT_TITLE,
        SURE_DETECT_TARGET,
        DEFEND_PLAYER,
        /// <summary>
        /// NULL is an ordinary member, 151 by its position; C# keywords are lowercase, so the name
        /// is legal.
        /// </summary>
        NULL,
        WORLD_RES_COLLECT,
        DEFENDER_COLLECT_NUM,
        UPGRADE_NUM_IS_NULL,
        TRAIN_QUEUE_IS_FULL,
        UNLOCK_SOLDIER_NEED_LEVEL,
        SURE_DESTROY_BUILDING,
        UNLOCK_TECH_NEED_LEVEL,
        RESEARCH_QUEUE_IS_FULL,
        CITYWALL_TITLE,
        EXP,
        EQUIP_MAX_LEVEL,
        DAILY_QUEST_NUM_FOR_TODAY,
        SPEND_DIAMOND_FINISH_QUEST,
        SPEND_DIAMOND_REFRESH_QUEST,
        SURE_GIVEUP_THIS_QUEST,
        SPEND_DIAMOND_RESET_DAILY,
        DAILY_QUEST_USEDUP_SPEND_RESET,
        DAILY_QUEST_RESET_USEDUP,
        CHECK_TITLE,
        APPLY_TITLE,
        CREATE_GUILD_MONEY,
        OWN_GOLD,
        GUILD_NAME_TOO_LONG,
        NO_FIND_GUILD,
        GUILD_NAME_DUPLICATE,
        APPLY_GUILD,
        CANCEL_APPLY_GUILD,
        WC_THIS_LEVEL_TRY_NUM,
        HOURS_24,
        XX_DAY_AGO,
        ONE_WEEK_AGO,
        ONE_MONTH_AGO,
        COLLECT_RATE,
        SURE_QUIT_GUILD,
        SURE_DISMISS_GUILD,
        GUILD_HAVE_NO_THIS_MEMBER,
        GUILD_QUIT_AFTER24HOURS,
        GUILD_FIRE_AFTER24HOURS,
        SURE_ABDICATE_CHIEF,
        SURE_FIRE_MEMBER,
        SURE_SET_GUILD_POST,
        GUILD_POST_IS_FULL,
        ADD_GUILD_DEV,
        GUILD_DONATE_OK,
        GUILD_DONATE_OK_NO_MEDAL,
        GUILD_DONATE_FULL,
        GUILD_DONATE_DESC,
        GUILD_TECH_NEED_DEV,
        GUILD_TECH_LIMIT_LEVEL,
        DONATE_GUILD_DESC,
        DONATE_INTRO_NO_MEDAL,
        DONATE_INTRO_HAVE_MEDAL,
        CHAT_WOLRD_CHANEL,
        CHAT_GUILD_CHANEL,
        WHO_SAY_TO_ME,
        ME_SAY_TO_WHO,
        PLAYER_NO_ONLINE,
        DRAW_POINT_NOT_ENOUGH,
        FREE_DRAW_DESC,
        SPEND_DRAW_DESC,
        ADD_VIP_POINT,
        XX_DAY,
        HOT_SELL,
        HIGH_VALUE,
        SURE_RESET_BT,
        RESET_NUM_OK,
        SURE_RESET_BATTLE_NUM,
        NO_ARMY_SELECT,
        ADD_COM_TITLE,
        ADD_COM_OK,
        SKILL_LEVEL_TOP,
        LACK_ITEM,
        NEED_NUM,
        ADD_COM_DESC,
        COM_NEXT_LEVEL,
        COM_NEED_CHAR_LEVEL,
        NO_FIND_THIS_PLAYER,
        WAREHOUSE_PROTECT_DESC,
        ARMY_DETAIL_TRANSPORT,
        CAN_NOT_DETECT,
        CAN_NOT_ATTACK_PROTECT,
        BUILD_BUILDING_OK,
        UPGRAGE_BUILDING_OK,
        RECHARGE_SUCCESS,
        SERVER_IS_FULL,
        PRIVATE_MAIL_IS_FULL,
        RECHARGE_TIMEOUT,
        ACCOUNT_NAME_EXISTS,
        TECH_RESEARCH_OK,
        MAKE_ITEM_OK,
        TRAIN_SOLDIER_OK,
        MARCH_OK,
        MARCH_BEGIN_RETURN,
        MARCH_RETURN_CITY,
        MARCH_BEGIN_COLLECT,
        MARCH_LOSE_RETURN_CITY,
        TREAT_SOLDIER_OK,
        RANDOM_MOVE_OK,
        LOCATE_MOVE_OK,
        LOCATE_MOVE_TITLE,
        THIS_POS_NOT_MOVE,
        MODIFY_CHAR_NAME_TITLE,
        MODIFY_GUILD_NAME_TITLE,
        MODIFY_CHAR_NAME_OK,
        MODIFY_GUILD_NAME_OK,
        ONLY_CHIEF_MODIY_NAME,
        MAKE_QUEUE_FULL,
        DRAW_RESULT,
        BUY_BUILDQUEUE_VIP_LEVEL,
        BUY_BUILDINGQUEUE_OK,
        SURE_BUY_BUILD_QUEUE,
        GUILD_WAR_RECENT_OPEN,
        TRADE_MARKET_RECENT_OPEN,
        WC_NEED_PLAYER_LEVEL,
        BATTLE_LOG_LOSS,
        MARCH_DEFENSE_TITLE,
        GUILD_TECH_DESC,
        POS_NOT_IN_MAP,
        NOT_ENOUGH_SOLDIER_DEPLOY,
        FAVORITE_CONTAIN_POS,
        SEND_CHAT_TOO_MANY,
        YOU_NOT_IN_GUILD,
        YOU_NOT_SELECT_PRIVATE,
        BATTLE_TIME,
        NO_EQUIP_TITLE,
        EQUIP_EXP_TOTAL,
        SYNTH_EQUIP_MUST_SELECT,
        ROUND_TITLE,
        CAPCITY_TITLE,
        VIP_POINTS,
        TROOPS_GIFT_STR,
        FORWARD_BATTLE_LOG,
        BATTLE_LOG_SEND_CHAT,
        STAGE_TITLE,
        FORWARD_BATTLELOG_FAST,
        CAN_NOT_ATTACK_ALLIANCE,
        REWARD_TITLE,
        REVIEW_PROMPT,
        HE_IS_FRIEND,
        YOU_FRIEND_LIST_FULL,
        TARGET_FRIEND_LIST_FULL,
        APPLY_OK,
        SURE_BUY_FRIEND_QUOTA,
        ADD_BLACKLIST_OK,
        UPLOAD_TROOP_OK,
        DEPLOY_TROOPS_FIRST,
        APPLY_SUCCESS,
        OTHER_GUILD_FULL,
        MY_GUILD_FULL,
        OPEN_ARENA_LEVEL_LIMIT,
        WATER_OTHER_LEVEL_LIMIT,
        TARGET_NOT_EXIST,
        ATTACK_WON,
        ATTACK_LOST,
        DEPLOY_TITLE,
        SOME_MEMBER_NOT_DEPLOY,
        TEAM_IN_COMBAT,
        NOT_QUIT_WHEN_BATTLE,
        BT_DROP_DESC1,
        BT_DROP_DESC2,
        BT_DROP_DESC3,
        BT_TITLE,
        SURE_QUIT_BT,
        TEAM_IS_FULL,
        TEAM_DISBAND,
        MEMBER_HAVE_NO_TROOP,
        ONLY_CAPTAIN_CAN_ATK,
        YOU_LOST_TROOP_BT_CLOSE,
        WORK_SHOP_LEVEL_LIMIT,
        CAN_MANUFACTURE_EQUIP,
        UNLIMITED,
        REACH_LIMIT_FOR_BUY,
        LIMIT_SHOP_DESC,
        FORCE_TITLE,
        PROPERTY_TITLE,
        PURCHASE_NOT_READY,
        SURE_QUIT_TEAM,
        EQUIP_ONLY_ONE_QUEUE,
        NOT_PEACESHIELD_ATTACK,
        BUILDING_QUEUE_MAX,
        SURE_ADD_GUILD_CHALLENGE,
        CANNOT_BUY_GUILD_CHALLENGE,
        GOT_GEM_REARD,
        NO_MORE_ADCOLONY,
        NO_MORE_FLURRY,
        ADMOB_AD_ID,
        TAPJOY_WEB_LINK,
        GEMS_TITLE,
        FIRST_BUY_TITLE,
        ALSO_REWARDS_BELOW,
        TOTAL_BUY_TITLE,
        NEED_BUY_TITLE,
        CHAMPION_CURRENT_RANK,
        CHAMPION_PREVIOUS_RANK,
        CHAMPION_EVENT_END,
        END_IN_TITLE,
        EVENT_WAIT_TITLE,
        WINNER_TITLE,
        EVENT_IN_PROGRESS,
        EVENT_OVER_TITLE,
        EVENT_ARENA_SCORE,
        EVENT_ARENA_CURRENT_RANK,
        RECHARGE_SUCCESS_NO_GIFT,
        REDEEM_NOT_NULL,
        REDEEM_INVALID,
        REDEEM_HAS_USED,
        REDEEM_SUCCESS,
        REDEEM_NUMBER_FULL,
        MUST_AGREE_TERM,
        SELECT_RULER_OK,
        CAN_NOT_SAME_RULER,
        FAILED_SELECT_RULER,
        CRYSTAL_MINE,
        CRYSTAL_MINE_DESC,
        CRYSTAL_FRAGMENTS,
        PRODUCT_MINUTE,
        START_COLLECT_CRYSTAL,
        COLLECT_CRYSTAL_RATE,
        CRYSTAL_RES_COLLECT,
        PLAYER_CRYSTAL_COLLECT,
        OUTPUT_TITLE,
        MARCH_MINING,
        MINING_TITLE,
        CRYSTAL_MINING_DESC,
        HAVE_OCCUPY_CRYSTAL_MINE,
        GEM_CRAFT_ONE_QUEUE,
        SURE_CANCEL_MAKE_GEM,
        GEM_COMBINE_DESC,
        ASSIST_TARGET,
        ASSISTING_TITLE,
        ASSIST_LIMIT_WITHIN_TIME,
        ASSISTED_LIMIT_WITHIN_TIME,
        ASSISTANT_TITLE,
        ASSIST_TITLE,
        SURE_RECALL_TROOPS,
        TRADE_RES_CANNOT_NULL,
        TRADE_RES_CANNOT_SAME,
        SURE_CANCEL_MARKET_OFFER,
        MAKE_OFFER_FAILED,
        NOT_ENOUGH_RES_TRADE,
        POWER_SIMPLE_INTRO,
        TROOPS_BACK_CITY,
        ALLIANCE_MAIL_TITLE,
        RISEOFEMPIRE_RANK_REWARDS,
        FORMATION_IS_EMPTY,
        FORMATION_NOT_ENOUGH_TROOPS,
        SURE_CHANGE_RES_TYPE,
        CHANGE_RES_TYPE_OK,
        SAVE_FORMATION_OK,
        CARAVAN_NEXT_MARKET_LEVEL,
        NOT_ENOUGH_CARAVAN,
        GARRISON_ATK_BUFF,
        GARRISON_DEF_BUFF,
        CAVE_RESET_TIME,
        EVENT_NOT_START,
        SURE_ALLIANCE_CRYSTAL_RECALL,
        ALLIANCE_CRYSTAL_NO_ALLIANCE,
        CAN_NOT_ATTACK_OTHER_CAVE,
        ALLIANCE_CRYSTAL_TITLE,
        CAN_NOT_DISMISS_ALLIANCE_IN_CRYSTAL,
        CAN_NOT_LEAVE_ALLIANCE_IN_CRYSTAL,
        CAN_NOT_KICK_MEMBER_IN_CRYSTAL,
        GUARD_TITLE,
        BESIEGE_TITLE,
        BESIEGER_TITLE,
        CITY_WAS_BESIEGED,
        EACH_RESOURCE_LOOT_SPEED,
        LEAVE_TIME,
        RESCUE_TITLE,
        MARCH_LOOTING,
        CITY_BESIEGED_BY_YOU,
        CITY_BESIEGED_BY_ALLIANCE,
        BESIEGE_WON,
        BESIEGE_LOST,
        NOT_MARCH_UNDER_SIEGE,
        NOT_ACCEPT_ASSIST_UNDER_SIEGE,
        RES_DECREASE_UNDER_SIEGE,
        FORWARD_BESIEGE_LOG,
        NOT_MIGRATE_UNDER_SIEGE,
        PEACE_SHIELD_REMOVE_SIEGE,
        NOT_PEACESHIELD_SIEGE,
        NOT_PEACESHIELD_RESCUE,
        SURE_MARCH_REMOVE_SHIELD,
        SURE_DELETE_COMMENT,
        NOT_SEND_MAIL_SELF,
        ATKING_TITLE,
        BESIEGING_TITLE,
        LIBERATING_TITLE,
        WON_BATTLE_RETURN,
        BESIEGED_OK_LOOT,
        NOT_ATTACK_BESIEGER,
        HAVE_ACCOUNT_IN_GAME,
        HATCH_SUCCESS,
        DEATH_RATE,
        DRAGON_REFRESH_TIME,
        TOTAL_OUTPUT,
        BASIC_OUTPUT,
        ALLIANCE_PURCHASE_GIFT,
        NO_ALLIANCE_GIFT,
        SURE_NOT_GIFT_ALLIANCE,
        SURE_GIFT_ALLIANCE,
        RES_REQUEST_NULL,
        SURE_CANCEL_RES_REQUEST,
        REQUEST_RES_FAIL,
        YOU_NEED_JOIN_ALLIANCE,
        RES_REQUEST_FULL,
        JOIN_EVENT_NEED_ALLIANCE,
        YOU_CANNOT_ATTACK_ALTS,
        SET_DEFENSE_OK,
        ADD_ENERGY_OK,
        UNLOCK_BARRACK_TERMS,
        DESTROYER_NEXT_LEVEL_DESC,
        DRAGON_BEEN_SUMMONED,
        RES_DONATE_IS_NULL,
        COUNTER_BESIEGER_WON,
        COUNTER_BESIEGER_LOST,
        ADD_ENERGY_TITLE,
        MECH_PLANT_TITLE,
        MECH_PLANT_OPEN_SOON,
        CLAIM_REWARD_OK,
        DESTROYER_ONLY_ONE_QUEUE,
        NOT_ENOUGH_ENERGY,
        ALLIANCE_TOP_LEVEL,
        SURE_MOVE_CITY,
        SURE_INSTANT_BUILD,
        SURE_INSTANT_PRODUCE,
        SURE_INSTANT_RESEARCH,
        PLAYER_IS_FRIEND,
        PLAYER_IS_ALLIANCE_MEMBER,
        UNLOCK_MINT_TERM,
        CANNOT_RESCUE_BESIEGED,
        CANNOT_ATK_STATION_NODE,
        UNLOCK_MECH_NEED_PLANT,
        VUNGLE_NOT_AVAILABLE,
        /// <summary>
        /// Numbering restarts here at 703, above the 485 reached by the implicit run. Adding 218 or
        /// more members to that run would push its last value to 703 or beyond, giving two names
        /// the same number, which C# allows silently.
        /// </summary>
        ALERT_MSG_BUILDING_IS_READY = 703,
        ALERT_MSG_TECH_IS_READY,
        /// <summary>
        /// Jumping to 709 leaves 705 to 708 unnamed; the three members after it take 710, 711 and
        /// 712.
        /// </summary>
        ALERT_MSG_ON_LOCK_BAR = 709,
        ALERT_MSG_1DAY_NO_SEE,
        ALERT_MSG_2DAY_NO_SEE,
        ALERT_MSG_7DAY_NO_SEE
    }

    /// <summary>
    /// NULL is 0, so default(QUEST_TYPE) is NULL; CHAR, BUILD and DAILY are 1 to 3.
    /// </summary>
    public enum QUEST_TYPE
    {
        NULL,
        CHAR,
        BUILD,
        DAILY
    }
}

/*
 * Maps readable identifiers to UI window and scene asset paths, each written as folder/name with
 * the folder grouping related screens. Because every member is a C# const, its string is copied
 * into each referencing call site at compile time, so changing a value needs those callers rebuilt
 * too. The class holds no instance state, so a component instance is never needed to read a path.
 */
using UnityEngine;
 
/// <summary>
/// Holds only constants, which are implicitly static; read them as PrefabName.Name without adding
/// this component to a GameObject.
/// </summary>
public class PrefabName : MonoBehaviour {
    /// <summary>
    /// Unlike every other entry here, this value has no folder prefix and no slash.
    /// </summary>
    public const string TapjoyUnity = "TapjoyUnity" ;
    /// <summary>
    /// The character information windows share the CharInfo folder, so moving that folder means
    /// editing each of these values together.
    /// </summary>
    public const string CharInfoWin = "CharInfo/CharInfoWin";
    public const string CharSkillInfoWin = "CharInfo/CharSkillInfoWin";
    public const string CharComIntroWin = "CharInfo/CharComIntroWin";
    public const string PlayerSmpInfoWin = "CharInfo/PlayerSmpInfoWin";

    /// <summary>
    /// Barracks and soldier windows live under Army, separate from the March folder used for
    /// deployment and troop details below.
    /// </summary>
    public const string BarrackWin = "Army/BarrackWin";
    public const string UpgradeSoldierWin = "Army/UpgradeSoldierWin";
    public const string SelectSoldierWin = "Army/SelectSoldierWin";
    public const string BuildBarrackWin = "Army/BuildBarrackWin";

    /// <summary>
    /// March is the largest folder group; the warning, siege and assist windows all sit beside
    /// deployment and formation under the same prefix.
    /// </summary>
    public const string SoldierDeployWin = "March/SoldierDeployWin";
    public const string ArmyInfoWin = "March/ArmyInfoWin";
    public const string ArmyDetailInfoWin = "March/ArmyDetailInfoWin";
    public const string DefenseWarnWin = "March/DefenseWarnWin";
    public const string MarchDetailWin = "March/MarchDetailWin";
    public const string AssistWarnWin = "March/AssistWarnWin";
    public const string AssistTroopDetailWin = "March/AssistTroopDetailWin";
    public const string ArmyFormationWin = "March/ArmyFormationWin";
    public const string SiegeDetailWin = "March/SiegeDetailWin";
    public const string BesiegedWarnWin = "March/BesiegedWarnWin";
    public const string AssistCounterSiegeWin = "March/AssistCounterSiegeWin";
    public const string EnemyTroopWin = "March/EnemyTroopWin";

    /// <summary>
    /// The identifier VPDelpoyWin and the last segment of its value, VPDeployWin, are spelled
    /// differently, so a text search for one will not find the other.
    /// </summary>
    public const string VPLaunchWin = "VP/VPLaunchWin";
    public const string VPStageWin = "VP/VPStageWin";
    public const string VPDelpoyWin = "VP/VPDeployWin";
    public const string VPBattleResultWin = "VP/VPBattleResultWin";
    public const string VPBattleLogWin = "VP/VPBattleLogWin";
    
    /// <summary>
    /// The WC folder holds only this battle result window.
    /// </summary>
    public const string WCBattleResultWin = "WC/WCBattleResultWin";

    /// <summary>
    /// Generic popups such as warnings, confirmations and win or loss notices share the PopWindow
    /// folder regardless of which feature opens them.
    /// </summary>
    public const string PopWarnWin = "PopWindow/PopWarnWin";
    public const string PopConfirmWin = "PopWindow/PopConfirmWin";
    public const string PromptWin = "PopWindow/PromptWin";
    public const string LackBuildQueueWin = "PopWindow/LackBuildQueueWin";
    public const string LackVipWin = "PopWindow/LackVipWin";
    public const string LevelUpWin = "PopWindow/LevelUpWin";
    public const string YouWonWin = "PopWindow/YouWonWin";
    public const string YouLostWin = "PopWindow/YouLostWin";
    public const string PopSiegeWarnWin = "PopWindow/PopSiegeWarnWin";

    /// <summary>
    /// Not every value here ends in Win: BattleScene uses a Scene suffix and BattleResultLose has
    /// no suffix at all.
    /// </summary>
    public const string BattleScene = "Battle/BattleScene";
    public const string BattleLogWin = "Battle/BattleLogWin";
    public const string BattleResultLose = "Battle/BattleResultLose";
    public const string DetectResultWin = "Battle/DetectResultWin";

    public const string WorldMapLocateWin = "WorldMap/WorldMapLocateWin";
    public const string WorldResInfoWin = "WorldMap/WorldResInfoWin";
    public const string WorldPlayerInfoWin = "WorldMap/WorldPlayerInfoWin";
    public const string MoveCityWin = "WorldMap/MoveCityWin";
    public const string WorldCrystalMineInfoWin = "WorldMap/WorldCrystalMineInfoWin";
 
    /// <summary>
    /// Building windows, including the resource building and warehouse info screens, share one
    /// folder.
    /// </summary>
    public const string BuildWin = "Building/BuildWin";
    public const string CastleInfoWin = "Building/CastleInfoWin";
    public const string WareHouseInfoWin = "Building/WareHouseInfoWin";
    public const string ResBuildingInfoWin = "Building/ResBuildingInfoWin";
    public const string ChangeResBuildingWin = "Building/ChangeResBuildingWin";

    public const string UniversityWin = "Technology/UniversityWin";
    
    /// <summary>
    /// The identifier capitalizes Shop, while the folder and file in the value are both spelled
    /// Workshop, so the two casings differ.
    /// </summary>
    public const string WorkShopWin = "Workshop/WorkshopWin";
    public const string EquipMaterialHelpWin = "Workshop/EquipMaterialHelpWin";
    public const string ItemsWin = "Items/ItemsWin";
    public const string UseItemWin = "Items/UseItemWin";
    public const string ChangeNameWin = "Items/ChangeNameWin";
    public const string ChestInfoWin = "Items/ChestInfoWin";
    public const string BuyEquipMaterialWin = "Items/BuyEquipMaterialWin";
    public const string ChangeHeadWin = "Items/ChangeHeadWin";
    public const string BuyMedalWin = "Items/BuyMedalWin";
    public const string UseDragonEggWin = "Items/UseDragonEggWin";
    public const string ItemInfoWin = "Items/ItemInfoWin";
    /// <summary>
    /// The identifier is EquipWin, but the value's file segment is EquipInfoWin, under its own
    /// Equip folder rather than Items.
    /// </summary>
    public const string EquipWin = "Equip/EquipInfoWin";

    public const string CollectPosWin = "Favorite/CollectPosWin";
    public const string FavoriteWin = "Favorite/FavoriteWin";

    /// <summary>
    /// The folder and the file segment carry the same name, AccelerateWin.
    /// </summary>
    public const string AccelerateWin = "AccelerateWin/AccelerateWin";

    public const string MessageWin = "Message/MessageWin";
    public const string WriteMessageWin = "Message/WriteMessageWin";
    public const string WriteSpecialMessageWin = "Message/WriteSpecialMessageWin";
    public const string AnnounceWin = "Message/AnnounceWin";
    
    public const string CityWallWin = "CityWall/CityWallWin";
   
    public const string KingdomStatusWin = "KingdomStatus/KingdomStatusWin";
    public const string SmpBuildInfoWin = "KingdomStatus/SmpBuildInfoWin";

    public const string QuestWin = "Quest/QuestWin";

    /// <summary>
    /// Guild windows span several blank-line groups below, but every one of them resolves into the
    /// single Guild folder.
    /// </summary>
    public const string GuildCreateWin = "Guild/GuildCreateWin";
    public const string GuildInfoWin = "Guild/GuildInfoWin";
    public const string GuildCardWin = "Guild/GuildCardWin";
    
    public const string GuildApplyWin = "Guild/GuildApplyWin";
    public const string GuildMemberWin = "Guild/GuildMemberWin";
    public const string GuildAbdicateWin = "Guild/GuildAbdicateWin";
    public const string GuildIntroWin = "Guild/GuildIntroWin";
    public const string GuildDonateWin = "Guild/GuildDonateWin";
    public const string DonateTechIntroWin = "Guild/DonateTechIntroWin";
    public const string DonationIntroWin = "Guild/DonationIntroWin";

    /// <summary>
    /// The guild instance entries mix a Scene value with stage and battle log windows in the same
    /// Guild folder.
    /// </summary>
    public const string GuildInstanceScene = "Guild/GuildInstanceScene";
    public const string GuildInstanceStageWin = "Guild/GuildInstanceStageWin";
    public const string GIBattleLogWin = "Guild/GIBattleLogWin";

    public const string GuildCommentWin = "Guild/GuildCommentWin";
    public const string GuildWriteCommentWin = "Guild/GuildWriteCommentWin";
    public const string GuildWarSituationWin = "Guild/GuildWarSituationWin";
    
    public const string GuildGiftWin = "Guild/GuildGiftWin";
    
    public const string RankWin = "Rank/RankWin";

    public const string ChatCharInfoWin = "Chat/ChatCharInfoWin";
 
    public const string SettingWin = "Setting/SettingWin";
    public const string ModifyPassWin = "Setting/ModifyPassWin";
    public const string RegisterAccountWin = "Setting/RegisterAccountWin";
    public const string RedeemWin = "Setting/RedeemWin";
    public const string TermWin = "Setting/TermWin";
    
    public const string DrawInfoWin = "Draw/DrawInfoWin";

	public const string VIPInfoWin = "VIP/VIPInfoWin";
	public const string LoginRewardWin = "VIP/LoginRewardWin";
 
    /// <summary>
    /// The folder is RechargeWin, and the file segment extends that name with Apple.
    /// </summary>
    public const string RechargeWinApple = "RechargeWin/RechargeWinApple";

    public const string FriendWin = "Friend/FriendWin";

    public const string FriendApplyWin = "Friend/FriendApplyWin";
    public const string FriendMemberWin = "Friend/FriendMemberWin";
    public const string SNSWin = "Friend/SNSWin";

    public const string ArenaWin = "Arena/ArenaWin";
    public const string ChallengeLogWin = "Arena/ChallengeLogWin";
    public const string ArenaLoseWin = "Arena/ArenaLoseWin";
    public const string ArenaWonWin = "Arena/ArenaWonWin";
	public const string ArenaEventWin = "Arena/ArenaEventWin";

    /// <summary>
    /// Every value in the BT group shares the BT folder and repeats the BT prefix in its file
    /// segment.
    /// </summary>
    public const string BTStageWin = "BT/BTStageWin";
    public const string BTTeamListWin = "BT/BTTeamListWin";
    public const string BTRoomWin = "BT/BTRoomWin";
    public const string BTBattleWin = "BT/BTBattleWin";
    public const string BTArmyInfoWin = "BT/BTArmyInfoWin";
    public const string BTTeamInfoWin = "BT/BTTeamInfoWin";
    public const string BTLootInfoWin = "BT/BTLootInfoWin";
    public const string BTLevelTroopWin = "BT/BTLevelTroopWin";
    public const string BTResultWin = "BT/BTResultWin";

	/// <summary>
	/// LimitShop and FreeGem each form a folder holding one window.
	/// </summary>
	public const string LimitShopWin = "LimitShop/LimitShopWin";
    public const string FreeGemWin = "FreeGem/FreeGemWin";

	/// <summary>
	/// The purchase, achievement and intro windows all live under Event, alongside the main
	/// EventWin.
	/// </summary>
	public const string EventWin = "Event/EventWin";
	public const string FirstBuyWin = "Event/FirstBuyWin";
	public const string TotalBuyWin = "Event/TotalBuyWin";
    public const string AchievementWin = "Event/AchievementWin";
    public const string EventIntroWin = "Event/EventIntroWin";
    public const string UniversalEventWin = "Event/UniversalEventWin";

    public const string ChampionWin = "Champion/ChampionWin";

    public const string HolyGrailWarWin = "HolyGrailWar/HolyGrailWarWin";
    public const string HolyCityWin = "HolyGrailWar/HolyCityWin";

    public const string MarketWin = "Market/MarketWin";
    public const string MarketOfferWin = "Market/MarketOfferWin";
    public const string MarketAllianceRequestWin = "Market/MarketAllianceRequestWin";

    /// <summary>
    /// Both the identifier and the value keep the lowercase "of" in RiseofEmpire.
    /// </summary>
    public const string RiseofEmpireWin = "RiseofEmpire/RiseofEmpireWin";

    /// <summary>
    /// AllianceCrystalScene is the only Scene value in this folder; the other three entries are
    /// windows.
    /// </summary>
    public const string AllianceCrystalScene = "AllianceCrystal/AllianceCrystalScene";
    public const string AllianceCrystalWin = "AllianceCrystal/AllianceCrystalWin";
    public const string AllianceCaveDefenderWin = "AllianceCrystal/AllianceCaveDefenderWin";
    public const string AllianceCaveNPCWin = "AllianceCrystal/AllianceCaveNPCWin";

    /// <summary>
    /// DragonTamer and DragonSummon are separate folders, so DragonInfoWin and DragonInfoSummonWin
    /// resolve to different paths.
    /// </summary>
    public const string DragonTamerWin = "DragonTamer/DragonTamerWin";
    public const string DragonInfoWin = "DragonTamer/DragonInfoWin";
    public const string DragonAllianceRecordWin = "DragonTamer/DragonAllianceRecordWin";

    public const string DragonSummonWin = "DragonSummon/DragonSummonWin";
    public const string DragonSummonDonateWin = "DragonSummon/DragonSummonDonateWin";
    public const string DragonInfoSummonWin = "DragonSummon/DragonInfoSummonWin";
    public const string DragonDonationRecordWin = "DragonSummon/DragonDonationRecordWin";

    public const string DestroyerWin = "Destroyer/DestroyerWin";

    public const string AircraftCarrierWin = "AircraftCarrier/AircraftCarrierWin";

    /// <summary>
    /// Mech values use the short folder name Mech rather than repeating the full window name as the
    /// folder.
    /// </summary>
    public const string MechPlantWin = "Mech/MechPlantWin";
    public const string UpgradeMechWin = "Mech/UpgradeMechWin";

    /// <summary>
    /// The trade log window shares the OceanTrade folder with the main trade window.
    /// </summary>
    public const string OceanTradeWin = "OceanTrade/OceanTradeWin";
    public const string ShippingLogWin = "OceanTrade/ShippingLogWin";
}

/*
 * Splits each incoming game command into a fixed-size header and a body, then hands the body to a
 * handler chosen by the header's nGameCmd2 code. The header is read as a
 * STCCMD.TTY_LPGAMEPLAY_CLIENT_GAME_CMD_T struct, and every byte after it is copied into a new
 * array that the selected handler receives unchanged. Before dispatch, the code is passed to
 * LoadingManager twice so loading state is updated for every message, whether or not the switch
 * recognises it. The class keeps no state of its own: DealCmdIn is static, and all lasting effects
 * happen inside the singleton managers it calls. Codes absent from the switch are dropped after
 * the loading checks.
 */
using System;
using UnityEngine;

/// <summary>
/// 处理游戏逻辑的消息
/// 具体业务逻辑的实现放在各自的MANAGER中
/// </summary>
public class GameLogicMsg : MonoBehaviour {

	/// <summary>
	/// Takes one complete command buffer, with the header first and the body after it. The header
	/// struct decides where the message goes, and the body is what the handler parses. Nothing is
	/// returned; each handler's own side effects are the only result. The buffer is expected to be
	/// at least as long as the header, because the body length is the total length minus the header
	/// size.
	/// </summary>
	public static void DealCmdIn(byte[] pData)
	{

		// Only nGameCmd2 from the parsed header is read below; the other header fields are not
		// used here. The struct is converted from the front of pData, so the header bytes must
		// come first in the buffer.
		STCCMD.TTY_LPGAMEPLAY_CLIENT_GAME_CMD_T ch = DataConvert.ByteToStruct<STCCMD.TTY_LPGAMEPLAY_CLIENT_GAME_CMD_T> (pData);
		// The header size is measured from the struct type rather than stored in the message, so
		// the body offset depends only on the struct layout. If that layout changes, every body
		// handed to a handler shifts by the same amount.
		int headsz = U3dCmn.GetSizeofSimpleStructure<STCCMD.TTY_LPGAMEPLAY_CLIENT_GAME_CMD_T> ();
		// Worked example: a 40-byte buffer whose header measures 16 bytes gives subSz 24. A buffer
		// exactly as long as the header gives 0, and handlers then receive an empty array. A
		// buffer shorter than the header gives a negative length, and the allocation on the next
		// line throws before any handler or loading check runs.
		int subSz = pData.Length - headsz;
		// A fresh array is made for each message, so handlers can keep or change it without
		// touching pData. When one case calls two handlers, though, both share this same array.
		byte[] subdata = new byte[subSz];
		// Copies the bytes after the header to the start of subdata. In the 40/16 example, pData
		// bytes 16 to 39 become subdata bytes 0 to 23.
		Array.Copy (pData, headsz,subdata, 0, subSz);
		// REMOVE LOADING BARS
		LoadingManager.instance.LoginRemoveInitialData((int)ch.nGameCmd2);
		// CHECK RETURN IF LOADING TIMER REMOVE CHECK IS ON
		LoadingManager.instance.CheckCmdReturn((int)ch.nGameCmd2);
		// The two LoadingManager calls above run before this switch for every code, including
		// codes with no case here, so loading bookkeeping never depends on a handler existing. The
		// switch has no default, so an unmatched code does nothing beyond those calls. C# rejects
		// duplicate case labels at compile time, so each code maps to exactly one branch. Codes
		// for one manager are not kept together, so search the whole switch before adding a label.
		switch( (int)ch.nGameCmd2 )
		{
		// Unlike the neighbouring PlayerInfoManager cases, this handler is called on the type
		// itself rather than through the instance accessor.
		case 1004:
			PlayerInfoManager.ReqKickClientDataRst(subdata);
			break;
		case 1006:
			PlayerInfoManager.instance.ProcessPlayerInfo( subdata );
			break;
		case 1005:
			PlayerInfoManager.instance.GetPlayerSmpInfoRst( subdata );
			break;
		// Building codes are spread out. Besides this block, 2010, 2011 and 1017 further down also
		// go to BuildingManager.
		case 2003:
			BuildingManager.instance.ProcessBuidingList( subdata );
            break;
		case 2004:
			BuildingManager.instance.ProcessBuidTeList( subdata );
            break;
        case 2002:
			BuildingManager.instance.ReqBuidRst( subdata );
            break;
        case 2001:
			BuildingManager.instance.ProcessBuidFinish( subdata );
            break;
        case 2007:
			BuildingManager.instance.ReqInstantBuildRst( subdata );
            break;
		case 2009:
			BuildingManager.instance.CancelBuildRst( subdata );
			break;
        case 2008:
			BuildingManager.instance.DestroyBuildingRst( subdata );
            break;

        //邮件
        case 4003:
			MessageManager.instance.ReqPersonalMsgDataRst( subdata );
            break;
        case 1001:
			MessageManager.instance.ReqAnnounceDataRst( subdata );
			break;
		case 1:
			MessageManager.instance.NewAnnounceData(subdata);
			break;

        case 4005:
			MessageManager.instance.ReqDeleteMailRst( subdata );
            break;
        case 4007:
			MessageManager.instance.DeleteAllRst( subdata );
            break;
        case 4004:
			MessageManager.instance.ReadMailRst( subdata );
            break;
        case 4001:
			MessageManager.instance.SendMailRst( subdata );
            break;
        case 4002:
			MessageManager.instance.NewMail( subdata );
            break;
        case 4008:
			MessageManager.instance.ClaimAwardMailRst( subdata );
            break;


        case 4200:
			MessageManager.instance.SendGMMailRst( subdata );
            break;
        case 4100:
			MessageManager.instance.SendGuildMailRst( subdata ); // guild broad cast rst
            break;
        // Sits among the mail cases but routes to TiledStorgeCacheData; the position of a case in
        // the switch has no effect on matching.
        case 1008:
			TiledStorgeCacheData.instance.ProcessMapCacheCity( subdata );
            break;
        

        // 常用 
        case 8003:
			FavoriteManager.instance.GetFavoriteDataRst( subdata );
            break;
        case 8001:
			FavoriteManager.instance.CollectPosRst( subdata );
            break;
        case 8002:
			FavoriteManager.instance.DeletePosDataRst( subdata );
            break;

        // 兵种
        case 3003:
			SoldierManager.instance.GetSoldierInfoRst( subdata );
            break;
        case 3001:
			SoldierManager.instance.TrainSoldierRst( subdata );
            break;
        // The server also sends 3004 when training is stopped, so this
        // handler covers both an update and a stop.
        case 3004: //其中包括停止也发这个消息
			SoldierManager.instance.GetTrainSoldierTERst( subdata );
            break;
        case 3002:
			SoldierManager.instance.UpgradeSoldierRst( subdata );
            break;
        case 3008:
			SoldierManager.instance.InstantUpgradeSoldierRst( subdata );
            break;
        case 3006:
			SoldierManager.instance.TreatSoldierRst( subdata );
            break;
        case 3005:
			SoldierManager.instance.FinishTrainSoldier( subdata );
            break;
        case 3009:
			SoldierManager.instance.CancelTrainSoldierRst( subdata );
            break;
        case 3010:
			SoldierManager.instance.CancelWaitTrainSoldierRst( subdata );
            break;
        case 3007:
			SoldierManager.instance.InstantTrainSoldierRst( subdata );
            break;
        // vp
        case 14001:
			VPManager.Instance.GetVPStatusRst( subdata );
            break;
        case 14002:
			VPManager.Instance.GetVPLevelStarRst( subdata );
            break;
        case 14004:
			VPManager.Instance.GetTotalStarRst( subdata );
            break;
        case 12100:
			VPManager.Instance.StartBattleRst( subdata );
            break;
        case 12101:
			VPManager.Instance.ComplexCombatLogRst( subdata );
            break;
        case 14003:
			VPManager.Instance.ResetTryNumRst( subdata );
            break;

        // pvp march
        case 12200:
			MarchManager.instance.StartPvpMarchRst( subdata );
            break;
        case 12202:
			MarchManager.instance.PvpMarchResult( subdata );
            break;
        case 12201:
			MarchManager.instance.PvpMarchReturnCity( subdata );
            break;
        // world res march
        case 12300:
			MarchManager.instance.StartResMarchRst( subdata );
            break;
        case 12302:
			MarchManager.instance.ResMarchResult( subdata );
            break;
        case 12301:
			MarchManager.instance.ResMarchReturnCity( subdata );
            break;
            // holy city march
        case 12900:
			MarchManager.instance.StartHolyCityMarchRst( subdata );
            break;
        case 12902:
			MarchManager.instance.HolyCityMarchResult( subdata );
            break;
        case 12901:
			MarchManager.instance.HolyCityMarchReturnCity( subdata );
            break;
        // crystal Mine March
        case 13000:
			MarchManager.instance.StartCrystalMineMarchRst( subdata );
            break;
        case 13002:
			MarchManager.instance.CrystalMineMarchResult( subdata );
            break;
        case 13001:
			MarchManager.instance.CrystalMineMarchReturnCity( subdata );
            break;
        // recall
        case 12011:
			MarchManager.instance.RecallCollectArmyRst( subdata );
            break;
        case 12012:
			MarchManager.instance.RecallCrystalCollectArmyRst( subdata );
            break;
        case 12013:
			MarchManager.instance.RecallArmyNotify( subdata );
            break;
        // 部队信息界面
        case 12001:
			MarchManager.instance.GetAtkWarSituationRst( subdata );
			break;
		case 12002:
			MarchManager.instance.GetDefWarSituationRst(subdata);
			break;
		case 12003:
			MarchManager.instance.GetCollectSituationRst( subdata );
			break;
		case 12203:
			MarchManager.instance.PVPAttackNotify(subdata);
			break;
		case 12303:
			MarchManager.instance.WorldResAttackNotify(subdata);
			break;
		case 13003:
			MarchManager.instance.CrystalMineAttackNotify(subdata);
			break;
		case 13004:
			MarchManager.instance.CrystalFinishCollectReturn(subdata);
			break;
		case 12004:
			MarchManager.instance.ReqMarchArmyInfoRst(subdata);
			break;
		case 1012:
			MarchManager.instance.DetectPlayerRst(subdata);
			break;
		case 1013:
			MarchManager.instance.DetectWorldResRst(subdata);
			break;
		case 1022:
			MarchManager.instance.DetectCrystalMineRst(subdata);
			break;
		case 12005:
			MarchManager.instance.ReqCollectArmyInfoRst(subdata);
			break;
		case 12006:
			MarchManager.instance.GetEnemyTroopsRst(subdata);
			break;
		// 科技
        case 9001:
			TechnologyManager.instance.GetTechInfoRst( subdata );
            break;
        case 9003:
			TechnologyManager.instance.ReqResearchTechRst( subdata );
            break;
        case 9002:
			TechnologyManager.instance.GetResearchingTechRst( subdata );
            break;
        case 9004:
			TechnologyManager.instance.ResearchEnd( subdata );
            break;
        case 9007:
			TechnologyManager.instance.InstantResearchTechRst( subdata );
            break;
        case 9005:
			TechnologyManager.instance.CancelResearchTechRst( subdata );
            break;

        case 9006:
			TechnologyManager.instance.CancelWaitResearchRst( subdata );
            break;

        // WorkshopManager also receives 6007 to 6010 and 25100 to 25103 further down, so its codes
        // are split across three places in the switch.
        case 5005:
			WorkshopManager.instance.GetMakePropsEventRst( subdata );
            break;
        case 5004:
			WorkshopManager.instance.ReqMakePropsRst( subdata );
            break;
        case 5008:
			WorkshopManager.instance.FinishMakeProps( subdata );
            break;
        case 5006:
			WorkshopManager.instance.CancelMakePropsRst( subdata );
            break;
        case 5007:
			WorkshopManager.instance.CancelWaitMakePropsRst( subdata );
            break;

		//背包
		case 5001:
			ItemsManager.instance.ReqItemDataRst( subdata );
			break;
		case 6003:
			ItemsManager.instance.ReqEquipDataRst( subdata );
			break;

		case 6004:
			EquipManager.Instance.ReqCharEquipInfoRst(subdata);
			break;

		case 5003:
			ItemsManager.instance.BuyItemRst( subdata );
			break;	
		// The 51xx item-use results go mostly to ItemsManager, but 5102 goes to AccelerateManager,
		// 5112 to DragonTamerManager, and 5111 and 5113 to ItemsManager later in the switch.
		case 5100:
			ItemsManager.instance.UseStatusItemRst( subdata);
			break;	
		case 5101:
			ItemsManager.instance.UseResourceItemRst( subdata );
			break;	
		case 5103:
			ItemsManager.instance.UseChestItemRst( subdata );
			break;	
		case 5107:
			ItemsManager.instance.UseRandomChestItemRst( subdata );
			break;
		case 5109:
			ItemsManager.instance.UseExpItemRst( subdata );
			break;	
		case 5108:
			ItemsManager.instance.UseArmyChestItemRst( subdata );
			break;
		case 5105:
			ItemsManager.instance.UseRandomMoveItemRst( subdata );
			break;
		case 5104:
			ItemsManager.instance.UseLocateMoveItemRst( subdata );
			break;
		case 5106:
			ItemsManager.instance.UseModifyNameItemRst( subdata );
			break;
		case 5002:
			ItemsManager.instance.NewItem( subdata );
			break;
		case 6005:
			ItemsManager.instance.NewEquip( subdata );
			break;

		// skill
		case 16001:
			SkillManager.instance.ReqSkillRst( subdata );
			break;
		case 16002:
			SkillManager.instance.UpgradeSkillRst( subdata );
			break;
		case 16003:
			SkillManager.instance.ResetTechRst( subdata );
			break;
		case 1009:
			AccelerateManager.Instance.InstantAccRst( subdata );
			break;
		case 5102:
			AccelerateManager.Instance.AccUseItemRst( subdata );
			break;

		// 上传防守部队建模
		case 19001:
			SoldierManager.instance.UploadArmyShadowRst( subdata );
			break;
		// 城市防守部队
		case 2006:
			DefenseManager.Instance.GetDefenseDataRst( subdata );
			break;
		case 2005:
			DefenseManager.Instance.SaveDefenseRst(subdata);
			break;

		// EquipManager is reached through Instance. KingdomStatusManager also takes 15004 further
		// down, besides the three codes here.
		case 6001:
			EquipManager.Instance.DressEquipRst(subdata);
			break;
		case 6006:
			EquipManager.Instance.SynthEquipRst(subdata);
			break;
		case 15001:
			KingdomStatusManager.Instance.ReqStatusInfoRst(subdata);
			break;
		case 15003:
			KingdomStatusManager.Instance.NewStatus(subdata);
			break;
		case 15002:
			KingdomStatusManager.Instance.StatusFinish(subdata);
			break;

		// quest 
		case 7001:
			QuestManager.Instance.ReqCharQuestRst(subdata);
			break;
		case 7100:
			QuestManager.Instance.ReqBuildQuestRst(subdata);
			break;
		case 7200:
			QuestManager.Instance.ReqDailyQuestRst(subdata);
			break;
		case 7002:
			QuestManager.Instance.ClaimCharQuestRst(subdata);
			break;
		case 7101:
			QuestManager.Instance.ClaimBuildQuestRst(subdata);
			break;
		case 7201:
			QuestManager.Instance.ClaimDailyQuestRst(subdata);
			break;
		case 7202:
			QuestManager.Instance.AcceptDailyQuestRst(subdata);
			break;
		case 7206:
			QuestManager.Instance.SrueFinishDailyByDiamondRst(subdata);
			break;
		case 7205:
			QuestManager.Instance.GiveUpDailyQuestRst(subdata);
			break;
		case 7203:
			QuestManager.Instance.RefreshDailyQuestRst(subdata);
			break;
		case 7204:
			QuestManager.Instance.ResetDailyQuestRst(subdata);
			break;
		// push quest new
		case 7901:
			QuestManager.Instance.NewCharQuestFinish(subdata);
			break;
		case 7902:
			QuestManager.Instance.NewBuildingQuestFinish(subdata);
			break;
		case 7903:
			QuestManager.Instance.NewDailyQuestFinish(subdata);
			break;
		// guild
		case 10025:
			GuildManager.instance.ReqGuildListRst(subdata);
			break;
		case 10007:
			GuildManager.instance.CreateGuildRst(subdata);
			break;
		case 10026:
			GuildManager.instance.SearchGuildRst(subdata);
			break;
		case 10005:
			GuildManager.instance.ShowGuildDetailWinRst(subdata);
			break;
		case 10011:
			GuildManager.instance.ApplyJoinGuildRst(subdata);
			break;
		case 10024:
			GuildManager.instance.CancelApplyJoinGuildRst(subdata);
			break;
		case 10001:
			GuildManager.instance.ReqMyGuildDataRst(subdata);
			break;
		case 10002:
			GuildManager.instance.ReqMyGuildMemberDataRst(subdata);
			break;
		case 10003:
			GuildManager.instance.ShowApplyDataRst(subdata);
			break;
		case 10006:
			GuildManager.instance.AgreeJoinGuildRst(subdata);
			break;
		case 10014:
			GuildManager.instance.RefuseJoinGuildRst(subdata);
			break;
		case 10023:
			GuildManager.instance.ReqGuildEventRst(subdata);
			break;
		case 10009:
			GuildManager.instance.QuitGuildRst(subdata);
			break;
		case 10010:
			GuildManager.instance.FireFromGuildRst(subdata);
			break;
		case 10018:
			GuildManager.instance.BeFiredFromGuild(subdata);
			break;
		case 10019:
			GuildManager.instance.BeChangedPost(subdata);
			break;
		case 10020:
			GuildManager.instance.BeAgreedApply(subdata);
			break;
		case 10008:
			GuildManager.instance.DismissGuildRst(subdata);
			break;
		case 10015:
			GuildManager.instance.AbdicateChiefRst(subdata);
			break;
		case 10013:
			GuildManager.instance.SetPostRst(subdata);
			break;
		case 10016:
			GuildManager.instance.SaveGuildIntroRst(subdata);
			break;
		case 10021:
			GuildManager.instance.DonateGuildUpgradeRst(subdata);
			break;
		case 10022:
			GuildManager.instance.DonateGuildTechRst(subdata);
			break;
		case 10027:
			GuildManager.instance.ReqGuildTechInfoRst(subdata);
			break;
		// rank
		case 18900:
			RankManager.Instance.GetCampaignForRankRst( subdata );
			break;
		case 18003:
			RankManager.Instance.GetMaxForceRankInfoRst( subdata );
			break;
		case 18001:
			RankManager.Instance.GetTotalForceRankInfoRst( subdata );
			break;
		case 18002:
			RankManager.Instance.GetVPRankInfoRst( subdata );
			break;
		// chat 
		case 11002:
			ChatManager.Instance.ProcessAllanceData( subdata );
			break;
		case 11003:
			ChatManager.Instance.ProcessWorldData( subdata );
			break;
		case 11004:
			ChatManager.Instance.ProcessSysData( subdata );
			break;
		case 11001:
			ChatManager.Instance.ProcessPrivateData( subdata );
			break;
		case 3:
			ChatManager.Instance.ProcessPrivateNoOnline( subdata );
			break;

			
		case 1015:
			PlayerInfoManager.instance.OpenPlayerCardWinRst( subdata );
			break;

		// One code is delivered to two UI objects in turn, and both receive the same subdata
		// array. Each path is given as a string, so renaming either object breaks delivery for
		// that window only.
		case 1002:
			U3dCmn.SendMessage( "Setting/ModifyPassWin", "ModifyPassRst", subdata );
			U3dCmn.SendMessage( "Setting/RegisterAccountWin", "RegisterMailAccountRst", subdata );
			break;

		case 17001:
			// The window is looked up by name in the scene, so the result reaches DrawRst only
			// while Draw/DrawInfoWin exists. When the lookup returns null, this code is ignored
			// and nothing else handles it.
			GameObject drawinfowin = GameObject.Find( "Draw/DrawInfoWin" );
			if( drawinfowin != null){
				DrawInfoWin win = drawinfowin.GetComponent<DrawInfoWin>();
				win.DrawRst( subdata );
			}
			break;
		case 7300:
			QuestManager.Instance.ReqContinuesLoginRewardRst( subdata );
			break;
		case 7301:
			QuestManager.Instance.ClaimContinuesLoginRewardRst( subdata );
			break;
		case 2010: // 增加建筑队列
			BuildingManager.instance.BuyBuildQueueRst( subdata );
			break;
		case 7400: // 领取新手任务
			NewbieQuestManager.Instance.ClaimRewardRst( subdata );
			break;
		// Uses the RechargeManager instance accessor, unlike EventManager for codes 4 and 5 below,
		// which uses Instance.
		case 2: // 充值成功返回
			RechargeManager.instance.PurchaseSuccess( subdata );
			break;
		case 1017: // 开始资源上限倒计时
			BuildingManager.instance.BeginWorldTimeCutDown( subdata );
			break;
		// GuildInstanceManager takes 14200 to 14203 as well as 12500 and 12501; the latter follow
		// the VPManager pattern of a battle start and a combat log in the 12xxx range.
		case 14200:
			GuildInstanceManager.Instance.GetInstanceInfoRst( subdata );
			break;
		case 14202:
			GuildInstanceManager.Instance.GetInstanceDetailInfoRst( subdata );
			break;
		case 12500:
			GuildInstanceManager.Instance.StartBattleRst( subdata );
			break;
		case 12501:
			GuildInstanceManager.Instance.ComplexCombatLogRst( subdata );
			break;
		case 14201: // 领取关卡直接奖励
			GuildInstanceManager.Instance.GetRewardRst( subdata );
			break;
		case 14203: // 增加 challenge 次数
			GuildInstanceManager.Instance.AddChallengeTryRst( subdata );
			break;
		// Like 1002 and 1021, this result goes to a scene object by path instead of to a manager.
		case 1018: // 显示或隐藏 vip入口
			U3dCmn.SendMessage( "Setting/SettingWin", "HideVipRst", subdata );
			break;
		// friend
		case 8201:
			FriendManager.instance.ReqFriendDataRst( subdata );
			break;
		case 8203: // 申请添加好友
			FriendManager.instance.AddFriendRst( subdata );
			break;
		case 8200: //收到好友申请的通知
			FriendManager.instance.ReqFriendApplyDataRst( subdata );
			break;
		case 8202:
			FriendManager.instance.AgreeFriendRst( subdata );
			break;
		case 8204:
			FriendManager.instance.RefuseFriendRst( subdata );
			break;
		// No body is passed. The static flag is set first, so that RefreshApplyIcon runs with
		// new_friend_apply already true. Reordering these two lines would run the refresh before
		// the flag changes.
		case 8206:
			FriendManager.new_friend_apply = true;
			FriendManager.instance.RefreshApplyIcon();
			break;
		case 8205:
			FriendManager.instance.DeleteFriendRst( subdata );
			break;
		// tree
		case 8300:
			FriendManager.instance.ReqTreeDataRst( subdata );
			break;
		case 8301:
			FriendManager.instance.ReqOtherTreeDataRst( subdata );
			break;
		case 8302:
			FriendManager.instance.WaterTreeRst( subdata );
			break;
		// Both this code and 8306 call their handlers with no arguments, so any body bytes for
		// them are ignored.
		case 8304:
			FriendManager.instance.TreeMature();
			break;
		case 8306:
			FriendManager.instance.TreeWaterFinishByOther();
			break;
		case 8303:
			FriendManager.instance.GatherRewardRst( subdata );
			break;
		case 8305:
			FriendManager.instance.ReqWaterLogDataRst( subdata );
			break;

		case 8207: // buy friend volumn 
			FriendManager.instance.BuyFriendQuotaRst( subdata );
			break;

		// black list
		case 8102:
			FriendManager.instance.ReqBlackListDataRst( subdata );
			break;
		case 8100:
			FriendManager.instance.AddBlackListRst( subdata );
			break;
		case 8101:
			FriendManager.instance.DeleteBlackListRst( subdata );
			break;
		// arena
		// 获取挑战对象列表
		case 21003:
			ArenaManager.instance.GetChallengeDataRst( subdata );
			break;
		// 获取排行榜
		case 21005:
			ArenaManager.instance.GetRankDataRst( subdata );
			break;
		// 获取镜像
		case 21004:
			ArenaManager.instance.GetMirrorDataRst( subdata );
			break;
		// 发送镜像
		case 21001:
			ArenaManager.instance.UploadMirrorDataRst( subdata );
			break;
		// 发起挑战
		case 12600:
			ArenaManager.instance.ChallengeTargetRst( subdata );
			break;
		// 战斗日志
		case 12601:
			ArenaManager.instance.ComplexCombatLogRst( subdata );
			break;
		case 21006:
			ArenaManager.instance.GetChallengeLogRst( subdata );
			break;
		// 购买
		case 21002:
			ArenaManager.instance.BuyChallengeTimeRst( subdata );
			break;
		case 7450:
			QuestManager.Instance.GetGuideQuestRst( subdata );
			break;
		case 17002:
			DrawManager.Instance.GetDrawLotteryRst( subdata );
			break;
		// brave team
		case 14310:
			BTManager.instance.ReqBTStatusRst( subdata );
			break;
		case 14309:
			BTManager.instance.ReqTeamListRst( subdata );
			break;
		case 14300:
			BTManager.instance.CreateTeamRst( subdata );
			break;
		case 14301:
			BTManager.instance.JoinTeamRst( subdata );
			break;
		case 14311:
			BTManager.instance.ReqTeamInfoRst( subdata );
			break;
		case 14305:
			BTManager.instance.ReqDeployTroopsRst( subdata );
			break;
		case 14306:
			BTManager.instance.ReqStartBTRst( subdata );
			break;
		case 14312:
			BTManager.instance.ReqLevelDataRst( subdata );
			break;
		case 12700:
			BTManager.instance.AttackBTRst( subdata );
			break;
		case 12702:
			BTManager.instance.AttackResult( subdata );
			break;
		case 12703:
			BTManager.instance.GetBattleLogRst( subdata );
			break;
		case 14302:
			BTManager.instance.QuitBTRst( subdata );
			break;
		case 14314:
			BTManager.instance.ReqArmyInfoRst( subdata );
			break;
		case 12701:
			BTManager.instance.BattleCountDownEnd( subdata );
			break;
		case 14308:
			BTManager.instance.ResetTryNumRst( subdata );
			break;
		case 14303:
			BTManager.instance.FireMemberRst( subdata );
			break;
		case 14313:
			BTManager.instance.CheckLevelTroopsRst( subdata );
			break;
		case 14304:
			BTManager.instance.DestroyBTRst( subdata );
			break;
		// forge 
		case 6007:
			WorkshopManager.instance.ReqMakeEquipRst( subdata );
			break;
		case 6008:
			WorkshopManager.instance.GetMakeEquipEventRst( subdata );
			break;
		case 6009:
			WorkshopManager.instance.CancelMakeEquipRst( subdata );
			break;
		case 6010:
			WorkshopManager.instance.FinishMakeEquip( subdata );
			break;
		case 22001:
			LimitShopManager.Instance.GetShopDataRst( subdata );
			break;
		case 22002:
			LimitShopManager.Instance.BuyShopItemRst( subdata );
			break;
		case 23001:
			FreeGemManager.Instance.ReqFreeGemDataRst( subdata );
			break;
		case 23002:
			FreeGemManager.Instance.ReqClaimFreeGemRst( subdata );
			break;
		// EventManager is reached through Instance and also takes 24101 and 24102 further down,
		// between the ChampionManager cases.
		case 4:
			EventManager.Instance.FirstBuyRst( subdata );
			break;
		case 5:
			EventManager.Instance.TotalBuyRst( subdata );
			break;
		case 24005:
			ChampionManager.Instance.GetStatusRst( subdata );
			break;
		case 24002:
			ChampionManager.Instance.GetCurrentPersonalRankRst( subdata );
			break;
		case 24001:
			ChampionManager.Instance.GetCurrentAllianceRankRst( subdata );
			break;
		case 24004:
			ChampionManager.Instance.GetHistoryPersonalRankRst( subdata );
			break;
		case 24003:
			ChampionManager.Instance.GetHistoryAllianceRankRst( subdata );
			break;
		case 24101:
			EventManager.Instance.GetEventStatusArrayRst( subdata );
			break;
		case 24102:
			EventManager.Instance.GetEventWinnerRst( subdata );
			break;

		// ArenaEventManager, RiseofEmpireManager and DragonTamerManager reuse the same sub-codes
		// within their ranges: the +1, +2 and +3 codes go to GetCurrentRankRst, GetHistoryRankRst
		// and GetStatusRst respectively.
		case 34103:
			ArenaEventManager.Instance.GetStatusRst(subdata);
			break;
		case 34101:
			ArenaEventManager.Instance.GetCurrentRankRst(subdata);
			break;
		case 34102:
			ArenaEventManager.Instance.GetHistoryRankRst(subdata);
			break;

		case 1021: // 兑换礼品码
			U3dCmn.SendMessage( "Setting/RedeemWin", "ReqRedeemRst", subdata );
			break;
		case 15004:
			KingdomStatusManager.Instance.ReqEventStatusRst( subdata );
			break;
		// HolyGrailWarManager splits its ranks four ways: personal current and history at 34302
		// and 34304, and alliance current and history at 34301 and 34303.
		case 34305:
			HolyGrailWarManager.Instance.GetStatusRst( subdata );
			break;
		case 34306:
			HolyGrailWarManager.Instance.GetGrailListRst( subdata );
			break;
		case 34307:
			HolyGrailWarManager.Instance.GetHolyCityDetailInfoRst( subdata );
			break;
		case 34302:
			HolyGrailWarManager.Instance.GetCurrentPersonalRankRst( subdata );
			break;
		case 34304:
			HolyGrailWarManager.Instance.GetHistoryPersonalRankRst( subdata );
			break;
		case 34301:
			HolyGrailWarManager.Instance.GetCurrentAllianceRankRst( subdata );
			break;
		case 34303:
			HolyGrailWarManager.Instance.GetHistoryAllianceRankRst( subdata );
			break;
		case 5111:
			ItemsManager.instance.UseChangeHeadItemRst( subdata );
			break;
		case 25100:
			WorkshopManager.instance.ReqMakeGemRst( subdata );
			break;
		case 25102:
			WorkshopManager.instance.CancelMakeGemRst( subdata );
			break;
		case 25103:
			WorkshopManager.instance.FinishMakeGem( subdata );
			break;
		case 25101:
			WorkshopManager.instance.GetMakeGemEventRst( subdata );
			break;
		// The 131xx assist codes are all MarchManager codes, but 13112 further down goes to
		// DefenseManager.
		case 13100: // 山贼
			MarchManager.instance.StartAssistMarchRst( subdata );
			break;
		case 13102: // 山贼
			MarchManager.instance.AssistMarchResult( subdata );
			break;
		case 13101:// 山贼
			MarchManager.instance.AssistMarchBack( subdata );
			break;
		case 13107: // 出征援助部队
			MarchManager.instance.GetSentAssistSituationRst( subdata ); 
			break;
		case 13104: // 撤销援助部队
			MarchManager.instance.RecallAssistArmyRst( subdata );
			break;
		case 13108: // 单条援助消息
			MarchManager.instance.ReqAssistArmyInfoRst( subdata );
			break;
		case 13109: // 驻防援助部队
			MarchManager.instance.GetReceiveAssistSituationRst( subdata );
			break;
		case 13110: // 单条驻防援助信息
			MarchManager.instance.ReqReceiveAssistArmyInfoRst( subdata );
			break;
		case 13106: // 切换援助部队
			MarchManager.instance.SetAssistTroopsRst( subdata );
			break;
		case 13105: // 撤销部队
			MarchManager.instance.ReturnAssistTroopsRst( subdata );
			break;
		// This code and 13103 call the same no-argument method, so both discard the body and share
		// one path; a change there affects both codes.
		case 13111: // 全撤新援助
			MarchManager.instance.GetReceiveAssistSituation( );
			break;
		case 13103: // 被援助部队
			MarchManager.instance.GetReceiveAssistSituation( );
			break;
		case 12010: // 撤销进攻部队
			MarchManager.instance.RecallMarchTroopsRst( subdata );
			break;
		case 20106: //资源交易列表
			MarketManager.Instance.GetTradeResourceDataRst( subdata );
			break;
		case 20100: //资源交易列表
			MarketManager.Instance.AddResourceDealRst( subdata );
			break;
		case 20103: //资源交易列表
			MarketManager.Instance.TradeResourceRst( subdata );
			break;
		case 20101: //取消资源交易列表
			MarketManager.Instance.CancelResourceDealRst( subdata );
			break;
		case 20102:
			MarketManager.Instance.SystemCancelResourceDeal( subdata );
			break;
		case 20108: //正在交易资源信息，以及交易记录
			MarketManager.Instance.GetResourceTradingDataRst( subdata );
			break;
		case 26103:
			RiseofEmpireManager.Instance.GetStatusRst( subdata );
			break;
		case 26101: //排行奖励
			RiseofEmpireManager.Instance.GetCurrentRankRst( subdata );
			break;
		case 26102: //已经发放排行奖励
			RiseofEmpireManager.Instance.GetHistoryRankRst( subdata );
			break;
		// These two codes carry no body that is used. They only set start_event to true or false,
		// so if they arrive in the wrong order, the later one wins.
		case 26104: 
			RiseofEmpireManager.Instance.start_event = true;
			break;
		case 26105:
			RiseofEmpireManager.Instance.start_event = false;
			break;
		case 2011:
			BuildingManager.instance.ChangeResBuildingTypeRst( subdata );
			break;
		// The braces here and in 13205 and 13204 only add a block scope, and break follows them
		// outside the block. They change nothing in how the case behaves.
		case 34401: { // 水晶洞窟
			AllianceCrystalManager.Instance.GetStatusRst( subdata );
		}	break;
		case 34402:
			AllianceCrystalManager.Instance.GetCrystalCaveRst( subdata );
			break;
		case 34403:
			AllianceCrystalManager.Instance.GetCaveDefenderListRst( subdata );
			break;
		case 34405:
			AllianceCrystalManager.Instance.GetCaveNPCRst( subdata );
			break;
		// AllianceCrystalManager pairs 13200 and 13201 as battle start and combat log, in the same
		// way as VPManager, GuildInstanceManager and ArenaManager.
		case 13200:
			AllianceCrystalManager.Instance.StartBattleRst( subdata );
			break;
		case 13201:
			AllianceCrystalManager.Instance.ComplexCombatLogRst( subdata );
			break;
		case 13202:
			AllianceCrystalManager.Instance.RecallArmyRst( subdata );
			break;
		case 13205: {
			AllianceCrystalManager.Instance.DefendArmyRst( subdata );
		}	break;
		case 34404:
			AllianceCrystalManager.Instance.GetDefenderDeployRst( subdata );
			break;
		case 13204: {
			AllianceCrystalManager.Instance.ChangeDefendArmyRst( subdata );
		}	break;
		case 13206:
			AllianceCrystalManager.Instance.BattleNotify( subdata );
			break;
		case 34406:
			AllianceCrystalManager.Instance.EventOverNotify( subdata );
			break;
		// The siege codes in 345xx go to MarchManager rather than to a siege-specific manager.
		case 34502:
			MarchManager.instance.GetSiegeSituationRst( subdata );
			break;
		case 34501:
			MarchManager.instance.GetBesiegedSitutationRst( subdata );
			break;
		case 34505:
			MarchManager.instance.ReqSiegeArmyInfoRst( subdata );
			break;
		case 34504:
			MarchManager.instance.RecallSiegeArmyRst( subdata );
			break;
		case 34503:
			MarchManager.instance.SiegeArmyAutoBack( subdata );
			break;
		case 34506:
			MarchManager.instance.RecallSiegeNotify( subdata );
			break;
		case 13300:
			MarchManager.instance.CounterSiegeRst( subdata );
			break;
		// Two handlers run in sequence on the same subdata array, the combat log first and then
		// the march result. If the first handler changes the array contents, the second one sees
		// the change.
		case 13301:
			MarchManager.instance.CounterSiegeCombatLog( subdata );
			MarchManager.instance.BesiegeMarchResult( subdata );
			break;
		case 13303:
			MarchManager.instance.AssistCounterSiegeBack( subdata );
			break;
		case 13350:
			MarchManager.instance.StartRescueMarchRst( subdata );
			break;
		case 13352:
			MarchManager.instance.RescueMarchResult( subdata );
			break;
		case 13351:
			MarchManager.instance.RescueMarchBack( subdata );
			break;
		// DefenseManager also handles 2005 and 2006 near the top of the switch.
		case 13112:
			DefenseManager.Instance.SetAutoAcceptAssistRst( subdata );
			break;
		case 13302:
			MarchManager.instance.CounterSiegeSuccessNotify( subdata );
			break;
		case 13356:
			MarchManager.instance.RescueSiegeSuccessNotify( subdata );
			break;
		case 13353:
			MarchManager.instance.RescueNotifyCity( subdata );
			break;
		case 13354:
			MarchManager.instance.RescueNotifyBesieger( subdata );
			break;
		case 13355:
			MarchManager.instance.RescueBattleNotifyCity( subdata );
			break;
		case 10030:
			GuildManager.instance.GetCommentRst( subdata );
			break;
		case 10028:
			GuildManager.instance.AddCommentRst( subdata );
			break;
		case 10029:
			GuildManager.instance.DeleteCommentRst( subdata );
			break;
		case 10031:
			GuildManager.instance.GetCommentMaxIDRst( subdata );
			break;

		// The DragonTamerManager range continues with 34607 and 5112 below. The march codes 13400
		// to 13402 in between go to MarchManager.
		case 34603:
			DragonTamerManager.Instance.GetStatusRst( subdata );
			break;
		case 34601:
			DragonTamerManager.Instance.GetCurrentRankRst( subdata );
			break;
		case 34602:
			DragonTamerManager.Instance.GetHistoryRankRst( subdata );
			break;
		case 34604:
			DragonTamerManager.Instance.GetDragonListRst( subdata );
			break;
		case 34605:
			DragonTamerManager.Instance.GetDragonInfoRst( subdata );
			break;
		case 34606:
			DragonTamerManager.Instance.GetRankForDragonRst( subdata );
			break;
		case 13400:
			MarchManager.instance.StartDragonMarchRst( subdata );
			break;
		case 13402:
			MarchManager.instance.StartDragonMarchResult( subdata );
			break;
		case 13401:
			MarchManager.instance.DragonMarchReturnCity( subdata );
			break;
		case 34607:
			DragonTamerManager.Instance.GetRankForAllianceMemberRst( subdata );
			break;
		case 5112:
			DragonTamerManager.Instance.HatchDragonEggRst( subdata );
			break;
		// These late rank codes belong to the same RankManager as 18001 to 18003 and 18900
		// earlier.
		case 18004:
			RankManager.Instance.GetHistoryTroopKillRankRst( subdata );
			break;	
		case 18006:
			RankManager.Instance.GetLastWeekTroopKillRankRst( subdata );
			break;	
		case 18005:
			RankManager.Instance.GetThisWeekTroopKillRankRst( subdata );
			break;	
		// These GuildManager codes add to the 10001 to 10031 range handled earlier.
		case 10032:
			GuildManager.instance.AllianceWarSitutationNotify( subdata );
			break;	
		case 10033:
			GuildManager.instance.GetAllianceWarSitutationRst( subdata );
			break;	
		case 10034:
			GuildManager.instance.GetWarSituationStatusRst( subdata );
			break;
		case 12014:
			MarchManager.instance.AutoRecallNotify( subdata );
			break;
		case 10037:
			GuildManager.instance.GetGiftStatusRst( subdata );
			break;	
		case 10035:
			GuildManager.instance.GetGiftListRst(subdata);
			break;
		case 10036:
			GuildManager.instance.ClaimAllianceGiftRst(subdata);
			break;
		case 10038:
			GuildManager.instance.SetAllianceGiftRst( subdata );
			break;
		case 10039:
			GuildManager.instance.ReqControlAllianceGiftRst( subdata );
			break;
		//上交易所
		case 20206:
			MarketManager.Instance.GetAllianceTradeResourceDataRst( subdata );
			break;
		case 20200:
			MarketManager.Instance.RequestAllianceTradeRst( subdata );
			break;
		case 20201:
			MarketManager.Instance.CancelAllianceTradeRst( subdata );
			break;
		case 20203:
			MarketManager.Instance.TradeAllianceResRequestRst( subdata );
			break;
		case 20208:
			MarketManager.Instance.GetAllianceResourceTradingDataRst( subdata );
			break;
		// DragonSummonManager uses the 347xx range. The march codes 13450 to 13452 in between go
		// to MarchManager, following the same start, return and result pattern as the other march
		// families.
		case 34703:
			DragonSummonManager.Instance.GetStatusRst( subdata );
			break;
		// 列出目前开启的活动列表
		case 34708:
			DragonSummonManager.Instance.GetDragonStatusRst( subdata );
			break;
		// 捐赠龙资源信息返回
		case 34707: 
			DragonSummonManager.Instance.DonateResourceRst( subdata );
			break;
		case 34705:
			DragonSummonManager.Instance.GetDragonInfoRst( subdata );
			break;
		case 34706:
			DragonSummonManager.Instance.GetRankForDragonRst( subdata );
			break;
		// 召唤龙攻占龙
		case 13450:
			MarchManager.instance.StartDragonSummonMarchRst( subdata );
			break;
		// 召唤龙攻占龙结果
		case 13452:
			MarchManager.instance.StartDragonSummonMarchResult( subdata );
			break;
		// 召唤龙返回城市
		case 13451:
			MarchManager.instance.DragonSummonMarchReturnCity( subdata );
			break;
		// 返回本期龙主个人排行
		case 34701:
			DragonSummonManager.Instance.GetCurrentPersonalRankRst( subdata );
			break;
		// 返回上期龙主个人排行
		case 34702:
			DragonSummonManager.Instance.GetHistoryPersonalRankRst( subdata );
			break;
		// 返回本期龙主联盟排行
		case 34710:
			DragonSummonManager.Instance.GetCurrentAllianceRankRst( subdata );
			break;
		// 返回上期龙主联盟排行
		case 34711:
			DragonSummonManager.Instance.GetHistoryAllianceRankRst( subdata );
			break;
		case 34709:
			DragonSummonManager.Instance.GetDragonDonationRecordRst( subdata );
			break;
		// Even though it comes after the dragon summon cases, this 5113 code goes to ItemsManager.
		case 5113:
			ItemsManager.instance.AddEnergyRst( subdata );
			break;
		// 获取毁灭者科技
		case 34801:
			DestroyerManager.instance.GetSpecialTechInfoRst( subdata );
			break;
		case 34803:
			DestroyerManager.instance.ResearchSpecialTechRst( subdata );
			break;
		case 34806:
			DestroyerManager.instance.InstantResearchSpecialTechRst( subdata );
			break;
		case 34802:
			DestroyerManager.instance.GetResearchingSpecialTechRst( subdata );
			break;
		case 34805:
			DestroyerManager.instance.CancelResearchSpecialTechRst( subdata );
			break;
		case 34804:
			DestroyerManager.instance.SpecialResearchEnd( subdata );
			break;
		// 机械巨兽模块
		// 部队训练中列表信息
		case 3100:
			MechManager.Instance.GetTrainMechTERst( subdata );
			break;
		// 机械巨兽[训练]
		case 3101:
			MechManager.Instance.TrainMechRst( subdata );
			break;
		// 取消机械巨兽[训练]
		case 3102:
			MechManager.Instance.CancelTrainMechRst( subdata );
			break;
		// 机械巨兽[训练]完成
		case 3103:
			MechManager.Instance.FinishTrainMech( subdata );
			break;
		// 机械巨兽[升级]
		case 3104:
			MechManager.Instance.UpgradeMechRst( subdata );
			break;
		}
	}


}

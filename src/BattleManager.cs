/*
 * Starts a battle replay from combat data and sends the end of each replay to a result handler for
 * that game mode. Each Launch method opens the battle scene, starts playback with the given
 * CombatData, and sets the static BattleScene.EndBattleCallback to one of the Show handlers, or to
 * null for chat. Each Show handler clears that callback, decides win or loss with one of the Check
 * methods, and then opens result windows or sends refresh messages. vp_star and gi_stage are saved
 * at launch and read by the VP and GI handlers, so a newer launch overwrites them.
 * CombatDataConvert turns a raw combat log buffer (a fixed header, then attacker units, defender
 * units and loot entries) into CombatData.
 */
using System;
using GAMECMD;
using CMNCMD;

using UnityEngine;

public class BattleManager : MonoBehaviour
{
	/// <summary>
	/// Returns the single object made by the static initializer below, and the private constructor
	/// stops other code from making more.
	/// </summary>
	public static BattleManager Instance { get { return _instance; } }
	private static BattleManager _instance = new BattleManager();

	/// <summary>
	/// Star value passed to LaunchVPBattleWin. ShowVPResult passes it to the VP log window after a
	/// win.
	/// </summary>
	public uint vp_star = 0;
	/// <summary>
	/// Stage passed to LaunchGIBattleWin. ShowGIResult uses it to look up the guild instance info.
	/// </summary>
	public uint gi_stage = 0;
	

	//回合制战斗缓存
	byte[] now_battle_log_buff = new byte[0];

	private BattleManager(){}

	public void LaunchVPBattleWin(CombatData combat_data, uint star)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);
		BattleScene.EndBattleCallback = ShowVPResult;

		// ShowVPResult reads this field when it runs, so it holds the star of the most recent VP
		// launch.
		vp_star = star;
	}

	public void LaunchGIBattleWin(CombatData combat_data, uint stage)
	{
		gi_stage = stage;

		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);

		BattleScene.EndBattleCallback = ShowGIResult;
	}
	/// <summary>
	/// 一般战斗获胜
	/// </summary>
	public void LaunchNormalBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		BattleScene scene = report.GetComponent<BattleScene>();
		scene.StartBattleWithLog(combat_data);

		BattleScene.EndBattleCallback = ShowNormalResult;
	}
	//聊天
	public void LaunchChatlBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		BattleScene scene = report.GetComponent<BattleScene>();
		scene.StartBattleWithLog(combat_data);
		// Chat replays get no result handler, and setting null also drops any handler left from an
		// earlier launch.
		BattleScene.EndBattleCallback = null;
	}
	//竞技场
	public void LaunchArenaBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);

		BattleScene.EndBattleCallback = ShowArenaResult;
	}

	/// <summary>
	/// BT战斗
	/// </summary>
	public void LaunchBTBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);
		BattleScene.EndBattleCallback = ShowBTResult;
	}

	public void LaunchAllianceCrystalBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);
		BattleScene.EndBattleCallback = ShowAllianceCrystalResult;
	}

	public void LaunchCounterSiegeBattleWin(CombatData combat_data)
	{
		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(combat_data);
		BattleScene.EndBattleCallback = ShowCounterSiegeResult;
	}
	public void ShowBTResult(CombatData combat_data)
	{
		// Each handler clears the static callback first, so one handler answers only the battle it
		// was set for.
		BattleScene.EndBattleCallback = null;
		// BT results use CheckBTBattleRst, which takes nCombatResult as it is and does not check
		// which side the player was on.
		if (CheckBTBattleRst(combat_data))
		{
			U3dCmn.ShowBattleResultWin(true);
		}
		else
		{
			U3dCmn.ShowBattleResultWin(false);
		}
	}

	public void ShowVPResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;
		if (CheckBattleRst(combat_data))
		{
			// On a win, the VP log window is filled from the combat data and the saved star, and
			// VP stage data is refreshed.
			GameObject cur_go_vp = VPBattleLogWin.OpenWindow();
			cur_go_vp.GetComponent<VPBattleLogWin>().InitialByCombatData(combat_data, vp_star);
			VPManager.Instance.RefreshVpStageData();
		}
		else
		{
			// On a loss, the stage window is still told to refresh its star data before the lose
			// window opens.
			U3dCmn.SendMessage("VP/VPStageWin", "RefreshStarData", null);
			BattleResultLose.OpenWindow();
		}
	}

	public void ShowGIResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;

		if (CheckBattleRst(combat_data))
		{
			// The stage saved at launch picks the instance info, and its Dev value goes to the log
			// window.
			GuildInstanceInfo instance_info = U3dCmn.GetGuildInstanceInfo(gi_stage);
			GameObject log_win = GIBattleLogWin.OpenWindow();
			log_win.GetComponent<GIBattleLogWin>().InitialData(instance_info.Dev);
		}
		else
		{
			BattleResultLose.OpenWindow();
		}

		// Guild instance info is requested again whatever the outcome.
		GuildInstanceManager.Instance.GetInstanceInfo(false);
	}

	public void ShowAllianceCrystalResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;
		// Both branches dismiss the cave NPC panel and open the result. Only a win first asks for
		// fresh crystal cave data.
		if (CheckBattleRst(combat_data))
		{
			AllianceCrystalManager.Instance.GetCrystalCave(false);
			U3dCmn.SendMessage("AllianceCrystal/AllianceCaveNPCWin", "DismissPanel", null);
			U3dCmn.OpenBattleResult(combat_data, string.Empty);
			U3dCmn.ShowBattleResultWin(true);
		}
		else
		{
			U3dCmn.SendMessage("AllianceCrystal/AllianceCaveNPCWin", "DismissPanel", null);
			U3dCmn.OpenBattleResult(combat_data, string.Empty);
			U3dCmn.ShowBattleResultWin(false);
		}
	}

	public void ShowCounterSiegeResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;

		// Counter-siege takes nCombatResult as the result for the attacker, with no check of the
		// player's side.
		if (CheckAttakerBattleRst(combat_data))
		{
			MarchManager.instance.GetBesiegedSitutation();
			// Message table entries 466 and 467 are format strings, filled here with the defender
			// name.
			string desc = string.Format(U3dCmn.GetWarnErrTipFromMB(466), combat_data.DefenderName);
			U3dCmn.OpenBattleResult(combat_data, desc);

			U3dCmn.ShowBattleResultWin(true);

			// After a win, the assist and besieged-warning windows are dismissed once the result
			// is shown.
			U3dCmn.SendMessage("March/AssistCounterSiegeWin", "DismissPanel", null);
			U3dCmn.SendMessage("March/BesiegedWarnWin", "DismissPanel", null);
		}
		else
		{
			string desc = string.Format(U3dCmn.GetWarnErrTipFromMB(467), combat_data.DefenderName);
			U3dCmn.OpenBattleResult(combat_data, desc);
			U3dCmn.ShowBattleResultWin(false);
		}
	}
	public void ShowNormalResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;
		// Normal battles open a window only on a loss. A win shows nothing from this handler.
		if (!CheckBattleRst(combat_data))
		{
			BattleResultLose.OpenWindow();
		}
	}
	public void ShowArenaResult(CombatData combat_data)
	{
		BattleScene.EndBattleCallback = null;
		if (CheckBattleRst(combat_data))
		{
			GameObject cur_won = ArenaWonWin.OpenWindow();
			cur_won.GetComponent<ArenaWonWin>().InitialByCombatData(combat_data);

			// Challenge data is requested again only after a win.
			ArenaManager.instance.GetChallengeData();
		}
		else
		{
			GameObject cur_lose = ArenaLoseWin.OpenWindow();
			cur_lose.GetComponent<ArenaLoseWin>().InitialByCombatData(combat_data);
		}
	}
	//新手指引战斗
	public void LaunchNewBieBattle()
	{
		//创建新手引导的战斗数据
		CombatData data;
		// The tutorial battle is built locally with fixed values instead of being read from a
		// server log.
		data = new CombatData();
		data.AttackerName = CommonData.player_online_info.CharName;
		data.DefenderName = "Savage";
		data.AttackerHeadID = CommonData.player_online_info.nHeadID;
		data.DefenderHeadID = 3;
		data.AttackerLevel = 1;
		data.DefenderLevel = 1;
		data.fAttackerCrit = 0.5f;
		data.fDefenderCrit = 0.5f;

		data.AttackerFleetMissileAtk = 100f;
		data.AttackerFleetMissileOpen = true;
		data.AttackerFleetMissileRate = 1f;
		data.DefenderFleetArtilleryAtk = 100f;
		data.DefenderFleetArtilleryOpen = true;
		data.DefenderFleetArtilleryRate = 1f;

		data.nRand = 1;
		data.bAttackerFirst = 1;

		
		// Six slots on each side. Row is i/3 and column is i%3, so a two-by-three grid: slot 4
		// sits at row 1, column 1.
		GAMECMD.CombatLogArmyUnit[] atk_army = new GAMECMD.CombatLogArmyUnit[6];
		for (uint i = 0; i < atk_army.Length; ++i )
		{
			// Slot 4 holds a much stronger unit (level 110, attack 20, defense 50) than the other
			// attacker slots.
			if (i == 4)
			{
				atk_army[i] = new GAMECMD.CombatLogArmyUnit();
				atk_army[i].nRow1 = i / 3;
				atk_army[i].nCol2 = i % 3;
				atk_army[i].nExcelID3 =4;
				atk_army[i].nLevel4 = 110;
				atk_army[i].fAtk5 = 20;
				atk_army[i].fDef6 = 50;
				atk_army[i].nNum7 = 50;
			}
			else
			{
				atk_army[i] = new GAMECMD.CombatLogArmyUnit();
				atk_army[i].nRow1 = i/3;
				atk_army[i].nCol2 = i%3;
				// (i%4)+1 gives IDs 1,2,3,4 for slots 0 to 3, and 2 for slot 5.
				atk_army[i].nExcelID3 = ((i % 4) + 1);
				atk_army[i].nLevel4 = 4;
				atk_army[i].fAtk5 = 5;
				atk_army[i].fDef6 = 10;
				atk_army[i].nNum7 = 50;
			}
			
		}
		data.AttackArmyArray = atk_army;

		GAMECMD.CombatLogArmyUnit[] dfd_army = new GAMECMD.CombatLogArmyUnit[6];
		for (uint i = 0; i < dfd_army.Length; ++i)
		{
			dfd_army[i] = new GAMECMD.CombatLogArmyUnit();
			dfd_army[i].nRow1 = i / 3;
			dfd_army[i].nCol2 = i % 3;
			// ((i+1)%4)+1 gives IDs 2,3,4,1,2,3 for slots 0 to 5.
			dfd_army[i].nExcelID3 = (((i + 1) % 4) + 1);
			dfd_army[i].nLevel4 = 2;
			dfd_army[i].fAtk5 = 2;
			dfd_army[i].fDef6 = 10;
			// Each defender slot has 100 units, against 50 in each attacker slot.
			dfd_army[i].nNum7 = 100;
		}
		data.DefenderArmyArray = dfd_army;


		GameObject report = BattleScene.LaunchBattleScene();
		report.GetComponent<BattleScene>().StartBattleWithLog(data);

		BattleScene.EndBattleCallback = NewBieBattleResult;
	}
	//新手指引战斗结束
	public void NewBieBattleResult(CombatData combat_data)
	{
		// Unlike the other handlers, this one leaves EndBattleCallback set.
		U3dCmn.SendMessage("NewbieGuideWin", "OnBattleEnd", null);
	}

	//战斗相关：
	public bool CheckMeAttack(CombatData combat_data)
	{
		// True only when the attacker's account ID matches the logged-in player's.
		bool my_combat = true;
		
		//攻击方是自己
		if (combat_data.AttackerAccountID == CommonData.player_online_info.AccountID)
		{
			my_combat = true;
		}
		else
		{
			my_combat = false;
		}
		return my_combat;
	}
	//这个存粹就是检查攻击者
	public bool CheckAttakerBattleRst(CombatData combat_data)
	{
		// nCombatResult 1 counts as an attacker win, and any other value as a loss.
		bool my_win = true;

		//我是胜利方
		if (combat_data.nCombatResult == 1)
		{
			my_win = true;
		}
		else//我战败了
		{
			my_win = false;
		}
		return my_win;
	}
	/// <summary>
	/// 对战双方有一方是自己 
	/// </summary>
	public bool CheckBattleRst(CombatData combat_data)
	{
		bool my_win = true;

		//我是胜利方
		if (combat_data.nCombatResult == 1)
		{
			my_win = true;
		}
		else//我战败了
		{
			my_win = false;
		}

		// With combat type 109 and szObjName equal to the player's name, the raw result is
		// returned without the side check below.
		if (combat_data.nCombatType == 109u &&
			combat_data.szObjName == CommonData.player_online_info.CharName)
			return my_win;

		//我是攻击方
		if (!CheckMeAttack(combat_data))
		{
			// In all other cases the result is flipped when the player is not the attacker.
			// Example: nCombatResult 1 with another account attacking gives false, a loss for the
			// player.
			my_win = !my_win;
		}

		return my_win;
	}

	/// <summary>
	/// 对战双方有一方是自己 BT战斗专用
	/// </summary>
	public bool CheckBTBattleRst(CombatData combat_data)
	{
		bool my_win = true;

		//我是胜利方
		if (combat_data.nCombatResult == 1)
		{
			my_win = true;
		}
		else//我战败了
		{
			my_win = false;
		}
		
		return my_win;
	}

	public void ReqEnemyDepoyData(COMBAT_TYPE type, uint Stage, uint Level)
	{

	}

	public void ReqEnemyDepoyDataRst(byte[] buff)
	{
		
	}

	public CombatData CombatDataConvert(byte[] buff)
	{
		CombatData data = new CombatData();

		//强制转换字节数组指针为具体的结构体进行访问
		GAMECMD.CombatLog log = DataConvert.ByteToStruct<GAMECMD.CombatLog>(buff);

		int nCombatLogCmdLen =			U3dCmn.GetSizeofSimpleStructure<GAMECMD.CombatLog>();
		int nAttackerUnitArmyLen =		U3dCmn.GetSizeofSimpleStructure<GAMECMD.CombatLogArmyUnit>() * (int)log.nAttackerUnitNum51;
		int nDefenderUnitArmyLen =		U3dCmn.GetSizeofSimpleStructure<GAMECMD.CombatLogArmyUnit>() * (int)log.nDefenderUnitNum52;
		int nLootArmyLen =				U3dCmn.GetSizeofSimpleStructure<GAMECMD.LootUnit>() * (int)log.nLootNum53;		

		// The buffer must be exactly the header plus all parts. Example: header H, 6+6 units of
		// size U and 2 loot of size L need H+12U+2L bytes. Any mismatch returns a default
		// CombatData with no arrays filled.
		if (nCombatLogCmdLen + nAttackerUnitArmyLen + nDefenderUnitArmyLen + nLootArmyLen != buff.Length)
		{
			return data;
		}


		//战斗结果分析
		data.nRand = log.nRand1;
		data.bAttackerFirst = log.bAttackerFirst2;
		data.nCombatType = log.nCombatType3;
		data.nCombatResult = log.nCombatResult4;

		//攻击方信息
		data.AttackerAccountID = log.AttackerAccountID5;
		data.AttackerLevel = log.AttackerLevel6;
		data.AttackerHeadID = log.AttackerHeadID7;
		data.AttackerName = DataConvert.BytesToStr(log.AttackerName9);
		data.AttackerGuild = DataConvert.BytesToStr(log.AttackerGuildName13);
		data.nAttackerPosX = log.nAttackerPosX10;
		data.nAttackerPosY = log.nAttackerPosY11;

		//防御方信息
		data.DefenderAccountID = log.DefenderAccountID14;
		data.DefenderLevel = log.DefenderLevel15;
		data.DefenderHeadID = log.DefenderHeadID16;
		data.DefenderName = DataConvert.BytesToStr(log.DefenderName18);
		data.DefenderGuild = DataConvert.BytesToStr(log.DefenderGuildName22);	
		data.nDefenderPosX = log.nDefenderPosX19;
		data.nDefenderPosY = log.nDefenderPosY20;
		data.szObjName = DataConvert.BytesToStr(log.szObjName24);
		data.szObjGuildName = DataConvert.BytesToStr(log.szObjGuildName26);
		/// 冲击-抵抗-闪避-命中
		data.fAttackerCrit = log.fAttackerCrit27;
		data.fAttackerResist = log.fAttackerResist28;
		data.fAttackerAvoid = log.fAttackerAvoid29;
		data.fAttackerAccurate = log.fAttackerAccurate30;
		data.fDefenderCrit = log.fDefenderCrit31;
		data.fDefenderResist = log.fDefenderResist32;
		data.fDefenderAvoid = log.fDefenderAvoid33;
		data.fDefenderAccurate = log.fDefenderAccurate34;

		/// 导弹、机炮（类型、开关、战损率）
		data.AttackerFleetMissileAtk = log.AttackerFleetMissileAtk36;
		data.AttackerFleetMissileRate = log.AttackerFleetMissileRate37;
		// Each Open flag is true only when its byte is 1.
		data.AttackerFleetMissileOpen = log.AttackerFleetMissileOpen38 == 1;
		data.AttackerFleetArtilleryAtk = log.AttackerFleetArtilleryAtk40;
		data.AttackerFleetArtilleryRate = log.AttackerFleetArtilleryRate41;
		data.AttackerFleetArtilleryOpen = log.AttackerFleetArtilleryOpen42 == 1;

		data.DefenderFleetMissileAtk = log.DefenderFleetMissileAtk44;
		data.DefenderFleetMissileRate = log.DefenderFleetMissileRate45;
		data.DefenderFleetMissileOpen = log.DefenderFleetMissileOpen46 == 1;
		data.DefenderFleetArtilleryAtk = log.DefenderFleetArtilleryAtk48;
		data.DefenderFleetArtilleryRate = log.DefenderFleetArtilleryRate49;
		data.DefenderFleetArtilleryOpen = log.DefenderFleetArtilleryOpen50 == 1;		


		// Everything after the header is copied out, then cut in order: attacker units, defender
		// units, then loot.
		int nSurplusDataLen = buff.Length - nCombatLogCmdLen;

		byte[] src_buff = new byte[nSurplusDataLen];
		System.Array.Copy(buff, nCombatLogCmdLen, src_buff, 0, nSurplusDataLen);

		byte[] src_atk = new byte[nAttackerUnitArmyLen];
		System.Array.Copy(src_buff, 0, src_atk, 0, nAttackerUnitArmyLen);
		// The unit count is passed so exactly that many structs are read from the slice.
		data.AttackArmyArray = DataConvert.ByteToStructArray<GAMECMD.CombatLogArmyUnit>(src_atk, (int)log.nAttackerUnitNum51);
	

		byte[] src_def = new byte[nDefenderUnitArmyLen];
		System.Array.Copy(src_buff, nAttackerUnitArmyLen, src_def, 0, nDefenderUnitArmyLen);
		data.DefenderArmyArray = DataConvert.ByteToStructArray<GAMECMD.CombatLogArmyUnit>(src_def, (int)log.nDefenderUnitNum52);

		byte[] src_loot = new byte[nLootArmyLen];
		// Loot begins right after both army blocks, at offset nAttackerUnitArmyLen +
		// nDefenderUnitArmyLen in the tail.
		System.Array.Copy(src_buff, nAttackerUnitArmyLen + nDefenderUnitArmyLen, src_loot, 0, nLootArmyLen);
		data.LootArray = DataConvert.ByteToStructArray<GAMECMD.LootUnit>(src_loot, (int)log.nLootNum53);

		return data;
	}
}

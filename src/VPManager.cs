/*
 * Client side of this mode's server traffic. Each request method sends a command through TcpMsger,
 * and its matching Rst method parses the reply bytes and updates try_num, max_stage,
 * total_star_num or the windows. Windows are refreshed by path through U3dCmn.SendMessage, so they
 * react only when open. now_stage is set by OpenVPSceneWin and reused when star replies and
 * refreshes arrive, so those replies fill the window for the last stage opened. Start requests the
 * status and the total stars.
 */
using System;
using UnityEngine;
using GAMECMD;

public class VPManager : MonoBehaviour
{
	private static VPManager mInst;

	public static uint LEVEL_MAX = 18;//十八关，版本限定，不能改成配置
    public static uint STAGE_MAX = 12;//十二章
	public const string VPDelpoyWin = "VP/VPDeployWin";
	
	public uint now_stage;
	public uint try_num;
	public uint max_stage = 1;
	public uint total_star_num;
	
	/// <summary>
	/// Returns the component already in the scene, or creates one on a GameObject that survives
	/// scene loads.
	/// </summary>
	public static VPManager Instance {
		get {
			if (mInst == null) {
				mInst = FindObjectOfType (typeof(VPManager)) as VPManager;
				if (mInst == null) {
					GameObject go = new GameObject ("VPManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<VPManager> ();
				}
			}
			return mInst;
		}
	}
	
	void Start ()
	{
		GetVPStatus ();
		GetTotalStar ();
	}
	
	void Update ()
	{
	
	}
	
	public void OpenVPSceneWin (uint stage)
	{
		now_stage = stage;
		GetVPLevelStar (stage, true);
	}
	
	//必须在服务器器连接成功之后，才可以发送，否则报错
	public void GetVPStatus ()
	{
		CTS_GAMECMD_GET_VICTOR_PATH_STATUS_T send_info;
		send_info.nCmd1 = 6;
		send_info.nGameCmd2 = 14001;
		TcpMsger.SendLogicData (send_info);
	}
	
	public void GetVPStatusRst (byte[] buff)
	{
		STC_GAMECMD_GET_VICTOR_PATH_STATUS_T recv_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_VICTOR_PATH_STATUS_T> (buff);
		if (recv_data.nRst1 == 0) {
			try_num = recv_data.nLeftNum2;
			max_stage = recv_data.nStage4;
			// A server stage of 0 counts as stage 1. Once the last level of a stage is reached,
			// the next stage opens too: stage 3 with level 18 gives max_stage 4, while stage 12
			// stays 12.
			if (max_stage == 0) {
				max_stage = 1;
			}
			if (recv_data.nLevel5 == LEVEL_MAX && max_stage < STAGE_MAX) {
				max_stage ++;
			}
		}
	}
	
	public void GetVPLevelStar (uint stage, bool show_loading)
	{
		CTS_GAMECMD_GET_VICTOR_PATH_STAR_T send_info;
		send_info.nCmd1 = 6;
		send_info.nGameCmd2 = 14002;
		send_info.nStage3 = stage;
		TcpMsger.SendLogicData (send_info);
		// Registers the reply command with the loading manager; RefreshVpStageData passes false to
		// refresh without it.
		if (show_loading) {
			LoadingManager.instance.AddLoadingCmd (14002);
		}
	}
	
	public void GetVPLevelStarRst (byte[] buff)
	{
		STC_GAMECMD_GET_VICTOR_PATH_STAR_T recv_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_VICTOR_PATH_STAR_T> (buff);
		if (recv_data.nRst1 == 0) {
			// The reply is the fixed structure followed by nNum3 VictorPathLevelStar records, so
			// the bytes past the structure's size are copied out and decoded.
			int size_base = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_VICTOR_PATH_STAR_T> ();
			int data_len = buff.Length - size_base;
			byte[] data_buff = new byte[data_len];
			Array.Copy (buff, size_base, data_buff, 0, data_len);
			VictorPathLevelStar[] level_star_array = DataConvert.ByteToStructArray<VictorPathLevelStar> (data_buff, recv_data.nNum3);
			// An open stage window is refreshed in place; otherwise one is opened and filled.
			GameObject stage_win = GameObject.Find ("VP/VPStageWin");
			if (stage_win != null) {
				stage_win.GetComponent<VPStageWin> ().InitialData (now_stage, level_star_array);
			} else {
				GameObject stage_obj = VPStageWin.OpenWindow ();
				if (stage_obj != null) {
					stage_obj.GetComponent<VPStageWin> ().InitialData (now_stage, level_star_array);
				}
			}
		}
	}
	
	public void GetTotalStar ()
	{
		CTS_GAMECMD_GET_VICTOR_PATH_TOTAL_STAR_T send_info;
		send_info.nCmd1 = 6;
		send_info.nGameCmd2 = 14004;
		TcpMsger.SendLogicData (send_info);
	}
	
	public void GetTotalStarRst (byte[] buff)
	{
		STC_GAMECMD_GET_VICTOR_PATH_TOTAL_STAR_T recv_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_VICTOR_PATH_TOTAL_STAR_T> (buff);
		if (recv_data.nRst1 == 0) {
			total_star_num = recv_data.nTotalStar2;
			U3dCmn.SendMessage ("VP/VPLaunchWin", "RefreshTotalStar", null);
		}
	}
	
	public void RefreshVpStageData ()
	{
		GetVPLevelStar (now_stage, false);
		GetTotalStar ();
	}
	
	public void StartCombat(uint stage, uint level, ArmyDeploy[] army_array)
	{
		CTS_GAMECMD_START_COMBAT_VICTORPATH_T send_info;
		send_info.nCmd1 = 6;
		send_info.nGameCmd2 = 12100;
		send_info.nStage3 = stage;
		send_info.nLevel4 = level;
		byte[] convert_data = DataConvert.StructArrayToByte<ArmyDeploy> (army_array);
		// nSize5 is the byte length of the serialized deployment that follows.
		send_info.nSize5 = convert_data.Length;
		send_info.nArmyData6 = convert_data;
		TcpMsger.SendLogicData (send_info);
		// The loading screen stays up until StartBattleRst reports an error or ComplexCombatLogRst
		// delivers the result.
		LoadingManager.instance.ShowLoading ();
	}

	public void StartBattleRst (byte[] buff)
	{
		STC_GAMECMD_START_COMBAT_VICTORPATH_T rst = DataConvert.ByteToStruct<STC_GAMECMD_START_COMBAT_VICTORPATH_T>( buff );
		if( rst.nRst1 != 0 )
		{
			LoadingManager.instance.HideLoading();
			// Only code -3 leads on to the reset-attempts window, through a confirmation popup.
			if( rst.nRst1 == -3 )
			{
				string str = U3dCmn.GetWarnErrTipFromMB( 218 );
				PopConfirmWin.instance.ShowPopWin(str, SureResetTryNum );
			}
		}else
		{
			// The guard is needed because try_num is unsigned and would wrap to its maximum below
			// zero.
			if (try_num > 0) {
				try_num--;
			}
			U3dCmn.SendMessage ("VP/VPLaunchWin", "RefreshTotalStar", null);
			NewbieQuestManager.Instance.FinishNewbieQuest( NewbieQuestManager.attack_victorpath_key );
			NewbieQuestManager.Instance.WhetherCompleteNowQuest();
		}
	}

	public void SureResetTryNum( GameObject obj )
	{
		OpenResetTryNumWin();
	}
	
	public void OpenResetTryNumWin ()
	{
		GameObject reset_win = UseItemWin.OpenWindow ();
		if (reset_win != null) {
			reset_win.GetComponent<UseItemWin> ().InitialVPData ();
		}
	}
	
	public void ComplexCombatLogRst (byte[] buff)
	{
		STC_GAMECMD_COMBAT_RESULT_VICTORPATH_T recv_data = DataConvert.ByteToStruct<STC_GAMECMD_COMBAT_RESULT_VICTORPATH_T> (buff);
		// The combat data starts after the fixed result structure, and nStar1 from that structure
		// sets how many stars the battle window shows.
		int size_base = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_COMBAT_RESULT_VICTORPATH_T> ();
		byte[] new_buff = new byte[buff.Length - size_base];
		Array.Copy (buff, size_base, new_buff, 0, new_buff.Length);
		CombatData combat_data = BattleManager.Instance.CombatDataConvert (new_buff);
		BattleManager.Instance.LaunchVPBattleWin (combat_data, recv_data.nStar1);
		LoadingManager.instance.HideLoading ();
	}
	
	public void ResetTryNum (byte buy_use)
	{
		CTS_GAMECMD_RESET_VICTOR_PATH_T send_info;
		send_info.nCmd1 = 6;
		send_info.nGameCmd2 = 14003;
		send_info.bUseDiamond3 = buy_use;
		TcpMsger.SendLogicData (send_info);
		LoadingManager.instance.AddLoadingCmd (14003);
	}
	
	public void ResetTryNumRst (byte[] buff)
	{
		STC_GAMECMD_RESET_VICTOR_PATH_T recv_data = DataConvert.ByteToStruct<STC_GAMECMD_RESET_VICTOR_PATH_T> (buff);
		if (recv_data.nRst1 == 0) {
			// Attempts reset to the configured AddNum. The reply then charges either the listed
			// items, read as nNum4 ItemUnit records after the structure, or nDiamond3 diamonds.
			try_num = CommonMB.VictorPath_Cfg.AddNum;
			if (recv_data.bUseDiamond2 == 0) {
				int size_base = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_RESET_VICTOR_PATH_T> ();
				int data_len = buff.Length - size_base;
				byte[] data_buff = new byte[data_len];
				Array.Copy (buff, size_base, data_buff, 0, data_len);
				ItemUnit[] item_list = DataConvert.ByteToStructArray<ItemUnit> (data_buff, (int)recv_data.nNum4);
				for (int i = 0; i < item_list.Length; i++) {
					ItemsManager.instance.SubItem (item_list [i].nExcelID1, item_list [i].nNum2);
				}
			} else {
				PlayerInfoManager.instance.SubDiamonds(recv_data.nDiamond3);
			}
			U3dCmn.ShowPromptWindow(true,U3dCmn.GetWarnErrTipFromMB(217));
			U3dCmn.SendMessage ("VP/VPStageWin", "RefreshStarData", null);
			U3dCmn.SendMessage ("VP/VPLaunchWin", "RefreshTotalStar", null);
		} else if (recv_data.nRst1 == -1) {
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(144));
		} else if (recv_data.nRst1 == -2) {
			U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(145));
		} else if (recv_data.nRst1 == -10) {
			string item_name = U3dCmn.GetItemInfo ((uint)CMNCMD.ItemExcelID.VP_RESET).Name;
			U3dCmn.ShowWarnWindow (string.Format (U3dCmn.GetWarnErrTipFromMB (146), item_name));
		}
		// Runs for every result, so the use-item window closes on success and failure alike.
		U3dCmn.SendMessage ("Items/UseItemWin", "DismissPanel", null);
	}
}

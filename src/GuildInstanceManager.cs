/*
 * Runs the client side of the guild instance challenge. Each request method fills a command
 * struct, sends it with TcpMsger and mostly registers its code with LoadingManager; a matching Rst
 * method decodes the reply. Replies that carry lists are a fixed header struct followed by an
 * array whose length is given in the header. left_num holds the tries left, and now_stage holds
 * the stage last started so that its combat log can be shown. Results reach the scene and stage
 * windows through direct calls or SendMessage.
 */
using UnityEngine;
using GAMECMD;

public class GuildInstanceManager : MonoBehaviour {

	private static GuildInstanceManager instance = new GuildInstanceManager();
	/// <summary>
	/// Tries left: set from the status reply and raised by one after each successful reset.
	/// </summary>
	public uint left_num;
	/// <summary>
	/// Written by StartCombat and read by ComplexCombatLogRst, which ties a combat result to the
	/// last stage started.
	/// </summary>
	private uint now_stage;

	private GuildInstanceManager()
	{
		
	}
	
	public static GuildInstanceManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenInstanceScene()
	{
		// The scene is opened before status is requested so that GetInstanceInfoRst can find it
		// and fill its stages.
		GuildInstanceScene.OpenWindow();
		GetInstanceInfo(true);
	}

	public void GetInstanceInfo(bool show_loading)
	{
		CTS_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T cmd;
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 14200;

		TcpMsger.SendLogicData<CTS_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T>(cmd);

		if(show_loading)
		{
			LoadingManager.instance.AddLoadingCmd(14200);
		}
	}

	public void GetInstanceInfoRst(byte[] buff)
	{
		STC_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T rst = DataConvert.ByteToStruct<STC_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T>(buff);

		// Only a zero result updates anything; any other result is dropped without a message.
		if(rst.nRst1 == 0)
		{
			left_num = rst.nLeftNum2;
			
			// The bytes after the fixed header hold nStageStatusNum4 stage records. For example, a
			// 12-byte header in a 60-byte buffer leaves 48 bytes for the array.
			int head_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ELITE_CHALLENGE_STATUS_T>();
			int body_size = buff.Length - head_size;
			byte[] body = new byte[body_size];
			System.Array.Copy(buff, head_size, body, 0, body_size);
			EliteChallengeStageStatus[] stage_data = DataConvert.ByteToStructArray<EliteChallengeStageStatus>(body, (int)rst.nStageStatusNum4);

			// The scene is found by name, so if it has been closed the data is dropped.
			GameObject guildinstance_scene = GameObject.Find("Guild/GuildInstanceScene");
			if(guildinstance_scene != null)
			{
				guildinstance_scene.GetComponent<GuildInstanceScene>().InitialData(stage_data);
			}
		}		
	}

	public void GetInstanceDetailInfo(uint stage)
	{
		CTS_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T cmd;
        cmd.nCmd1 = 6;
        cmd.nGameCmd2 = 14202;
		cmd.nStage3 = stage;

		TcpMsger.SendLogicData<CTS_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T>(cmd);

		LoadingManager.instance.AddLoadingCmd(14202);
	}
	
	public void GetInstanceDetailInfoRst(byte[] buff)
	{
		STC_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T rst = DataConvert.ByteToStruct<STC_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T>(buff);
		
		if(rst.nRst1 == 0)
		{
			
			int head_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ELITE_CHALLENGE_STAGE_INFO_T>();
			int body_size = buff.Length - head_size;
			byte[] body = new byte[body_size];
			System.Array.Copy(buff, head_size, body, 0, body_size);
			CombatArmyUnit[] army_data = DataConvert.ByteToStructArray<CombatArmyUnit>(body, (int)rst.nNumCombatArmyInfo3);

			// A new stage window opens for each successful reply and is given the stage number and
			// its enemy army.
			GameObject obj = GuildInstanceStageWin.OpenWindow();
			if(obj != null)
			{
				obj.GetComponent<GuildInstanceStageWin>().InitialArmy(rst.nStage2, army_data);
			}
		}		
	}

	public void StartCombat(uint stage, ArmyDeploy[] army_array)
	{
		// Stored before sending so that the combat log reply can be shown for this stage.
		now_stage = stage;
		CTS_GAMECMD_START_COMBAT_ELITECHALLENGE_T cmd;
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 12500;
		cmd.nStage3 = stage;
		// The deployed armies are packed into bytes, and nSize4 carries their length.
		byte[] buff = DataConvert.StructArrayToByte(army_array);
		cmd.nSize4 = buff.Length;
		cmd.nArmyData5 = buff;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_START_COMBAT_ELITECHALLENGE_T>(cmd);
		
		// The loading screen stays up until ComplexCombatLogRst, or a failed StartBattleRst, hides
		// it.
		LoadingManager.instance.ShowLoading();
	}
	
	public void StartBattleRst(byte[] buff)
	{
		STC_GAMECMD_START_COMBAT_ELITECHALLENGE_T rst = DataConvert.ByteToStruct<STC_GAMECMD_START_COMBAT_ELITECHALLENGE_T>(buff);
		// A zero result does nothing here, since the battle is shown when the combat log arrives.
		// On failure, -3 shows a fixed warning, and any other error refreshes the status without a
		// loading screen.
		if(rst.nRst1 != 0)
		{
			LoadingManager.instance.HideLoading();
			if(rst.nRst1 == -3)
			{
				U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(119));
			}
			else
			{
				Instance.GetInstanceInfo(false);
			}
		}	
	}

	public void ComplexCombatLogRst(byte[] buff)
	{
		STC_GAMECMD_COMBAT_RESULT_ELITECHALLENGE_T rst = DataConvert.ByteToStruct<STC_GAMECMD_COMBAT_RESULT_ELITECHALLENGE_T>(buff);
		
		// Everything after the header is the combat log, which BattleManager converts and plays
		// for now_stage.
		int head_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_COMBAT_RESULT_ELITECHALLENGE_T>();
		int body_size = buff.Length - head_size;
		byte[] log_data = new byte[body_size];
		System.Array.Copy(buff, head_size, log_data, 0, log_data.Length);
		
		CombatData combat_data = BattleManager.Instance.CombatDataConvert(log_data);
		BattleManager.Instance.LaunchGIBattleWin(combat_data, now_stage);
		LoadingManager.instance.HideLoading();
	}

	public void GetReward(uint stage)
	{
		CTS_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T cmd;
        cmd.nCmd1 = 6;
        cmd.nGameCmd2 = 14201;
		cmd.nStage3 = stage;
		TcpMsger.SendLogicData<CTS_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T>(cmd);		
		LoadingManager.instance.AddLoadingCmd(14201);
	}


	public void GetRewardRst(byte[] buff)
	{
		STC_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T rst = DataConvert.ByteToStruct<STC_GAMECMD_FETCH_ELITE_CHALLENGE_AWARD_T>(buff);
		
		if(rst.nRst1 == 0)
		{		

			// Marks the stage as fetched in the scene if it is open, then shows what was awarded.
			U3dCmn.SendMessage("Guild/GuildInstanceScene", "SetStageGotReard", rst.nStage2);


			GuildInstanceInfo info = U3dCmn.GetGuildInstanceInfo(rst.nStage2);
			// ItemStr is read as an item id and a count joined by '*', so "2001*5" becomes the
			// item's name followed by "*5". Any other shape shows no prompt.
			string[] name_split = info.ItemStr.Split(new char[]{'*'});
			if(name_split.Length == 2)
			{
				string name_value = U3dCmn.GetItemInfo(uint.Parse(name_split[0])).Name + "*" + uint.Parse(name_split[1]);
				string value = string.Format(U3dCmn.GetWarnErrTipFromMB(259), name_value);
				U3dCmn.ShowPromptWindow(true, value);
			}
		}		
	}

	public void AddChallengeTry()
	{
		CTS_GAMECMD_RESET_ELITE_CHALLENGE_T cmd;
        cmd.nCmd1 = 6;
        cmd.nGameCmd2 = 14203;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_RESET_ELITE_CHALLENGE_T>(cmd);		

		LoadingManager.instance.AddLoadingCmd(14203);
	}

	public void AddChallengeTryRst(byte[] buff)
	{
		STC_GAMECMD_RESET_ELITE_CHALLENGE_T rst = DataConvert.ByteToStruct<STC_GAMECMD_RESET_ELITE_CHALLENGE_T>(buff);
		
		// Success charges the reported diamonds and adds one try locally without asking again. -1
		// shows a warning, -10 opens the recharge prompt, and other codes do nothing.
		if(rst.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds(rst.nDiamond2);
			left_num++;
			U3dCmn.SendMessage("Guild/GuildInstanceStageWin", "RefreshTryNum", null);
		}
		else if(rst.nRst1 == -1)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(333));
		}
		else if(rst.nRst1 == -10)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}



}

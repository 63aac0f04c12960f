/*
 * Fills one defender slot of an alliance crystal cave and lets the player send troops to an empty
 * slot. InitialData shows the send button only for an empty slot in a cave the player's alliance
 * holds, and only while the player occupies no slot there. It then shows either the occupant's
 * portrait, name, force and crystals, or blanks. now_cave_info must be assigned before
 * InitialData, DefendArmy or CheckTroopsDetail run, since all three read it. DefendArmy hands the
 * cave ID and this slot's position to the deployment window.
 */
using UnityEngine;
using GAMECMD;

public class AllianceCaveDefenderItem : MonoBehaviour
{
	public UISprite head_icon;
	public UISprite force_icon;
	public UILabel name_label;
	public UILabel force_label;
	public UISprite crystal_icon;
	public UILabel crystal_label;
	
	public GameObject defend_btn;
	public GameObject text_bg;
	
	public GAMECMD.GlobalMine now_cave_info;
	private GAMECMD.GlobalMinePlayer now_player_info;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void InitialData(GAMECMD.GlobalMinePlayer data)
	{
		now_player_info = data;
		
		//空位、本联盟矿洞且自己未占领矿洞时显示发兵按钮
		if(data.nCharID1 != CommonData.player_online_info.AccountID && !AllianceCrystalManager.Instance.occupy_this_cave && (now_cave_info.nGuildID3 == CommonData.player_online_info.AllianceID) && data.nCharID1 == 0)
		{
			defend_btn.SetActive(true);
		}
		else
		{
			defend_btn.SetActive(false);
		}
		
		//部队有信息则设置头像、名称、战力、资源
		if(data.nCharID1 != 0)
		{
			text_bg.SetActive(true);
			force_icon.gameObject.SetActive(true);
			crystal_icon.gameObject.SetActive(true);
			
			head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.nHeadID4);
			name_label.text = DataConvert.BytesToStr(data.szName3);
			force_label.text = U3dCmn.GetNumStr(data.nArmyForce6);
			crystal_label.text = data.nAwardItemNum7.ToString();
		}
		else
		{
			text_bg.SetActive(false);
			force_icon.gameObject.SetActive(false);
			crystal_icon.gameObject.SetActive(false);
			
			head_icon.spriteName = U3dCmn.GetTransparentPic();
			name_label.text = string.Empty;
			force_label.text = string.Empty;
			crystal_label.text = string.Empty;
		}
	}
	
	public void DefendArmy()
	{
		// A player who already occupies a cave gets a warning text looked up by ID, and no
		// deployment window opens.
		if(AllianceCrystalManager.Instance.occupy_cave_id > 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(409));
            return;
		}
		
		GameObject deploy_obj = SoldierDeployWin.OpenWindow();
        if(deploy_obj != null)
        {
        	SoldierDeployWin deploy_comp = deploy_obj.GetComponent<SoldierDeployWin>();
            deploy_comp.InitialAllianceCrystalDefendData(now_cave_info.nID1,now_player_info.nPosition5,300);
        }
        // This is registered even when the window fails to open; StartDeployRst only clears the
        // static hook again.
        SoldierDeployWin.StartBattleCallBack = StartDeployRst;
	}

	void StartDeployRst()
	{
		SoldierDeployWin.StartBattleCallBack = null;
	}

	private void CheckTroopsDetail()
	{
		// Deploy details are requested only for an occupied slot, where nCharID1 is nonzero.
		if(now_player_info.nCharID1 > 0)
		{
			AllianceCrystalManager.Instance.GetDefenderDeploy(now_cave_info.nID1,now_player_info.nPosition5);
		}
	}
}

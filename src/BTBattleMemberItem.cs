/*
 * Shows one team member's row in the battle window: name, remaining army force, a captain marker
 * for the team's creator, and an attack button whose sprite and animation show whether the member
 * is challenging. The window fills the row through InitialData. It then calls StartBattleStatus or
 * EndBattleStatus on every row to change state, and both rebuild the visuals by passing now_data
 * back into InitialData. AttackLevel checks the row's attacking flag and BTManager's shared
 * instance and level status before it asks BTManager to attack.
 */
using UnityEngine;
using System;

public class BTBattleMemberItem : MonoBehaviour {
	public UILabel name_label;
	public UILabel force_label;
	public UISprite check_btn;
	public UISprite attack_btn;
	public UISprite captain_icon;
	public tk2dAnimatedSprite battle_anim;
	
	public GAMECMD.BuriedTreasureTeam now_data;
	
	/// <summary>
	/// Only InitialData sets this; it is true while now_data's status is challenging, and then
	/// AttackLevel opens the battle log instead of attacking.
	/// </summary>
	private bool attacking = false;
	
	void Start () {
		
	}
	
	void Update () {

	}
	
	public void InitialData(GAMECMD.BuriedTreasureTeam data)
	{
		now_data = data;
		name_label.text = DataConvert.BytesToStr(data.szName3);
		force_label.text = U3dCmn.GetNumStr(data.nLeftArmyForce8);
		
		if (data.nStatus6 == (int)GAMECMD.EM_TEAM_STATUS.EMTEAM_STATUS_CHALLENGING)
		{
			attacking = true;
			attack_btn.spriteName = "attack_bg";
			battle_anim.gameObject.SetActive(true);
			battle_anim.Play();
		}
		else
		{
			attacking = false;
			battle_anim.gameObject.SetActive(false);
			battle_anim.Stop();
			// Once the treasure instance reports success, rows that are not challenging show the
			// black attack sprite.
			if (BTManager.instance.bt_status.nInstanceStatus9 == (int)GAMECMD.EM_BuriedTreasureStatus.EMBURIEDTREASURE_STATUS_SUCCEED)
				attack_btn.spriteName = "bt_attack_btn_black";
			else
				attack_btn.spriteName = "bt_attack_btn";
		}
		if (data.nAccountID1 == BTManager.instance.bt_status.nCreatorID10)
			captain_icon.gameObject.SetActive(true);
		else
			captain_icon.gameObject.SetActive(false);
	}

	public void StartBattleStatus(UInt64 account_id)
	{
		// Only the row whose member started the battle reloads its record from BTManager and
		// forces challenging status. Every other row only greys its attack button and keeps its
		// now_data and attacking flag.
		if (now_data.nAccountID1 == account_id)
		{
			now_data = BTManager.instance.GetTeamMemberInfo(account_id);
			now_data.nStatus6 = (int)GAMECMD.EM_TEAM_STATUS.EMTEAM_STATUS_CHALLENGING;
			InitialData(now_data);
		}
		else
		{
			attack_btn.spriteName = "bt_attack_btn_black";
		}
	}
	
	public void EndBattleStatus()
	{
		now_data.nStatus6 = (int)GAMECMD.EM_TEAM_STATUS.EMTEAM_STATUS_REST; 
		InitialData(now_data);
	}
	
	/// <summary>
	/// The checks run in order. A challenging row opens the log. After that, nothing happens while
	/// the instance is still teaming or this member is challenging. A player who is not the creator
	/// gets warning 318. Nothing happens if the level was already challenged.
	/// </summary>
	public void AttackLevel()
	{
		if (attacking)
		{
			BTManager.instance.GetBattleLog();
			return;
		}
		if (BTManager.instance.bt_status.nInstanceStatus9 == (int)GAMECMD.EM_BuriedTreasureStatus.EMBURIEDTREASURE_STATUS_TEAMING)
			return;
		
		if (now_data.nStatus6 == (int)GAMECMD.EM_TEAM_STATUS.EMTEAM_STATUS_CHALLENGING)
			return;
		if (BTManager.instance.bt_status.nCreatorID10 != CommonData.player_online_info.AccountID)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(318));
			return;
		}
		if (BTManager.instance.level_status.nInstanceStatus3 == (int)GAMECMD.EM_LEVEL_STATUS.EMLEVEL_STATUS_CHALLENGED)
			return;
		BTManager.instance.AttackBT(now_data.nAccountID1);
	}
	
	public void CheckArmyInfo()
	{
		BTManager.instance.ReqArmyInfo(true, now_data.nAccountID1);
	}
}

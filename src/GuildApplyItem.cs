/*
 * One row in the guild join-request list, holding the applicant's event data. Its buttons send
 * accept or refuse for that account through GuildManager, or open the applicant's player card.
 */
using UnityEngine;

public class GuildApplyItem : MonoBehaviour
{
	public UISprite icon;
	public UILabel name_label;
	public UILabel level_label;
	public UILabel force_label;

	private ulong account_id;
	private GAMECMD.GuildJoinEvent now_apply_data;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void InitialData(GAMECMD.GuildJoinEvent apply_data)
	{
		account_id = apply_data.nAccountID1;
		icon.spriteName = U3dCmn.GetCharSmpIconName((int)apply_data.nHeadID5);
		now_apply_data = apply_data;
		name_label.text = DataConvert.BytesToStr(apply_data.szName3);
		level_label.text = apply_data.nLevel4.ToString();
		force_label.text = U3dCmn.GetNumStr(apply_data.nArmyForce6);
	}

	private void AgreeApply()
	{
		GuildManager.instance.AgreeJoinGuild(now_apply_data.nAccountID1);
	}

	private void RefuseApply()
	{
		GuildManager.instance.RefuseJoinGuild(now_apply_data.nAccountID1);
	}


	private void OpenPlayerInfoWin()
	{
		// account_id stays 0 until InitialData runs, so no card is opened for an unfilled row.
		if(account_id > 0)
		{
			PlayerInfoManager.instance.OpenPlayerCardWin(account_id, true);
		}
	}
}

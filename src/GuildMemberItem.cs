/*
 * Shows one guild member row: name, level, army force, contribution, a login-age message and a
 * post icon picked from the position code. The record is kept so that OpenGuildMemberWin can pass
 * the same data to a GuildMemberWin detail window.
 */
using UnityEngine;

public class GuildMemberItem : MonoBehaviour {

	public UISprite post_icon;
	public UILabel name_label;
	public UILabel level_label;
	public UILabel force_label;
	public UILabel login_label;
	public UILabel dev_label;
	
	private GAMECMD.GuildMemberUnit now_member_unit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(GAMECMD.GuildMemberUnit member_unit)
	{
		now_member_unit = member_unit;
	
		name_label.text = DataConvert.BytesToStr(member_unit.szName3);
		level_label.text = member_unit.nLevel6.ToString();
		force_label.text = U3dCmn.GetNumStr(member_unit.nArmyForce8);
		dev_label.text = member_unit.nDev5.ToString();
		
		// nLastLoginTime7 is read as seconds since the last login. It falls into one of four bands
		// (up to one day, up to one week, up to 30 days, beyond), and each band picks its own
		// message.
		int logo_time = (int)member_unit.nLastLoginTime7;		
		int SECOND_PER_DAY = 86400;		
		int SECOND_PER_WEEK = 604800;		
		int SECOND_PER_MONTH = 2592000; //30day;
		
		if( logo_time <= SECOND_PER_DAY )
		{
			login_label.text = U3dCmn.GetWarnErrTipFromMB(180);			
		}	
		else if( logo_time > SECOND_PER_DAY && logo_time <= SECOND_PER_WEEK )	
		{
			// Days are truncated: 200000 seconds gives 200000 / 86400 = 2.
			int day = logo_time / SECOND_PER_DAY;
			login_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(181), day );
		}	
		else if( logo_time > SECOND_PER_WEEK && logo_time <= SECOND_PER_MONTH )	
		{
			login_label.text = U3dCmn.GetWarnErrTipFromMB(182);
		}	
		else if( logo_time > SECOND_PER_MONTH )	
		{
			login_label.text = U3dCmn.GetWarnErrTipFromMB(183);
		}
		
		// Only positions 1, 2 and 4 set an icon; any other value leaves the sprite unchanged.
		if(member_unit.nPosition4 == 1)
		{
			post_icon.spriteName = "chief_icon";
		}
		else if(member_unit.nPosition4 == 2)
		{
			post_icon.spriteName = "deputy_icon";
		}
		else if(member_unit.nPosition4 == 4)
		{
			post_icon.spriteName = "member_icon";
		}
	}
	
	private void OpenGuildMemberWin()
	{
		GameObject win_obj = GuildMemberWin.OpenWindow();
		if (win_obj != null)
		{
			win_obj.GetComponent<GuildMemberWin>().InitialData(now_member_unit);
		}
	}	
}

/*
 * Detail window for one guild member. InitialData stores the record and raises a flag, and the
 * next Update runs RefreshData. RefreshData fills the labels, checks the member's post tab and
 * applies the viewer's own rights through RefreshUI. SavePost and SureSavePost turn the chosen tab
 * into an abdication or a SetPost request on GuildManager, with confirmation pops in between;
 * firing is also confirmed first. OpenWindow and DismissPanel pair up on CommonData's depth
 * counter.
 */
using UnityEngine;

public class GuildMemberWin : MonoBehaviour {

	public UILabel member_name_label;
	public UILabel dev_label;
	public UICheckbox chief_tab;
	public UICheckbox deputy_tab;
	public UICheckbox member_tab;
	public UIImageButton mail_btn;
	public UIImageButton fire_btn;
	
	public GameObject save_btn;
	public GameObject add_friend_btn;
	
	private GAMECMD.GuildMemberUnit now_member_unit;	
	
	private bool refresh = false;
	
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
		
		// Save stays hidden unless RefreshUI finds the viewer may abdicate or appoint deputies.
		save_btn.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// RefreshData runs once per InitialData call, on the next frame.
		if (refresh)
		{
			RefreshData();
			refresh = false;
		}	
	}
	
	public static GameObject OpenWindow()
	{
		//解决资源异常情况下，无法显示窗体。
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildMemberWin");
		if (win_obj != null)
		{		
			// The z depth taken here is handed back to CommonData.SubDepth in DismissPanel, so
			// each open must be matched by a dismiss.
			win_obj.transform.localPosition = new Vector3(0.0f, 0.0f, CommonData.GetDepth());		
		}
		return win_obj;		
	}
	
	private void DismissPanel()
	{		
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
	}
	
	public void InitialData(GAMECMD.GuildMemberUnit member_info)
	{
		now_member_unit = member_info;
		
		if (member_info.nAccountID1 == CommonData.player_online_info.AccountID)
		{
			add_friend_btn.SetActive(false);
		}
		else 
		{
			add_friend_btn.SetActive(true);
		}
		
		refresh = true;	
	}
	
	private void RefreshData()
	{	
		member_name_label.text = DataConvert.BytesToStr(now_member_unit.szName3);
		dev_label.text = now_member_unit.nDev5.ToString();
        
		if (now_member_unit.nPosition4 == 1)
		{
			chief_tab.isChecked = true;
		}
		else if (now_member_unit.nPosition4 == 2)
		{
			deputy_tab.isChecked = true;
		}
		else if (now_member_unit.nPosition4 == 4)
		{
			member_tab.isChecked = true;
		}
        
		// Rights come from the viewer's own position, nSelfPosition13, not from the member being
		// shown.
		GuildRight my_guild_right = U3dCmn.GetGuildRight(GuildManager.instance.my_guild_info.nSelfPosition13);
		RefreshUI(my_guild_right);
	}
	
	public void RefreshUI(GuildRight right)
	{
		if (right.Abdicate == 0)
		{
			chief_tab.GetComponent<Collider>().enabled = false;
			save_btn.SetActive(false);
		}
		else
		{
			save_btn.SetActive(true);
		}
		
		// This branch can show the save button again even when the Abdicate check above hid it.
		if (right.AppointDeputy == 0)
		{
			deputy_tab.GetComponent<Collider>().enabled = false;
			member_tab.GetComponent<Collider>().enabled = false;
		}
		else
		{
			save_btn.SetActive(true);
		}
        
		// When viewing yourself, save is hidden and mail is disabled whatever the rights allow.
		if( now_member_unit.nAccountID1 == CommonData.player_online_info.AccountID )
		{
			save_btn.SetActive(false);
			mail_btn.GetComponent<Collider>().enabled = false;
			mail_btn.target.spriteName = "button_disable";
		}
        
		// Fire stays enabled only with the Fire right and an own position number lower than the
		// member's. For example, viewer 2 and member 4 passes, but viewer 2 and member 2 does not.
		if ((right.Fire == 1) && (GuildManager.instance.my_guild_info.nSelfPosition13 < now_member_unit.nPosition4))
		{
			return;
		}
		
		fire_btn.GetComponent<Collider>().enabled = false;
		fire_btn.target.spriteName = "button_disable";
	}
	
	public void WriteEmail()
	{
		GameObject win_obj = WriteMessageWin.OpenWindow();
		if( win_obj != null )
		{
			UIInput mail_input = win_obj.GetComponent<WriteMessageWin>().recv_input;
			mail_input.text = DataConvert.BytesToStr( now_member_unit.szName3);
			mail_input.enabled = false;
		}
	}
	
	public void SavePost()
	{
		// The chief tab skips this first confirmation, because SureSavePost shows its own
		// abdication confirmation (message 190). Without the Abdicate right, that path does
		// nothing.
		if (chief_tab.isChecked)
		{
			SureSavePost(null);
		}
		else
		{
			string warn_err_tip = U3dCmn.GetWarnErrTipFromMB(192);
			PopConfirmWin.instance.ShowPopWin(warn_err_tip, SureSavePost);	
		}
	}	
	
	public void SureSavePost(GameObject obj)
	{
		GuildRight my_guild_right = U3dCmn.GetGuildRight(GuildManager.instance.my_guild_info.nSelfPosition13);
		
		if (chief_tab.isChecked)
		{
			if (my_guild_right.Abdicate == 1)
			{
				string warn_err_tip = U3dCmn.GetWarnErrTipFromMB(190);
				PopConfirmWin.instance.ShowPopWin(warn_err_tip, AbdicateChief);
			}
		}
		else if (deputy_tab.isChecked)
		{
			// Picking the post the member already holds just closes the window and sends no
			// request.
			if (now_member_unit.nPosition4 == 2)
			{
				DismissPanel();
			}
			else 
			{
				SetPost(now_member_unit.nAccountID1, 2);
			}
		}
		else if (member_tab.isChecked)
		{
			if (now_member_unit.nPosition4 == 4)
			{
				DismissPanel();
			}
			else 
			{
				SetPost(now_member_unit.nAccountID1, 4);
			}
		}
	}
	
	private void AbdicateChief(GameObject obj)
	{
		GuildManager.instance.AbdicateChief(now_member_unit.szName3);
	}
	
	private void SetPost(ulong member_id, uint post)
	{
		GuildManager.instance.SetPost(member_id, post);
	}	
	
	private void FireFromGuild()
	{
		string warn_err_tip = U3dCmn.GetWarnErrTipFromMB(191);
		PopConfirmWin.instance.ShowPopWin(warn_err_tip, SureFireFromGuild);		
	}	
	
	private void SureFireFromGuild(GameObject obj)
	{
		GuildManager.instance.FireFromGuild(now_member_unit.nAccountID1);
	}
	
	private void AddFriend()
	{
		SNSWin.account_id = now_member_unit.nAccountID1;
		SNSWin.OpenWindow();
	}
}

/*
 * Card window for one guild, filled from a GAMECMD.GuildCard by InitialData. The stored card then
 * drives the join or cancel button and the mail-to-leader action. Players who already belong to an
 * alliance see only the mail button.
 */
using UnityEngine;

public class GuildCardWin : MonoBehaviour
{
	public UILabel guild_name_label;
	public UILabel rank_label;
	public UILabel num_label;
	public UILabel force_label;
	public UILabel leader_label;
	public UILabel level_label;
	public UILabel intro_label;
	public UILabel operate_label;
	public GameObject mail_btn;
	public GameObject operate_btn;

	private GAMECMD.GuildCard now_card;

	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}

		// A player already in an alliance cannot apply, so the operate button is hidden and the
		// mail button is moved to x = 0 to take its place.
		if(CommonData.player_online_info.AllianceID > 0)
		{
			operate_btn.SetActive(false);
			mail_btn.transform.localPosition = new Vector3(0, mail_btn.transform.localPosition.y, mail_btn.transform.localPosition.z);
		}
	}

	void Start()
	{
	
	}

	void Update()
	{
	}

	public static GameObject OpenWindow()
	{	
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/GuildCardWin");
		if(prefab != null)
		{
			prefab.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		
		return prefab;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(GAMECMD.GuildCard guild_card)
	{
		now_card = guild_card;
		// bApplyJoin12 of 1 means an application is pending and shows the cancel text; 0 shows the
		// apply text; any other value leaves the label unchanged.
		if(guild_card.bApplyJoin12 == 1)
		{
			operate_label.text = U3dCmn.GetWarnErrTipFromMB(178);
		}
		else if(guild_card.bApplyJoin12 == 0)
		{
			operate_label.text = U3dCmn.GetWarnErrTipFromMB(177);
		}
		rank_label.text = guild_card.nRank7.ToString();
		guild_name_label.text = DataConvert.BytesToStr(guild_card.szGuildName3);
		num_label.text = guild_card.nMemberNum10 + "/" + guild_card.nMaxMemberNum11;
		force_label.text = U3dCmn.GetNumStr(guild_card.nArmyForce8);
		leader_label.text = DataConvert.BytesToStr(guild_card.szLeaderName6);
		level_label.text = guild_card.nLevel9.ToString();
		intro_label.text = DataConvert.BytesToStr(guild_card.Initro14);
	}

	public void OperateGuild()
	{
		// Uses the same flag as InitialData, so the button sends whichever request its label
		// shows.
		if(now_card.bApplyJoin12 == 1)
		{
			GuildManager.instance.CancelApplyJoinGuild(now_card.nGuildID1);
		}
		else if(now_card.bApplyJoin12 == 0)
		{
			GuildManager.instance.ApplyJoinGuild(now_card.nGuildID1);
		}
	}

	public void ContactLeader()
	{
		GameObject write_win = WriteMessageWin.OpenWindow();
		if(write_win != null)
		{
			UIInput recv_input = write_win.GetComponent<WriteMessageWin>().recv_input;
			recv_input.text = DataConvert.BytesToStr(now_card.szLeaderName6);
			// The recipient is fixed to the leader by disabling the input after setting it.
			recv_input.enabled = false;
		}
	}
}

/*
 * Drives the guild window, which has four tabs: guild details, members, guild events and the list
 * of guilds. OpenWindow builds the prefab and sets initial_ui, and the next Update draws the
 * checked tab. By then Start has built three pools of item_num_max hidden rows, one for each list
 * tab. Tab and page handlers either redraw from lists GuildManager already holds or send a page
 * request through GuildManager. InitialData draws event_list and guild_list as they stand at that
 * moment. The 1-based page index is the static now_page_num, reset to 1 on opening and on every
 * tab change, and each request sends it minus one.
 */
using UnityEngine;
using CMNCMD;

public class GuildInfoWin : MonoBehaviour {

	public UILabel guild_name_label;
	public UILabel leader_label;
	public UILabel member_label;
	public UILabel rank_label;
	public UILabel force_label;
	public UILabel level_label;
	public UILabel intro_label;
	public GameObject modify_intro_btn;

	public UICheckbox guild_info_tab;

	public GameObject apply_btn;
	public GameObject apply_prompt_icon;

	public GameObject comment_prompt_icon;

	public GameObject war_prompt_icon;

	public GameObject gift_prompt_icon;

	public UICheckbox member_tab;
	public UIDraggablePanel member_panel;
	public UIGrid member_grid;
	public GameObject member_item;
	/// <summary>
	/// Pool of member rows built in Start; InitialData turns on as many as the current page needs
	/// and hides the rest.
	/// </summary>
	private GameObject[] member_item_array;

	public UICheckbox event_tab;
	public UIDraggablePanel event_panel;
	public UIGrid event_grid;
	public GameObject event_item;
	private GameObject[] guild_event_array;

	public GameObject quit_guild_btn;
	public GameObject dismiss_guild_btn;

	public UICheckbox all_tab;
	public UICheckbox combat_tab;
	public UICheckbox donate_tab;
	public UICheckbox challenge_tab;
	public UICheckbox other_tab;

	public UICheckbox guild_list_tab;
	public UIDraggablePanel guild_list_panel;
	public UIGrid guild_list_grid;
	public GameObject guild_item;
	private GameObject[] guild_item_array;

	public GameObject turn_page_obj;
	public UILabel page_num;

	/// <summary>
	/// 1-based page index, static so every instance shares it; each request turns it into a 0-based
	/// index by subtracting one.
	/// </summary>
	public static int now_page_num;

	/// <summary>
	/// Set by OpenWindow and consumed by the next Update, so the first draw comes after Start has
	/// created the row pools.
	/// </summary>
	bool initial_ui = false;

	void Awake()
	{
		// Scales the window for phone or tablet layouts; any other device type keeps the prefab
		// scale.
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			base.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			base.transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
		// Each pool holds item_num_max inactive rows named item00, item01 and so on, created once
		// and reused for every page.
		guild_item_array = new GameObject[GuildManager.instance.item_num_max];
		for(int i = 0;i < GuildManager.instance.item_num_max;i++)
		{
			GameObject obj = NGUITools.AddChild(guild_list_grid.gameObject,guild_item);
			obj.name = string.Format("item{0:D2}",i);
			obj.SetActive(false);
			guild_item_array[i] = obj;
		}
		
		member_item_array = new GameObject[GuildManager.instance.item_num_max];
		for(int i = 0;i < GuildManager.instance.item_num_max;i++)
		{
			GameObject obj = NGUITools.AddChild(member_grid.gameObject,member_item);
			obj.name = string.Format("item{0:D2}",i);
			obj.SetActive(false);
			member_item_array[i] = obj;
		}

		guild_event_array = new GameObject[GuildManager.instance.item_num_max];
		for (int i = 0; i < GuildManager.instance.item_num_max; i++)
		{
			GameObject obj = NGUITools.AddChild(event_grid.gameObject, event_item);
			obj.name = string.Format("item{0:D2}", i);
			obj.SetActive(false);
			guild_event_array[i] = obj;
		}

		now_page_num = 1;
	}

	void Update()
	{
		// Runs once after OpenWindow: draws the checked tab with the scroll reset, then sets the
		// war and gift badges from whatever status GuildManager holds at that frame.
		if(initial_ui)
		{
			InitialData(true);
			now_page_num = 1;
			initial_ui = false;

			RefreshWarSituationPrompt();
			RefreshGiftPrompt();
		}
	}

	public static GameObject OpenWindow()
	{
		// Places the window at the next depth and asks for war and gift status; the badges drawn
		// on the first Update use whatever status has arrived by then.
		GameObject obj = U3dCmn.GetObjFromPrefab("Guild/GuildInfoWin");
		if(obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			obj.GetComponent<GuildInfoWin>().initial_ui = true;

			GuildManager.instance.GetWarSituationStatus();
			GuildManager.instance.GetGiftStatus();
		}
		return obj;
	}

	void DismissPanel()
	{
		// Gives back the depth taken in OpenWindow before destroying the window.
		CommonData.SubDepth(base.transform.localPosition.z);
		Destroy(gameObject);
	}

	void ChangePanel() //切換帮派信息頁面
	{
		// Any tab switch starts again at page 1.
		now_page_num = 1;

		if(event_tab.isChecked)
		{
            if (all_tab.isChecked)
            {
                // 15 is the sum of the four single-category values used by the other event tabs
                // (2, 1, 4 and 8) and is sent for the all tab.
                uint type = 15;
                GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
            }
            else
            {
                // If another event sub-tab was left checked, the all tab is selected here instead
                // of a request being sent.
                all_tab.isChecked = true;
            }
			
			// Quit is hidden here; InitialData for the event tab later shows either quit or
			// dismiss, depending on the player's position.
			quit_guild_btn.SetActive(false);
		}
		else if(guild_list_tab.isChecked)
		{
			GuildManager.instance.ReqGuildList((uint)(now_page_num - 1), (uint)GuildManager.instance.item_num_max, true);
		}
		else
		{
			// The details and member tabs need no request, because they redraw from data
			// GuildManager already holds.
			InitialData(true);
		}
	}

    /// <summary>
    /// Maps the checked event sub-tab to its type value and requests page 1 of that type; if no
    /// sub-tab is checked, nothing is sent.
    /// </summary>
    void ChangeEventPanel() //頁簽大類
    {
        now_page_num = 1;
        if (all_tab.isChecked)
        {
            uint type = 15;//全部
            GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
        }
        else if (combat_tab.isChecked)
        {
            uint type = 2; //戰鬥
            GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
        }
        else if (donate_tab.isChecked)
        {
            uint type = 1; //捐獻
            GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
        }
        else if (challenge_tab.isChecked)
        {
            uint type = 4;//挑戰
            GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
        }
        else if (other_tab.isChecked)
        {
            uint type = 8;//其他
            GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
        }

    }

	/// <summary>
	/// Redraws the first checked main tab, in the order details, members, events, guild list, from
	/// GuildManager's current data. reset also scrolls that tab's list back to its start.
	/// </summary>
	void InitialData(bool reset)
	{
		if(guild_info_tab.isChecked)
		{
			RefreshCommentWarn();
			RefreshWarSituationPrompt();

			guild_name_label.text = DataConvert.BytesToStr(GuildManager.instance.my_guild_info.szGuildName3);
			leader_label.text = DataConvert.BytesToStr(GuildManager.instance.my_guild_info.szLeaderName6);
			member_label.text = GuildManager.instance.my_guild_info.nMemberNum10 + "/" + GuildManager.instance.my_guild_info.nMemberMaxNum11;
			rank_label.text = GuildManager.instance.my_guild_info.nRank8.ToString();
			force_label.text = U3dCmn.GetNumStr(GuildManager.instance.my_guild_info.nArmyForce9);
			level_label.text = GuildManager.instance.my_guild_info.nLevel12.ToString();
			intro_label.text = DataConvert.BytesToStr(GuildManager.instance.my_guild_info.szIntro16);
			
			turn_page_obj.SetActive(false);
			
			// Rights come from the player's guild position; a flag of 1 shows the button, and any
			// other value hides it.
			GuildRight right = U3dCmn.GetGuildRight(GuildManager.instance.my_guild_info.nSelfPosition13);
			if(right.AgreeApply == 1)
			{
				apply_btn.SetActive(true);
				// The apply badge shows only while there are pending applications.
				if(GuildManager.instance.apply_list.Count > 0)
				{
					apply_prompt_icon.SetActive(true);
				}
				else
				{
					apply_prompt_icon.SetActive(false);
				}
			}
			else
			{
				apply_btn.SetActive(false);
				apply_prompt_icon.SetActive(false);
			}
			if(right.ModifyIntro == 1)
			{
				modify_intro_btn.SetActive(true);
			}
			else
			{
				modify_intro_btn.SetActive(false);
			}

			RefreshGiftPrompt();
		}
		else if(member_tab.isChecked)
		{
			// Members are paged locally over the whole member_list. With item_num_max 10 and 23
			// members, page 3 gives start 20 and end min(30, 23) = 23, so rows 0 to 2 are filled
			// and rows 3 to 9 are hidden.
			int item_index = 0;
			int item_num = GuildManager.instance.member_list.Count;
			int item_start = (now_page_num - 1) * GuildManager.instance.item_num_max;
			int item_end = (item_start + GuildManager.instance.item_num_max) > item_num ? item_num : item_start + GuildManager.instance.item_num_max;
			for(int i = item_start;i < item_end;i++)
			{
				GAMECMD.GuildMemberUnit info = GuildManager.instance.member_list[i];
				member_item_array[item_index].SetActive(true);
				member_item_array[item_index].GetComponent<GuildMemberItem>().InitialData(info);
				item_index++;
			}
			// Remaining pool rows are hidden.
			for (; item_index < member_item_array.Length; item_index++)
			{
				member_item_array[item_index].SetActive(false);
			}
			int page_num = U3dCmn.GetPageNum(item_num, GuildManager.instance.item_num_max);
			this.page_num.text = now_page_num + "/" + page_num;
			member_grid.Reposition();
			if (reset)
				member_panel.ResetPosition();
			turn_page_obj.SetActive(true);
		}
		else if (event_tab.isChecked)   //帮会事件
		{
			// Unlike members, events are not sliced here: every entry of event_list is drawn from
			// row 0. The page count uses guild_event_max rather than the list length.
			int item_index = 0;
			for(; item_index < GuildManager.instance.event_list.Count; item_index++)
			{
				GAMECMD.GuildEvent info = GuildManager.instance.event_list[item_index];
				guild_event_array[item_index].SetActive(true);
				guild_event_array[item_index].GetComponent<GuildEventItem>().InitialData(info);
			}
			for (; item_index < guild_event_array.Length; item_index++)
			{
				guild_event_array[item_index].SetActive(false);
			}
			int page_num = U3dCmn.GetPageNum((int)GuildManager.instance.guild_event_max, GuildManager.instance.item_num_max);
			this.page_num.text = now_page_num + "/" + page_num;
			event_grid.Reposition();
			if (reset)
				event_panel.ResetPosition();
			turn_page_obj.SetActive(true);

			// Position 1 is marked as the leader, who gets the dismiss button; every other
			// position gets quit.
			if (GuildManager.instance.my_guild_info.nSelfPosition13 == 1) //盟主
			{
				dismiss_guild_btn.SetActive(true);
				quit_guild_btn.SetActive(false);
			}
			else
			{
				dismiss_guild_btn.SetActive(false);
				quit_guild_btn.SetActive(true);
			}
		}
		else if(guild_list_tab.isChecked)
		{
			// As with events, all of guild_list is drawn, and the page count comes from
			// guild_num_max.
			int item_index = 0;
			for(; item_index < GuildManager.instance.guild_list.Count;item_index++)
			{
				GAMECMD.GuildSmpInfo info = GuildManager.instance.guild_list[item_index];
				guild_item_array[item_index].SetActive(true);
				guild_item_array[item_index].GetComponent<GuildItem>().InitialData(info);
			}
			for (; item_index < guild_item_array.Length; item_index++)
			{
				guild_item_array[item_index].SetActive(false);
			}
			int page_num = U3dCmn.GetPageNum((int)GuildManager.instance.guild_num_max, GuildManager.instance.item_num_max);
			this.page_num.text = now_page_num + "/" + page_num;
			guild_list_grid.Reposition();
			if (reset)
				guild_list_panel.ResetPosition();
			turn_page_obj.SetActive(true);
		}
	}

	void OpenGuildApplyWin()
	{
		// The badge is cleared as soon as the applications are opened.
		apply_prompt_icon.SetActive(false);
		GuildManager.instance.ShowApplyData(true);
	}



	void NextPage()
	{
		// Moves forward only while below the last page. Guild list and event pages are requested
		// again, while member pages are redrawn locally.
		if(guild_list_tab.isChecked)
		{
			if(now_page_num < U3dCmn.GetPageNum((int)GuildManager.instance.guild_num_max,GuildManager.instance.item_num_max))
			{
				now_page_num++;
				GuildManager.instance.ReqGuildList((uint)(now_page_num - 1) , (uint)GuildManager.instance.item_num_max, true);
			}
		}
		else if(member_tab.isChecked)
		{
			if(now_page_num < U3dCmn.GetPageNum(GuildManager.instance.member_list.Count,GuildManager.instance.item_num_max))
			{
				now_page_num++;
				InitialData(true);
			}
		}
		else if (event_tab.isChecked)
		{
            if (now_page_num < U3dCmn.GetPageNum((int)GuildManager.instance.guild_event_max, GuildManager.instance.item_num_max))
            {
                now_page_num++;
                // type stays 0 if no event sub-tab is checked.
                uint type = 0;
                if (all_tab.isChecked)
                {
                    type = 15;
                }
                else if (combat_tab.isChecked)
                {
                    type = 2; //戰鬥
                }
                else if (donate_tab.isChecked)
                {
                    type = 1; //捐獻
                }
                else if (challenge_tab.isChecked)
                {
                    type = 4;//挑戰
                }
                else if (other_tab.isChecked)
                {
                    type = 8;//其他
                }
                GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
            }
        }
	}

	void PrevPage()
	{
		if(guild_list_tab.isChecked)
		{
			// Stops at page 1, so the 0-based offset sent never goes below zero.
			if(now_page_num > 1)
			{
				now_page_num--;
				GuildManager.instance.ReqGuildList((uint)(now_page_num - 1), (uint)GuildManager.instance.item_num_max, true);
			}
		}
		else if(member_tab.isChecked)
		{
			if(now_page_num > 1)
			{
				now_page_num--;
				InitialData(true);
			}
		}
		else if (event_tab.isChecked)
		{
			if(now_page_num > 1)
			{	
                now_page_num--;
                uint type = 0;
                if (all_tab.isChecked)
                {
                    type = 15;
                }
                else if (combat_tab.isChecked)
                {
                    type = 2; //戰鬥
                }
                else if (donate_tab.isChecked)
                {
                    type = 1; //捐獻
                }
                else if (challenge_tab.isChecked)
                {
                    type = 4;//挑戰
                }
                else if (other_tab.isChecked)
                {
                    type = 8;//其他
                }
                GuildManager.instance.ReqGuildEvent(type, (uint)((now_page_num - 1)), (uint)GuildManager.instance.item_num_max, true);
			}			
		}
	}

	void QuitGuild()
	{
		GuildManager.instance.QuitGuild();
	}

	void DismissGuild()
	{
		GuildManager.instance.DismissGuild();
	}

	void WriteGuilldMail()
	{
		// Opens the special mail window in guild mode, with a fixed title the player cannot edit.
		GameObject mail_obj = WriteSpecialMessageWin.OpenWindow();
		if(mail_obj != null)
		{
			mail_obj.GetComponent<WriteSpecialMessageWin>().mail_type = WriteSpecialMessageWin.SpecialMailType.GUILD;
			mail_obj.GetComponent<WriteSpecialMessageWin>().title_input.text = "Alliance Members";
			mail_obj.GetComponent<WriteSpecialMessageWin>().title_input.enabled = false;
		}
	}

	void ModifyIntro()
	{
		GameObject obj = GuildIntroWin.OpenWindow();
		if(obj != null)
		{
			// Passes in the current intro so the editor starts from it.
			obj.GetComponent<GuildIntroWin>().InitialData(DataConvert.BytesToStr(GuildManager.instance.my_guild_info.szIntro16));
		}
	}

	void OpenDonateWin()
	{
		GuildManager.instance.ReqGuildTechInfo(true);
	}

	void OpenGuildWar()
	{
		GuildInstanceManager.Instance.OpenInstanceScene();
	}

	void OpenAllianceHelp()
	{
		// The static flag is set before the settings window opens, so it is already in place when
		// that window starts.
		SettingWin.OpenHelpAlliance = true;
		SettingWin.OpenWindow();
	}


	public void OpenCommentWin()
	{
		GuildCommentWin.OpenWindow();
		comment_prompt_icon.SetActive(false);
	}
	
	public void RefreshCommentWarn()
	{
		// Compares the last comment id saved in PlayerPrefs (0 if none was saved) with the highest
		// id GuildManager knows. For example, saved 40 and max 42 turns the badge on.
		uint last_id = (uint)PlayerPrefs.GetInt("GuildCommentID", 0);
		if(last_id < GuildManager.instance.comment_max_id)
		{
			comment_prompt_icon.SetActive(true);
		}
		else
		{
			comment_prompt_icon.SetActive(false);
		}
	}

	public void RefreshWarSituationPrompt()
	{
		if(GuildManager.instance.war_situation)
		{
			war_prompt_icon.SetActive(true);
		}
		else
		{
			war_prompt_icon.SetActive(false);
		}
	}

	public void RefreshGiftPrompt()
	{
		if(GuildManager.instance.gift_claim)
		{
			gift_prompt_icon.SetActive(true);
		}
		else
		{
			gift_prompt_icon.SetActive(false);
		}
	}

	public void OpenWarSituationWin()
	{
		GuildManager.instance.GetAllianceWarSitutation();
	}

	public void OpenAllianceGiftWin()
	{
		GuildManager.instance.GetGiftList(true);
	}

}

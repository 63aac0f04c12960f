/*
 * Shows one mail or announcement in a detail panel: it fills the labels from byte-array fields and
 * picks which of the reply, delete and add-friend objects are visible from the mail's nType3 and
 * nFlag4 values. RevealPanel stores the mail in now_unit, and DeleteMail, ReplyMail and AddFriend
 * then act on that stored mail. An attached reward string in szExtData16 is parsed by
 * InitialAwardUI or InitialLootUnitUI into a five-column grid of icons under award_obj, placed
 * below the content text. ClosePanel hides the panel, clears the static
 * MessageWin.ShowMailDeatialPanel flag and has message_win reload its data.
 */
using UnityEngine;

public class MailDetailPanel : MonoBehaviour
{
	public MessageWin		message_win;
	
	public GameObject		personal_mail_panel;
	public GameObject		sys_panel;
	public GameObject		announce_panel;
	public GameObject		mail_detail_panel;
	
	public UILabel			title_label;
	public UILabel			from_label;
	public UILabel			date_label;
	public UILabel			content_label;
	
	public GameObject		award_obj;
	public GameObject		award_item;
	
	public GameObject		reply_obj;
	public GameObject		delete_obj;
	public GameObject		add_friend_obj;
	
	public GameObject		turn_page_obj;
	public GameObject       turn_mail_obj;
	/// <summary>
	/// The mail last passed to RevealPanel; RevealAnnouncePanel does not change it, so it still
	/// holds the previous mail after an announcement is shown.
	/// </summary>
	GAMECMD.MailUnit		now_unit;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void RevealPanel(GAMECMD.MailUnit mail_unit)
	{
		now_unit = mail_unit;
		
		// The panel is reused between mails, so award and delete visibility are reset here before
		// the type branches override them.
		award_obj.SetActive(false);
		delete_obj.SetActive(true);
		
		MessageWin.ShowMailDeatialPanel = true;
		mail_detail_panel.gameObject.SetActive(true);
		mail_detail_panel.GetComponent<UITweener>().Play(true);
		
		turn_page_obj.SetActive(false);
        turn_mail_obj.SetActive(false);

		// For nType3 4, the sender is text 101 placed into format 100. Reply shows only when
		// nFlag4 is 4. nFlag4 3 also hides delete. Add-friend ends hidden in every case because of
		// the unconditional call at the end of the branch.
		if (mail_unit.nType3 == 4)
		{
			sys_panel.gameObject.SetActive(false);
			from_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(100),U3dCmn.GetWarnErrTipFromMB(101));
			if(mail_unit.nFlag4!= 4)
			{
				reply_obj.SetActive(false);
			}
			else
			{
				reply_obj.SetActive(true);
				add_friend_obj.SetActive(false);
			}				
			if(mail_unit.nFlag4== 3)
			{
				delete_obj.SetActive(false);
				add_friend_obj.SetActive(false);
			}
			add_friend_obj.SetActive(false);
		}
		else if (mail_unit.nType3 == 1 || mail_unit.nType3 == 2)
		{
			reply_obj.SetActive(true);

            string guild_name = DataConvert.BytesToStr(mail_unit.szGuildName10);
			personal_mail_panel.gameObject.SetActive(false);
			if (guild_name == string.Empty)
			{
                from_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(100), DataConvert.BytesToStr(mail_unit.szSender8));
			}
			else
			{
                from_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(100), DataConvert.BytesToStr(mail_unit.szSender8) + "(" + guild_name + ")");
			}
			
			add_friend_obj.SetActive(true);
		}
		
		title_label.text = DataConvert.BytesToStr(mail_unit.szTitle12);
		
		date_label.text = DataConvert.TimeIntToStr(mail_unit.nTime6);
		
		content_label.text = DataConvert.BytesToStr(mail_unit.szText14);

		// Old reward icons are removed first. award_obj stays inactive unless one of the builders
		// below runs, because each builder activates it.
		U3dCmn.DeleteChildObj(award_obj);
		
		// nFlag4 3 reads szExtData16 in the award format and nFlag4 5 in the loot format. The loot
		// case also hides add-friend, overriding the player-mail branch.
		if (mail_unit.nFlag4 == 3)
		{
			InitialAwardUI(DataConvert.BytesToStr(mail_unit.szExtData16));
		}
        if (mail_unit.nFlag4 == 5)
        {
            InitialLootUnitUI(DataConvert.BytesToStr(mail_unit.szExtData16));
            add_friend_obj.SetActive(false);
        }
	}
	
	
	/// <summary>
	/// An announcement uses the same sender text as a type-4 mail and hides reply, delete,
	/// add-friend and the award area, so nothing on the panel can act on it.
	/// </summary>
	public void RevealAnnouncePanel(GAMECMD.Web_Notification_T mail_unit)
	{
		MessageWin.ShowMailDeatialPanel = true;
		mail_detail_panel.gameObject.SetActive(true);
		mail_detail_panel.GetComponent<UITweener>().Play(true);
		
		turn_page_obj.SetActive(false);
        turn_mail_obj.SetActive(false);
		
		announce_panel.gameObject.SetActive(false);
		from_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(100), U3dCmn.GetWarnErrTipFromMB(101));
		
		title_label.text = DataConvert.BytesToStr(mail_unit.pszTitle5);
		
		date_label.text = DataConvert.TimeIntToStr(mail_unit.nTime3);
		
		content_label.text = DataConvert.BytesToStr(mail_unit.pszContent7);
		
		reply_obj.SetActive(false);
		delete_obj.SetActive(false);
		add_friend_obj.SetActive(false);
		
		award_obj.SetActive(false);
	}
	
	void ClosePanel()
	{
		MessageWin.ShowMailDeatialPanel = false;
		// The tween is reset before hiding so the next Play(true) in a Reveal method starts from
		// its beginning.
		mail_detail_panel.GetComponent<UITweener>().Reset();
		mail_detail_panel.gameObject.SetActive(false);
		
		message_win.InitialData(false);
		
	}
	
	void DeleteMail()
	{
		// With a mail ID of 0, no delete request is sent and the panel stays open.
		if (now_unit.nMailID1 != 0)
		{
			MessageManager.ReqDeleteMail(now_unit.nMailID1);	
			ClosePanel();		
		}
	}
	
	void ReplyMail()
	{
		// Any mail whose type is not 4 opens the normal writer with the recipient fixed to its
		// sender and the input disabled. A type-4 mail with flag 4 opens the special writer as GM
		// with the title locked to "GM". Any other type-4 mail does nothing.
		if (now_unit.nType3 != 4)
		{
			GameObject tmp = WriteMessageWin.OpenWindow();
			if (tmp != null)
			{
				UIInput recv_input = tmp.GetComponent<WriteMessageWin>().recv_input;
				recv_input.text = DataConvert.BytesToStr(now_unit.szSender8);
				recv_input.enabled = false;
			}
		}
		else if (now_unit.nFlag4 == 4)
		{
			GameObject tmp = WriteSpecialMessageWin.OpenWindow();
			if (tmp != null)
			{				
				tmp.GetComponent<WriteSpecialMessageWin>().mail_type = WriteSpecialMessageWin.SpecialMailType.GM;
				tmp.GetComponent<WriteSpecialMessageWin>().title_input.text = "GM";
				tmp.GetComponent<WriteSpecialMessageWin>().title_input.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// The string holds comma-separated entries "type*number*id" or "type*number*id*level". Entries
	/// with any other part count are skipped, and a non-numeric part makes uint.Parse throw. Type 1
	/// uses the diamond icon, 2 an item icon, 3 an equipment icon, 5 a soldier icon from id and
	/// level, and 4 a resource icon chosen by id. Other types are skipped without taking a grid
	/// cell.
	/// </summary>
	public void InitialAwardUI(string str)
	{
		award_obj.SetActive(true);
		
		if (str == string.Empty)
		{
			return;
		}
		
		// The k-th shown icon sits at column k%5, row k/5. The negative cell_height moves each row
		// down; for example, k=7 gives column 2, row 1, x = 37 + 2*70 = 177 and y = begin_y - 40.
		int cell_width		= 70;
		int cell_height		= -40;
		
		int begin_x			= 37;
		
		// The grid starts at the negated vertical offset reported for content_label, plus 30, so
		// the first row follows the mail text.
		int begin_y			= -(int)U3dCmn.GetLabelOffsetY(content_label) + 30;
		
		// Writes begin_y to the Unity console on each call.
		print(begin_y);
		
		string[] tmp_str		= str.Split(',');
		
		int k = 0;
		
		for (int i = 0,imax = tmp_str.Length; i < imax;i++)
		{
			string[] unit_ary = tmp_str[i].Split('*');
			uint type	= 0;
			uint number	= 0;
			uint item_id = 0;
			uint item_level = 0;
			if (unit_ary.Length == 3)
			{
				type		= uint.Parse(unit_ary[0]);
				number		= uint.Parse(unit_ary[1]);
				item_id		= uint.Parse(unit_ary[2]);
			}
			else if (unit_ary.Length == 4)
			{
				type		= uint.Parse(unit_ary[0]);
				number		= uint.Parse(unit_ary[1]);
				item_id		= uint.Parse(unit_ary[2]);
				item_level	= uint.Parse(unit_ary[3]);
			}
			else
				continue;
	
			if (type == 1)
			{
				int tmp_x = k%5;
				int tmp_y = k/5;
				int position_x = begin_x + tmp_x*cell_width;
				int position_y = begin_y + tmp_y*cell_height;
				
				
				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetDiamondIconName();
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if(type== 2)
			{
				int tmp_x = k%5;
				int tmp_y = k/5;
				int position_x = begin_x + tmp_x*cell_width;
				int position_y = begin_y + tmp_y*cell_height;
				
				
				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				ItemInfo item_info = U3dCmn.GetItemInfo(item_id);
				tmp.GetComponentInChildren<UISprite>().spriteName = item_info.IconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if(type== 3)
			{
				int tmp_x = k%5;
				int tmp_y = k/5;
				int position_x = begin_x + tmp_x*cell_width;
				int position_y = begin_y + tmp_y*cell_height;
				
				
				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				EquipDescInfo item_info = U3dCmn.GetEquipDesc(item_id);
				tmp.GetComponentInChildren<UISprite>().spriteName = item_info.IconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if (type == 5)
			{
				int tmp_x = k % 5;
				int tmp_y = k / 5;
				int position_x 	= begin_x + tmp_x * cell_width;
				int position_y 	= begin_y + tmp_y * cell_height;
				
				
				GameObject tmp 	= NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3 ( position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconFromSoldierID((int)item_id, (int)item_level);
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k ++;
			}
			else if (type == 4)
			{
				int tmp_x = k % 5;
				int tmp_y = k / 5;
				int position_x = begin_x + tmp_x * cell_width;
				int position_y = begin_y + tmp_y * cell_height;
				
				string sIconName=string.Empty;
				// An item_id outside 1 to 4 leaves the sprite name empty, but the entry still
				// takes a cell and shows its amount.
				if (item_id == 1)
				{
					sIconName = U3dCmn.GetIronIconName();
				}
				else if (item_id == 2)
				{
					sIconName = U3dCmn.GetOilIconName();
				}
				else if (item_id == 3)
				{
					sIconName = U3dCmn.GetSiliconIconName();
				}
				else if (item_id == 4)
				{
					sIconName = U3dCmn.GetGoldIconName();
				}
				
				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = sIconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k ++;
			}
		}
	}
	
	/// <summary>
	/// Uses the same five-column grid as InitialAwardUI, but starts only 10 above the content
	/// offset and accepts only three-part entries. Its type codes differ: 5 is diamonds, 6 items, 8
	/// equipment, 11 dragon medals, and 1 to 4 are resources chosen by the type itself rather than
	/// by the id.
	/// </summary>
	public void InitialLootUnitUI(string str)
	{
		
		award_obj.SetActive(true);

		if (str == string.Empty)
		{
			return;
		}

		int cell_width = 70;
		int cell_height = -40;

		int begin_x = 37;

		int begin_y = -(int)U3dCmn.GetLabelOffsetY(content_label) + 10;

		string[] tmp_str = str.Split(',');

		// k counts only entries that produced an icon, so skipped or unknown types leave no gaps
		// in the grid.
		uint k = 0;

		for (int i = 0, imax = tmp_str.Length; i < imax; i++)
		{
			string[] unit_ary = tmp_str[i].Split('*');

            if (unit_ary.Length != 3)
                continue;

			uint type = uint.Parse(unit_ary[0]);
			uint number = uint.Parse(unit_ary[1]);
			uint item_id = uint.Parse(unit_ary[2]);

			if (type == 5)
			{
				uint tmp_x = k % 5;
				uint tmp_y = k / 5;
				int position_x = (int)begin_x + (int)tmp_x * cell_width;
				int position_y = (int)begin_y + (int)tmp_y * cell_height;


				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetDiamondIconName();
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if (type == 6)
			{
				uint tmp_x = k % 5;
				uint tmp_y = k / 5;
				int position_x = (int)begin_x + (int)tmp_x * cell_width;
				int position_y = (int)begin_y + (int)tmp_y * cell_height;


				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				ItemInfo item_info = U3dCmn.GetItemInfo(item_id);
				tmp.GetComponentInChildren<UISprite>().spriteName = item_info.IconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if (type == 8)
			{
				uint tmp_x = k % 5;
				uint tmp_y = k / 5;
				int position_x = (int)begin_x + (int)tmp_x * cell_width;
				int position_y = (int)begin_y + (int)tmp_y * cell_height;


				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				EquipDescInfo item_info = U3dCmn.GetEquipDesc(item_id);
				tmp.GetComponentInChildren<UISprite>().spriteName = item_info.IconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if (type == 1 || type == 2 || type == 3 || type == 4)
			{
				uint tmp_x = k % 5;
				uint tmp_y = k / 5;
				int position_x = (int)begin_x + (int)tmp_x * cell_width;
				int position_y = (int)begin_y + (int)tmp_y * cell_height;

				string sIconName = string.Empty;
				if (type == 1)
				{
					sIconName = U3dCmn.GetIronIconName();
				}
				else if (type == 2)
				{
					sIconName = U3dCmn.GetOilIconName();
				}
				else if (type == 3)
				{
					sIconName = U3dCmn.GetSiliconIconName();
				}
				else if (type == 4)
				{
					sIconName = U3dCmn.GetGoldIconName();
				}

				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = sIconName;
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
			}
			else if(type == 11)
			{
				uint tmp_x = k % 5;
				uint tmp_y = k / 5;
				int position_x = (int)begin_x + (int)tmp_x * cell_width;
				int position_y = (int)begin_y + (int)tmp_y * cell_height;


				GameObject tmp = NGUITools.AddChild(award_obj, award_item);
				tmp.transform.localPosition = new Vector3(position_x, position_y, 0);
				tmp.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetDragonMedalIcon();
				tmp.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(number);
				k++;
               
			}
            
		}
	}
	
	/// <summary>
	/// Opens the player card for the stored mail's sender ID, passing true as the second argument.
	/// </summary>
	void AddFriend()
	{
		PlayerInfoManager.instance.OpenPlayerCardWin(now_unit.nSenderID2, true);
	}

}

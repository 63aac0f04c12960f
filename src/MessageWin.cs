/*
 * Shows the mail box and notices in a fixed pool of rows built once in Start. A tab change resets
 * to page 1 and asks MessageManager for data, and InitialData then redraws from MessageManager's
 * lists. Mails come one server page per request, so turning a mail page asks the server again.
 * Notices arrive whole in announce_list and are paged here. A row click finds its slot with
 * Array.IndexOf and turns it into a list index.
 */
using UnityEngine;

/// <summary>
/// 邮件箱: tabs for private, alliance and system mails (one server page of item_num_max rows) and
/// the notices (paged here). A row opens its mail in MailDetailPanel, or a battle report in
/// BattleLogWin.
/// </summary>
public class MessageWin : MonoBehaviour
{
	public UICheckbox personal_tab;
	public UICheckbox guild_tab;
	public UICheckbox system_tab;
	public UICheckbox announce_tab;
	public GameObject personal_mail_panel;
	public GameObject sys_panel;
	public GameObject announce_panel;
	public GameObject mail_item;
	public UIGrid mail_grid;
	public UIDraggablePanel mail_panel;
	public UILabel page_label;
	public MailDetailPanel mail_detail_panel;

	/// <summary>
	/// Set while MailDetailPanel covers the list, which is then left as it is.
	/// </summary>
	public static bool ShowMailDeatialPanel = false;

	/// <summary>
	/// Row pool, one slot per row of a page, so its length is the page size for both mails and
	/// notices; unused slots are hidden, not destroyed.
	/// </summary>
	private GameObject[] item_array = new GameObject[MessageManager.item_num_max];
	/// <summary>
	/// 1-based page number; page 1 starts at list index 0.
	/// </summary>
	private int now_page_num = 1;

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
	}

	void Start()
	{
		mail_detail_panel.message_win = this;
		for (int i = 0; i < item_array.Length; i++)
		{
			GameObject item = NGUITools.AddChild(mail_grid.gameObject, mail_item);
			item.name = string.Format("item{0:D2}", i);
			item.SetActive(false);
			// The handler is attached once here; OpenItem works out the row from the clicked
			// object.
			UIEventListener.Get(item).onClick = OpenItem;
			item_array[i] = item;
		}
		ChangePanel();
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Message/MessageWin");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		ShowMailDeatialPanel = false;
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	byte GetMailType()
	{
		if (guild_tab.isChecked)
			return (byte)CMNCMD.MAIL_TYPE.MAIL_TYPE_GUILD;
		if (system_tab.isChecked)
			return (byte)CMNCMD.MAIL_TYPE.MAIL_TYPE_SYSTEM;
		return (byte)CMNCMD.MAIL_TYPE.MAIL_TYPE_PRIVATE;
	}

	void ChangePanel()
	{
		now_page_num = 1;
		RefreshData();
	}

	/// <summary>
	/// Asks again for what the current tab and page show.
	/// </summary>
	void RefreshData()
	{
		// Notices are fetched in full; mails only for the current tab's type and page.
		if (announce_tab.isChecked)
			MessageManager.instance.ReqAnnounceData();
		else
			MessageManager.instance.ReqPersonalMsgData(GetMailType(), (uint)now_page_num);
	}

	public void InitialData(bool reset)
	{
		// While the detail panel is shown, incoming data leaves the rows untouched.
		if (ShowMailDeatialPanel)
		{
			return;
		}
		personal_mail_panel.SetActive(personal_tab.isChecked || guild_tab.isChecked);
		sys_panel.SetActive(system_tab.isChecked);
		announce_panel.SetActive(announce_tab.isChecked);

		int total = 0;
		int n = 0;
		if (announce_tab.isChecked)
		{
			total = MessageManager.instance.announce_list.Count;
			// Notices are paged locally: with 10 rows a page, page 3 starts at index 20.
			int start = (now_page_num - 1) * item_array.Length;
			for (int i = start; i < total && n < item_array.Length; i++, n++)
			{
				GAMECMD.Web_Notification_T notice = MessageManager.instance.announce_list[i];
				ShowItem(n, DataConvert.BytesToStr(notice.pszTitle5) + "  " + DataConvert.TimeIntToStr(notice.nTime3));
			}
		}
		else
		{
			total = MessageManager.instance.total_mail_num;
			// mail_list holds only the current page, so its rows fill from slot 0, and the break
			// stops at the page size.
			foreach (GAMECMD.MailUnit unit in MessageManager.instance.mail_list)
			{
				if (n >= item_array.Length)
					break;
				string from = unit.nType3 == 4 ? U3dCmn.GetWarnErrTipFromMB(101) : DataConvert.BytesToStr(unit.szSender8);
				// Unread mails are shown in yellow.
				string text = from + "  " + DataConvert.BytesToStr(unit.szTitle12) + "  " + DataConvert.TimeIntToStr(unit.nTime6);
				ShowItem(n++, unit.bReaded5 == 0 ? "[FFFF00]" + text + "[-]" : text);
			}
		}
		// Hides slots left over from a fuller previous page.
		for (; n < item_array.Length; n++)
		{
			item_array[n].SetActive(false);
		}
		mail_grid.Reposition();
		// The page count comes from the full total, not from the rows shown.
		page_label.text = now_page_num + "/" + U3dCmn.GetPageNum(total, item_array.Length);
		if (reset)
		{
			mail_panel.ResetPosition();
		}
	}

	void ShowItem(int index, string text)
	{
		item_array[index].SetActive(true);
		item_array[index].GetComponentInChildren<UILabel>().text = text;
	}

	/// <summary>
	/// Opening an unread mail marks it read; an unread award mail has its attachment fetched.
	/// </summary>
	void OpenItem(GameObject obj)
	{
		// For notices the slot is offset by the page: page 3, slot 1, 10 rows a page gives index
		// 21.
		int index = System.Array.IndexOf(item_array, obj);
		if (announce_tab.isChecked)
		{
			mail_detail_panel.RevealAnnouncePanel(MessageManager.instance.announce_list[(now_page_num - 1) * item_array.Length + index]);
			return;
		}
		// The slot indexes mail_list directly, since that list is the current page.
		GAMECMD.MailUnit unit = MessageManager.instance.mail_list[index];
		if (unit.bReaded5 == 0)
		{
			if (unit.nFlag4 == (byte)CMNCMD.MAIL_FLAG.MAIL_FLAG_AWARD)
				MessageManager.instance.ClaimAwardMail(unit.nMailID1);
			else
				MessageManager.instance.ReadMail(unit.nMailID1);
		}
		if (unit.nFlag4 == (byte)CMNCMD.MAIL_FLAG.MAIL_FLAG_COMBAT)
		{
			GameObject win = BattleLogWin.OpenWindow();
			if (win != null)
			{
				win.GetComponent<BattleLogWin>().InitialByMail(unit, false);
			}
		}
		else
		{
			mail_detail_panel.RevealPanel(unit);
		}
	}

	void NextPage()
	{
		// For mails the server's total count bounds the pages, not the length of mail_list.
		int total = announce_tab.isChecked ? MessageManager.instance.announce_list.Count : MessageManager.instance.total_mail_num;
		if (now_page_num < U3dCmn.GetPageNum(total, item_array.Length))
		{
			now_page_num++;
			TurnPage();
		}
	}

	void PrevPage()
	{
		if (now_page_num > 1)
		{
			now_page_num--;
			TurnPage();
		}
	}

	void TurnPage()
	{
		// Notices are already held, so the rows are redrawn at once with the scroll reset; mails
		// must be requested again.
		if (announce_tab.isChecked)
			InitialData(true);
		else
			RefreshData();
	}

	void WriteMail()
	{
		WriteMessageWin.OpenWindow();
	}

	void DeleteAllMail()
	{
		// Asks before deleting; the tab is read again on confirm, so the deleted mail type is the
		// one selected at that moment.
		if (!announce_tab.isChecked)
		{
			PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(105), SureDeleteAllMail);
		}
	}

	void SureDeleteAllMail(GameObject obj)
	{
		MessageManager.instance.ReqDeleteAllMail(GetMailType());
	}
}

/*
 * Paged guild message board. Start builds a fixed pool of comment rows, and the first Update
 * requests page 0 from GuildManager. RefreshData shows the current list in the pool and hides the
 * unused rows. NextPage and PrevPage change now_page_num and request that page, and the page label
 * follows on the next refresh.
 */
using UnityEngine;

public class GuildCommentWin : MonoBehaviour
{
	public UIDraggablePanel comment_panel;
	public GameObject comment_item;
	public UITable comment_table;
	public UIScrollBar comment_scroll_bar;
	
	private int index;
	private bool initial;
	public UILabel page_num;

	/// <summary>
	/// The pool size equals the page size; RefreshData needs guild_comment_list to hold no more
	/// than comment_paze_size entries, or indexing fails.
	/// </summary>
	private GameObject[] comment_item_array = new GameObject[GuildManager.comment_paze_size];

	private int now_page_num;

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
	}

	void Start()
	{
		for(int i = 0; i < GuildManager.comment_paze_size; i++)
		{
			GameObject item = NGUITools.AddChild(comment_table.gameObject, comment_item);
			item.name = string.Format("item{0:D2}", i);
			item.SetActive(false);
			comment_item_array[i] = item;
		}
		initial = true;
		now_page_num = 1;
	}

	void Update()
	{
		if(initial)
		{
			// The request is made in Update rather than Start, so the pool built in Start exists
			// before any reply fills it.
			GuildManager.instance.GetComment(0, (uint)GuildManager.comment_paze_size);
			initial = false;
		}
	}

	public static GameObject OpenWindow()
	{	
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/GuildCommentWin");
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

	/// <summary>
	/// Besides refreshing, scrolls the panel back to the top for a new page.
	/// </summary>
	public void InitialData()
	{
		RefreshData();
		comment_panel.ResetPosition();
		comment_scroll_bar.scrollValue = 0.0f;
	}

	public void RefreshData()
	{
		// If the total shrank, for example after deletions, the current page is clamped to the
		// last page that still exists.
		if(now_page_num > GetPageNum((int)GuildManager.instance.total_comment_num))
		{
			now_page_num = GetPageNum((int)GuildManager.instance.total_comment_num);
		}
		
		int i = 0;
		for(int n = 0; n < GuildManager.instance.guild_comment_list.Count; n++)
		{
			comment_item_array[i].SetActive(true);
			comment_item_array[i].GetComponent<GuildCommentItem>().InitialData(GuildManager.instance.guild_comment_list[n]);
			i++;
		}

		for(int j = i; j < GuildManager.comment_paze_size; j++)
		{
			comment_item_array[j].SetActive(false);
		}

		page_num.text = now_page_num + "/" + GetPageNum((int)GuildManager.instance.total_comment_num);
		
		comment_table.Reposition();
	}


	private void GetCommentData()
	{
		// The server page index is zero-based, so the displayed page 1 is requested as 0.
		GuildManager.instance.GetComment((uint)(now_page_num - 1), (uint)GuildManager.comment_paze_size);
	}
	
	private void OpenWriteCommentWin()
	{
		GuildWriteCommentWin.OpenWindow();
	}

	private void NextPage()
	{
		if(now_page_num < GetPageNum((int)GuildManager.instance.total_comment_num))
		{
			now_page_num++;
			GetCommentData();
		}
	}

	private void PrevPage()
	{
		if(now_page_num > 1)
		{
			now_page_num--;
			GetCommentData();
		}
	}

	private int GetPageNum(int num)
	{
		int page_num = 1;
		if(num > 0)
		{
			// Ceiling division: 25 comments with a page size of 10 gives 24 / 10 + 1 = 3 pages; 0
			// comments still counts as 1 page.
			page_num = (num - 1) / GuildManager.comment_paze_size  + 1;	
		}
		
		// The page count is capped at max_comment_page, so NextPage cannot go past that page.
		if(page_num > GuildManager.max_comment_page)
		{
			page_num = GuildManager.max_comment_page; 
		}
		
		return page_num;
	}
}

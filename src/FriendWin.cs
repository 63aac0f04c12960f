using UnityEngine;

public class FriendWin : MonoBehaviour
{
	public UICheckbox friend_tab;
	public GameObject tab_apply_prompt;
	public static int item_num_max = 10;
	public static int water_num = 8;
	public GameObject friend_obj;
	public GameObject friend_item;
	public UIDraggablePanel friend_panel;
	public UIGrid friend_grid;
	public GameObject apply_prompt;
	public UILabel friend_page_num;
	public UILabel member_num_label;
	public GameObject add_friend_list_btn;
	public UICheckbox black_list_tab;
	public GameObject black_list_obj;
	public GameObject black_list_item;
	public UIDraggablePanel black_list_panel;
	public UIGrid black_list_grid;
	public GameObject home_btn;

	private GameObject[] friend_item_array = new GameObject[item_num_max];

	public static int now_page_num;
	private bool refresh;
	private bool reset;
	private bool for_my_tree = true;

	public static ulong other_water_id;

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

		tab_apply_prompt.SetActive(false);
		apply_prompt.SetActive(false);
	}

	void Start()
	{
		for(int i = 0; i < item_num_max; i++)
		{
			GameObject item = NGUITools.AddChild(friend_grid.gameObject, friend_item);
			item.name = string.Format("item{0:D2}", i);
			item.SetActive(false);
			friend_item_array[i] =item;
		}

		RefreshApplyPrompt();

		friend_grid.Reposition();
		now_page_num = 1;
	}

	void Update()
	{
		if(refresh)
		{
			refresh = false;
			reset = true;
			GetFriendData();
		}
	}

	public static GameObject OpenWindow()
	{
		GameObject pan_friend_item = U3dCmn.GetObjFromPrefab("Friend/FriendWin");
		if(pan_friend_item != null)
		{
			pan_friend_item.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
			pan_friend_item.GetComponent<FriendWin>().refresh = true;
		}
		
		return pan_friend_item;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		Destroy(gameObject);
	}

	private void ChangePanel()
	{
		now_page_num = 1;
		reset = true;
		if(friend_tab.isChecked)
		{
			GetFriendData();
		}
		else if(black_list_tab.isChecked)
		{
			InitialData();
		}
	}


	private void GetFriendData()
	{
		friend_obj.gameObject.SetActive(false);
		FriendManager.instance.ReqFriendData((uint)(now_page_num - 1), (uint)item_num_max);
	}

	private void InitialData()
	{
		if(friend_tab.isChecked)
		{
			friend_obj.gameObject.SetActive(true);
			if(now_page_num > GetPageNum((int)FriendManager.instance.friend_total_num))
			{
				now_page_num = GetPageNum((int)FriendManager.instance.friend_total_num);
			}

			int start_num = 0;
			int end_num = item_num_max;
			int i = 0;

			for(int n = start_num; n < FriendManager.instance.friend_list.Count; n++)
			{
				GAMECMD.FriendUnit item_unit = FriendManager.instance.friend_list[n];
				
				friend_item_array[i].SetActive(true);
				friend_item_array[i].GetComponent<FriendItem>().InitialData(item_unit);
				i++;
			}
			for(int j = i; j < FriendWin.item_num_max; j++)
			{
				friend_item_array[j].SetActive(false);
			}

			friend_grid.Reposition();
			friend_page_num.text = now_page_num + "/" + GetPageNum((int)FriendManager.instance.friend_total_num);
			RefreshApplyPrompt();
			if(reset)
			{
				reset = false;
				friend_panel.ResetPosition();
			}
			
			uint member_max_cnt = CommonData.player_online_info.FriendBuyTimes * CommonMB.FriendQuota_Info.Num + CommonMB.FriendQuota_Info.FriendBasicNum;
			member_num_label.text = "(" + FriendManager.instance.friend_total_num + "/" + member_max_cnt + ")";
			float offsetX = U3dCmn.GetLabelOffsetX(member_num_label);
			add_friend_list_btn.transform.localPosition = new Vector3(offsetX,add_friend_list_btn.transform.localPosition.y,add_friend_list_btn.transform.localPosition.z);
		}
		else if(black_list_tab.isChecked)
		{
			black_list_obj.gameObject.SetActive(true);

			U3dCmn.DeleteChildObj(black_list_grid.gameObject);

			for(int i = 0; i < FriendManager.instance.black_list.Count; i++)
			{
				GAMECMD.BlackListUnit item_unit = FriendManager.instance.black_list[i];
				
				string item_name = string.Format("item{0:D2}", i);
				GameObject item = NGUITools.AddChild(black_list_grid.gameObject, black_list_item);
				item.name = item_name;
				item.GetComponent<BlackListItem>().InitialData(item_unit);
			}
			black_list_grid.Reposition();

			if(reset)
			{
				reset = false;
				black_list_panel.ResetPosition();
			}
		}
	}

	private void NextPage()
	{
		if(now_page_num < GetPageNum((int)FriendManager.instance.friend_total_num))
		{
			now_page_num++;
			reset = true;
			GetFriendData();
		}
	}
	private void PrevPage()
	{
		if(now_page_num > 1)
		{
			now_page_num--;
			reset = true;
			GetFriendData();
		}
	}

	private int GetPageNum(int num)
	{
		int page_num = 1;
		if(num > 0)
		{
			page_num = (num - 1) / item_num_max  + 1;	
		}
		
		return page_num;
	}

	public void RefreshApplyPrompt()
	{
		if(FriendManager.new_friend_apply)
		{
			tab_apply_prompt.SetActive(true);
			apply_prompt.SetActive(true);
		}
		else
		{
			tab_apply_prompt.SetActive(false);
			apply_prompt.SetActive(false);
		}
	}

	public void InitialMyTreeData()
	{
	}

	public void InitialOtherTreeData()
	{
	}


	public void WaterTree()
	{
	}

	private void CupAnimFinish()
	{
	}

	private void WaterAnimFinish()
	{
	}

	private void GatherReward()
	{
	}

	private void DiamondAnimFinish()
	{
	}

	private void OpenFriendApplyWin()
	{
		GameObject apply_win = FriendApplyWin.OpenWindow();
	}

	public void ExpandFriendList()
	{
		string tip_content = string.Format(U3dCmn.GetWarnErrTipFromMB(294), CommonMB.FriendQuota_Info.Price, CommonMB.FriendQuota_Info.Num);
		PopConfirmWin.instance.ShowPopWin(tip_content, SureExpandFriend);
	}

	private void SureExpandFriend(GameObject obj)
	{
		FriendManager.instance.BuyFriendQuota();

	}

	public void OpenRechargeWin()
	{
#if UNITY_ANDROID
		RechargeWinMM.OpenWindow();
#elif UNITY_IPHONE
		RechargeWinApple.OpenWindow();
#endif
	}
}

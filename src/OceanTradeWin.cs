/*
 * Runs the ocean trade window. OpenWindow builds it from a prefab at the next depth and asks
 * FriendManager for one page of friends and for ship data: the player's own ship, or, once, the
 * ship named by the static other_shipping_id. InitialData, InitialMyShippingData and
 * InitialOtherShippingData redraw from whatever FriendManager holds when they are called, picking
 * one ship state and setting widgets, goods sprites and countdowns. Paging, loading goods and
 * claiming go back through FriendManager, and closing starts the ocean trade when the player's
 * ship was trading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
using CMNCMD;

/// <summary>
/// Arrays are sized from the static counts when an instance is built; now_page_num and
/// other_shipping_id are static, so their values outlive any one window.
/// </summary>
public class OceanTradeWin : MonoBehaviour {

	//船窗口
	public GameObject shipping_obj;
	//好友物件
	public GameObject shipping_friend_item;
	//好友面板
	public UIDraggablePanel shipping_friend_panel;
	//好友列表
	public UIGrid shipping_friend_grid;
	//页数
	public UILabel shipping_page_num;
	//物资
	public GameObject goods_obj;
	//港口
	public GameObject port_obj;
	//添加物资图标
	public GameObject add_goods_icon;
	//添加物资按钮
	public GameObject add_goods_btn;
	//装载物资动画
	public GameObject goods_anim;
	//闪光动画
	public GameObject langhua_anim;
	//物资颜色动画
	public TweenColor goods1_tween_color;
	//物资缩放动画
	public TweenScale goods2_tween_scale;
	//收获钻石
	public GameObject gem_obj;
	//收获钻石按钮
	public GameObject claim_gem_btn;
	//商船倒计时
	public GameObject shipping_time_obj;
	//商船倒计时文字
	public UILabel shipping_time_label;
	//交易倒计时
	public GameObject trade_time_obj;
	//交易倒计时文字
	public UILabel trade_time_label;
	//船回家按钮
	public GameObject home_btn;

	//每页好友数量
	public static int item_num_max = 10;
	//船物资最大数量
	public static int goods_num = 6;
	//当前页数
	public static int now_page_num = 1;
	//是否正在自己的船交易中
	public bool my_ship_trading = false;
	//是否指定船的交易查看
	public static ulong other_shipping_id;

	//已加载物资数量
	private uint load_num = 0;
	//好友物体
	private GameObject[] shipping_friend_item_array = new GameObject[item_num_max];
	//物资动画物体
	private UISprite[] goods_array = new UISprite[goods_num];
	//是否是自己的船
	private bool for_my_shipping = true;
	//是否需要进行好友的重置
	private bool reset = false;

	// Use this for initialization
	void Awake () {
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}

		goods_anim.SetActive(false);
		shipping_obj.SetActive(false);
		langhua_anim.SetActive(false);
		shipping_friend_panel.gameObject.SetActive(false);
		home_btn.SetActive(false);

		// now_page_num is static, so Awake puts every new window back on page 1.
		now_page_num = 1;
		my_ship_trading = false;
	}

	void Start ()
	{
		// Builds a fixed pool of item_num_max rows once; InitialData only refills and toggles
		// them.
		for(int i=0;i<item_num_max;i++)
		{
			GameObject tmp_obj = NGUITools.AddChild(shipping_friend_grid.gameObject,shipping_friend_item);
			// Zero-padded to two digits, e.g. i = 3 gives item03.
			tmp_obj.name = string.Format("item{0:D2}",i);
			tmp_obj.SetActive(false);
			shipping_friend_item_array[i] = tmp_obj;
		}
		for(int i=0;i<goods_num;i++)
		{
			goods_array[i] = U3dCmn.GetChildObjByName(goods_obj,"Goods" + (i+1)).GetComponent<UISprite>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GameObject OpenWindow()
	{
		GameObject tmp_obj = U3dCmn.GetObjFromPrefab("OceanTrade/OceanTradeWin");
		if(tmp_obj != null)
		{
			tmp_obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
			tmp_obj.GetComponent<OceanTradeWin>().GetFriendData();
			tmp_obj.GetComponent<OceanTradeWin>().GetShippingData();
		}
		return tmp_obj;
	}
	
	/// <summary>
	/// Before destroying itself, may start the ocean trade, and gives back to CommonData the z
	/// depth taken in OpenWindow.
	/// </summary>
	void DismissPanel()
	{
		CheckTheTradingStatus();
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	void GetFriendData()
	{
		reset = true;
		// Pages go out zero-based: page 1 is sent as 0, with item_num_max friends each.
		FriendManager.instance.ReqFriendData((uint)(now_page_num - 1),(uint)(item_num_max));
	}

	void GetShippingData()
	{
		// other_shipping_id is one-shot: it is cleared after use, so later opens show the player's
		// own ship.
		if(other_shipping_id != 0)
		{
			FriendManager.instance.ReqOtherTreeData(other_shipping_id);
			other_shipping_id = 0;
		}
		else
		{
			FriendManager.instance.ReqTreeData(true);
		}
	}

	void InitialData()
	{
		shipping_friend_panel.gameObject.SetActive(true);

		// Clamps the page to the last one, e.g. 21 friends at 10 per page give 3 pages, so page 4
		// becomes 3; nothing is requested again here.
		if(now_page_num > GetPageNum((int)FriendManager.instance.friend_total_num))
		{
			now_page_num = GetPageNum((int)FriendManager.instance.friend_total_num);
		}

		// friend_list must hold at most item_num_max entries, since j indexes the fixed row pool.
		int base_pos = 0;
		int j = 0;
		for(int i=base_pos;i<FriendManager.instance.friend_list.Count;i++)
		{
			FriendUnit tmp_data = FriendManager.instance.friend_list[i];
			shipping_friend_item_array[j].SetActive(true);
			shipping_friend_item_array[j].GetComponent<FriendPortItem>().InitialData(tmp_data);
			j++;
		}
		for(;j<item_num_max;j++)
		{
			shipping_friend_item_array[j].SetActive(false);
		}
		shipping_friend_grid.Reposition();
		// The scroll position is reset only after a page request, not on every redraw.
		if(reset)
		{
			reset = false;
			shipping_friend_panel.ResetPosition();
		}
		// Shows current/total, e.g. 2/3.
		shipping_page_num.text = string.Format("{0}/{1}",now_page_num,GetPageNum((int)FriendManager.instance.friend_total_num));
	}

	/// <summary>
	/// Shows the player's own ship in the first matching state: reward to claim, goods can be
	/// loaded, trading with a countdown, or waiting to load with a countdown; if none match, only
	/// the shared reset below remains.
	/// </summary>
	public void InitialMyShippingData()
	{
		STC_GAMECMD_GET_WISH_TREE_T tmp_data = FriendManager.instance.my_shipping_info;
		
		shipping_obj.SetActive(true);
		goods_obj.SetActive(false);
		add_goods_btn.SetActive(false);
		add_goods_icon.SetActive(false);
		gem_obj.SetActive(false);
		claim_gem_btn.SetActive(false);
		shipping_time_obj.SetActive(false);
		trade_time_obj.SetActive(false);

		for_my_shipping = true;
		my_ship_trading = false;

		// Both countdowns stop on every redraw so a timer from an earlier state can't keep
		// changing labels or re-requesting data.
		StopCoroutine("AddGoodsCountdown");
		StopCoroutine("TradingCountdown");

		// Caps the loaded count so the sprite loops stay inside goods_array; e.g. 8 loaded with 6
		// slots shows 6.
		if(tmp_data.nWateredNum3 > goods_num)
		{
			tmp_data.nWateredNum3 = (uint)goods_num;
		}

		if(tmp_data.bCanFetch2 == 1)
		{
			port_obj.SetActive(true);
			goods_obj.SetActive(false);
			langhua_anim.SetActive(false);
			claim_gem_btn.SetActive(true);
			gem_obj.SetActive(true);
			gem_obj.GetComponentInChildren<UILabel>().text = "x2";
		}
		else if(tmp_data.bCanWater1 == 1)
		{
			port_obj.SetActive(true);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(false);
			trade_time_obj.SetActive(false);
			add_goods_btn.SetActive(true);
			add_goods_icon.SetActive(true);
			// Slots below nWateredNum3 show goods and the rest are transparent; e.g. 2 gives two
			// goods and four empty slots.
			uint i = 0;
			for(;i < tmp_data.nWateredNum3;i++)
			{
				goods_array[i].spriteName = "goods";
			}
			for(;i < goods_num;i++)
			{
				goods_array[i].spriteName = "transparent";
			}
			// PlayLoadGoodsAnim places the loading effect on slot load_num.
			load_num = tmp_data.nWateredNum3;
		}
		else if(tmp_data.nRipeLeftTime4 > 0)
		{
			port_obj.SetActive(false);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(true);
			for(int i=0;i<goods_num;i++)
			{
				goods_array[i].spriteName = "goods";
			}
			trade_time_obj.SetActive(true);
			trade_time_label.text = U3dCmn.GetSmpTimeStrFromSec((int)tmp_data.nRipeLeftTime4);
			StartCoroutine("TradingCountdown",(int)tmp_data.nRipeLeftTime4);
			// Only this state sets my_ship_trading, which makes closing the window call
			// StartOceanTrade.
			my_ship_trading = true;
		}
		else if(tmp_data.nWaterLeftTime5 > 0)
		{
			port_obj.SetActive(true);
			add_goods_icon.SetActive(true);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(false);
			trade_time_obj.SetActive(false);
			uint i = 0;
			for(;i < tmp_data.nWateredNum3;i++)
			{
				goods_array[i].spriteName = "goods";
			}
			for(;i < goods_num;i++)
			{
				goods_array[i].spriteName = "transparent";
			}
			shipping_time_obj.SetActive(true);
			StartCoroutine("AddGoodsCountdown",(int)tmp_data.nWaterLeftTime5);
		}
		home_btn.SetActive(false);
	}

	/// <summary>
	/// Shows a friend's ship in the first matching state: goods can be loaded, reward ripe,
	/// trading, or otherwise the loaded goods with no add button. No countdown runs for another
	/// ship, and home_btn is shown for going back.
	/// </summary>
	public void InitialOtherShippingData()
	{
		STC_GAMECMD_GET_OTHER_WISH_TREE_T tmp_data = FriendManager.instance.other_shipping_info;
		
		shipping_obj.SetActive(true);
		add_goods_btn.SetActive(false);
		add_goods_icon.SetActive(false);
		gem_obj.SetActive(false);
		claim_gem_btn.SetActive(false);
		shipping_time_obj.SetActive(false);
		trade_time_obj.SetActive(false);

		// Makes AddGoods load this friend's ship instead of the player's.
		for_my_shipping = false;
		StopCoroutine("AddGoodsCountdown");
		StopCoroutine("TradingCountdown");

		if(tmp_data.nWateredNum4 > goods_num)
		{
			tmp_data.nWateredNum4 = (uint)goods_num;
		}

		if(tmp_data.bCanWater2 == 1)
		{
			port_obj.SetActive(true);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(false);
			trade_time_obj.SetActive(false);
			add_goods_btn.SetActive(true);
			add_goods_icon.SetActive(true);
			uint i = 0;
			for(;i < tmp_data.nWateredNum4;i++)
			{
				goods_array[i].spriteName = "goods";
			}
			for(;i < goods_num;i++)
			{
				goods_array[i].spriteName = "transparent";
			}
			// load_num now points at the friend's next empty slot for the loading effect.
			load_num = tmp_data.nWateredNum4;
		}
		else if(tmp_data.bRipe3 == 1)
		{
			port_obj.SetActive(true);
			goods_obj.SetActive(false);
			langhua_anim.SetActive(false);
			gem_obj.SetActive(true);
			gem_obj.GetComponentInChildren<UILabel>().text = "x2";
		}
		else if(tmp_data.nRipeLeftTime5 > 0)
		{
			port_obj.SetActive(false);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(true);
			trade_time_obj.SetActive(false);

			for(int i=0;i<goods_num;i++)
			{
				goods_array[i].spriteName = "goods";
			}
		}
		else
		{
			port_obj.SetActive(true);
			add_goods_icon.SetActive(false);
			goods_obj.SetActive(true);
			langhua_anim.SetActive(false);
			trade_time_obj.SetActive(false);
			shipping_time_obj.SetActive(false);
			uint i = 0;
			for(;i < tmp_data.nWateredNum4;i++)
			{
				goods_array[i].spriteName = "goods";
			}
			for(;i < goods_num;i++)
			{
				goods_array[i].spriteName = "transparent";
			}
		}
		home_btn.SetActive(true);
	}

	/// <summary>
	/// For the own ship, loads by the player's account id. For a friend's ship, the player needs
	/// the level from GetCmnDefNum(13), or only a warning shows; otherwise it loads by nObjID1.
	/// </summary>
	public void AddGoods()
	{
		if(for_my_shipping)
		{
			FriendManager.instance.WaterTree(CommonData.player_online_info.AccountID);
		}
		else
		{
			int need_lv = U3dCmn.GetCmnDefNum(13);
			if(CommonData.player_online_info.Level < need_lv)
			{
				U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(302),need_lv));
			}
			else
			{
				FriendManager.instance.WaterTree(FriendManager.instance.other_shipping_info.nObjID1);
			}
		}
	}

	public void PlayLoadGoodsAnim()
	{
		goods_anim.SetActive(true);
		// An out-of-range load_num leaves the effect where it last was; both tweens still play
		// forward.
		if(load_num >= 0 && load_num < goods_num)
		{
			goods_anim.transform.localPosition = goods_array[load_num].transform.localPosition;
		}

		// Handlers are reassigned on each play, replacing earlier ones.
		goods1_tween_color.onFinished = new UITweener.OnFinished(Goods1AnimFinish);
		goods2_tween_scale.onFinished = new UITweener.OnFinished(Goods2AnimFinish);
		goods1_tween_color.Play(true);
		goods2_tween_scale.Play(true);
	}

	public void Goods1AnimFinish(UITweener tween)
	{
		goods1_tween_color.Reset();
		goods1_tween_color.enabled = false;
	}

	public void Goods2AnimFinish(UITweener tween)
	{
		goods2_tween_scale.Reset();
		goods2_tween_scale.enabled = false;
		// Shrinks the tweened object to zero on x and y so it stays hidden until the next play.
		tween.gameObject.transform.localScale = new Vector3(0,0,1);
	}
	
	void ClaimReward()
	{
		FriendManager.instance.GatherReward();
	}

	void BackToMyPort()
	{
		ResetShippingFriendItem();
		FriendManager.instance.ReqTreeData(true);
	}

	/// <summary>
	/// Counts to a fixed end time read from the clock instead of subtracting one per tick, so slow
	/// frames add no drift; e.g. left_time 90 with the clock at 1000 ends at 1090.
	/// </summary>
	IEnumerator AddGoodsCountdown(int left_time)
	{
		shipping_time_label.text = string.Empty;
		int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + left_time;
		int sec = left_time;
		while(sec > 0)
		{
			sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
			// Negative readings are not shown; the loop ends once sec is 0 or less.
			if(sec >= 0)
			{
				shipping_time_label.text = U3dCmn.GetTimeStrFromSec(sec);
			}
			yield return new WaitForSeconds(1);
		}
		shipping_time_label.text = string.Empty;
		// Then asks again for the player's ship data.
		FriendManager.instance.ReqTreeData(true);
	}

	/// <summary>
	/// Same clock-based countdown, for the trade timer.
	/// </summary>
	IEnumerator TradingCountdown(int left_time)
	{
		int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + left_time;
		int sec = left_time;
		while(sec > 0)
		{
			sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
			if(sec >= 0)
			{
				trade_time_label.text = U3dCmn.GetTimeStrFromSec(sec);
			}
			yield return new WaitForSeconds(1);
		}
		trade_time_label.text = string.Empty;
		FriendManager.instance.ReqTreeData(true);
	}

	public void OpenShippingLogWin()
	{
		FriendManager.instance.ReqWaterLogData();
	}

	/// <summary>
	/// Dims every pooled row, hidden ones too.
	/// </summary>
	public void ResetShippingFriendItem()
	{
		for(int i=0;i<shipping_friend_item_array.Length;i++)
		{
			shipping_friend_item_array[i].GetComponent<FriendPortItem>().UnSelect();
		}
	}

	public void CheckTheTradingStatus()
	{
		if(my_ship_trading)
		{
			FriendManager.instance.StartOceanTrade();
		}
	}

	/// <summary>
	/// Goes forward only if a later page exists; highlights are cleared either way.
	/// </summary>
	private void NextPage()
	{
		if(now_page_num < GetPageNum((int)FriendManager.instance.friend_total_num))
		{
			now_page_num++;
			reset = true;
			GetFriendData();
		}
		ResetShippingFriendItem();
	}

	private void PrevPage()
	{
		if(now_page_num > 1)
		{
			now_page_num--;
			reset = true;
			GetFriendData();
		}
		ResetShippingFriendItem();
	}

	/// <summary>
	/// Rounds up with a minimum of one: 0 or 10 friends give 1 page, 11 give 2.
	/// </summary>
	private int GetPageNum(int num)
	{
		int pagenum = 1;
		if(num > 0)
		{
			pagenum = (num - 1)/item_num_max +1;
		}
		return pagenum;
	}
}

/*
 * Runs the lottery window for two pools: type 1 is paid with draw points and type 2 with diamonds,
 * each on its own tab. GetDrawLottery asks DrawManager for both pools, and each reply comes back
 * through InitialData. InitialData lays out a 3x3 grid of DrawItem boxes for the checked tab.
 * StartDraw checks the cost and sends every box toward the centre box. A clicked box then calls
 * FreeDraw or SpendDraw, which store it in select_obj and send request 17001. DrawRst applies the
 * reply to items or diamonds, then ShowDrawResult reveals the prize and fills the other boxes.
 */
using UnityEngine;
using System.Collections.Generic;

using CMNCMD;
using GAMECMD;
using System;

public class DrawInfoWin : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		// Only iPhone and iPad get a preset scale; any other device keeps the prefab's own scale.
		if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
		// Everything stays hidden until lottery contents arrive and InitialData turns the active
		// parts back on.
		got_item.SetActive(false);
		free_draw_obj.SetActive(false);
		spend_draw_obj.SetActive(false);
		start_btn.SetActive(false);
		font_prompt.SetActive(false);
		free_develop_point_obj.SetActive(false);
	}

	void Start () {}
	
	void Update () {}

	/// <summary>
	/// The window is placed at the z depth taken from CommonData.GetDepth, and DismissPanel hands
	/// that depth back, so the window should be closed through DismissPanel.
	/// </summary>
	public static GameObject OpenWindow() {
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Draw/DrawInfoWin");
		if (win_obj != null) {
			win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return win_obj;
	}
	
	void DismissPanel() {
		// The depth is released before the object is destroyed, while transform.localPosition.z is
		// still readable.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	/*刷新界面*/
	public void RereshUI() {
		// Resetting the tween here is what lets got_tween.Play(true) in ShowDrawResult run again
		// from the start on the next draw.
		got_item.SetActive(false);
		got_tween.Reset();
		GetDrawLottery();
	}

	public void GetDrawLottery() {
		free_draw_obj.SetActive(false);
		spend_draw_obj.SetActive(false);
		// Both pools are requested, and each reply triggers InitialData separately, so the checked
		// tab's grid is built once per reply.
		DrawManager.Instance.GetDrawLottery(1u);
		DrawManager.Instance.GetDrawLottery(2u);
	}

	/*普通抽奖初始化*/
	public void InitialFreeBox() {
		/*构造临时数组，方便构造抽奖结果*/
		List<LotteryUnit> lottery_list = new List<LotteryUnit>();
		// The loop below reads lottery_list[i] for i up to box_num - 1, so the pool must hold at
		// least 9 entries; DrawManager's arrays are sized to box_num.
		for (int i = 0, length = DrawManager.Instance.free_lottery_array.Length; i < length; i ++) {
			lottery_list.Add(DrawManager.Instance.free_lottery_array[i]);
		}

		// Old boxes are removed first so that a rebuild does not stack a second grid on the first.
		U3dCmn.DeleteChildObj(free_box_obj.gameObject);
		for (int i = 0; i < box_num; i ++) {
			GameObject box = NGUITools.AddChild(free_box_obj.gameObject, free_box_item);
			box.name = string.Format("item{0:D2}", i);
			// Index i goes to row i/3 and column i%3, at x = -90 + 90*col and y = -55*row. For
			// example, i = 4 gives row 1, column 1, so (0, -55): the centre box that StartDraw
			// gathers toward. i = 8 gives (90, -110).
			int row = i / 3;
			int col = i % 3;
			box.transform.localPosition = new Vector3(-90 + col*90, row * -55);
			free_box_array[i] = box;

			// DrawItem.InitialData shows the prize icon and clears can_draw, so no box can be
			// picked until the shuffle animation ends.
			free_box_array[i].GetComponentInChildren<DrawItem>().InitialData(lottery_list[i]);
		}
		// The click prompt stays hidden until a box's AnimFinish turns it on.
		start_btn.SetActive(true);
		font_prompt.SetActive(false);
	}

	public void InitialSpendBox() {
		List<LotteryUnit> lottery_list = new List<LotteryUnit>();
		for (int i = 0, length = DrawManager.Instance.spend_lottery_array.Length; i < length; i ++) {
			lottery_list.Add(DrawManager.Instance.spend_lottery_array[i]);
		}

		U3dCmn.DeleteChildObj(spend_box_obj.gameObject);
		for (int i = 0; i < box_num; i ++) {
			GameObject box = NGUITools.AddChild(spend_box_obj.gameObject, spend_box_item);
			box.name = string.Format("item{0:D2}", i);
			int row = i / 3;
			int col = i % 3;
			box.transform.localPosition = new Vector3(-90 + col*90, row * -55);
			spend_box_array[i] = box;

			spend_box_array[i].GetComponentInChildren<DrawItem>().InitialData(lottery_list[i]);
		}
		start_btn.SetActive(true);
		font_prompt.SetActive(false);
	}

	/// <summary>
	/// Only the checked tab is built. Pool 1's info supplies the draw-point cost and pool 2's
	/// supplies the diamond price, each formatted into its tip text.
	/// </summary>
	public void InitialData() {
		if (free_draw_tab.isChecked) {
			LotteryMBInfo mb = U3dCmn.GetLotteryInfo(1u);
			free_draw_desc.text = string.Format(U3dCmn.GetWarnErrTipFromMB(210), mb.DrawPointNum);
			free_draw_obj.SetActive(true);
			spend_draw_obj.SetActive(false);
			InitialFreeBox();

			if (free_develop_point_obj != null) {
				// The develop-point bonus is shown only while the event has started and its
				// lottery part is open; a null bonus object skips this step entirely.
				if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(RISEOFEMPIRE_EVENT_TYPE.LOTTERY)) {
					free_develop_point_obj.SetActive(true);
					free_develop_point_label.text = "+" + mb.DevelopPoint;
				} else {
					free_develop_point_obj.SetActive(false);
				}
			}
		} else if (spend_draw_tab.isChecked) {
			LotteryMBInfo mb = U3dCmn.GetLotteryInfo(2u);
			spend_draw_desc.text = string.Format(U3dCmn.GetWarnErrTipFromMB(211), mb.DiamondPrice);
			spend_draw_obj.SetActive(true);
			free_draw_obj.SetActive(false);
			InitialSpendBox();

			if (spend_develop_point_obj != null) {
				if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(RISEOFEMPIRE_EVENT_TYPE.LOTTERY)) {
					spend_develop_point_obj.SetActive(true);
					spend_develop_point_label.text = "+" + mb.DevelopPoint;
				} else {
					spend_develop_point_obj.SetActive(false);
				}
			}
		}
		// The resource counters are refreshed whichever tab is checked.
		RefreshRes();

	}

	/// <summary>
	/// Nothing is sent to the server here. The cost is checked locally, and then only the gather
	/// animation starts; the request goes out when a box is clicked.
	/// </summary>
	public void StartDraw() {
		if (free_draw_tab.isChecked) {
			ItemUnit unit = ItemsManager.instance.GetItem((uint)ItemExcelID.DRAW_POINT);
			// If the owned draw-point count is below the pool's DrawPointNum, a warning is shown
			// and no box moves.
			if (unit.nNum2 < U3dCmn.GetLotteryInfo(1u).DrawPointNum) {
				U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(209));
				return;
			}
			for (int i = 0; i < free_box_array.Length; i ++) {
				// Every box, including box 4 itself, tweens to box 4's position, and the draw type
				// it carries decides which request DrawItem.StartDraw sends later.
				free_box_array[i].GetComponent<DrawItem>().MoveCenter(free_box_array[4].transform.localPosition, DrawType.NORMAL_DRAW);
			}

		} else if (spend_draw_tab.isChecked) {
			// Too few diamonds opens the recharge prompt instead of the animation.
			if (CommonData.player_online_info.Diamond < U3dCmn.GetLotteryInfo(2u).DiamondPrice) {
				U3dCmn.ShowRechargePromptWindow();
				return;
			}
			for (int i = 0; i < spend_box_array.Length; i ++) {
				spend_box_array[i].GetComponent<DrawItem>().MoveCenter(spend_box_array[4].transform.localPosition, DrawType.HIGH_DRAW);
			}
		}
	}

	/// <summary>
	/// select_obj records which box was clicked so that DrawRst and ShowDrawResult can open that
	/// box. AddLoadingCmd registers the pending 17001 command.
	/// </summary>
	public void FreeDraw(GameObject obj) {
		select_obj = obj;
		CTS_GAMECMD_DRAW_LOTTERY_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 17001u;
		req.nType3 = 1u;
		req.bUseDiamond4 = 0;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(17001);
	}

	/// <summary>
	/// This is the same request as FreeDraw, but for pool 2 with bUseDiamond4 set to 1.
	/// </summary>
	public void SpendDraw(GameObject obj) {
		select_obj = obj;
		CTS_GAMECMD_DRAW_LOTTERY_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 17001u;
		req.nType3 = 2u;
		req.bUseDiamond4 = 1;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(17001);
	}

	/*抽奖返回结果*/
	public void DrawRst(byte[] buff) {
		STC_GAMECMD_DRAW_LOTTERY_T rst = DataConvert.ByteToStruct<STC_GAMECMD_DRAW_LOTTERY_T>(buff);
		if (rst.nRst1 == 0) {
			// The opened box is locked so it cannot send a second draw.
			select_obj.GetComponent<DrawItem>().can_draw = false;

			/*修改背包道具*/
			if (rst.nAwardType3 == 1u) {
				ItemsManager.instance.AddItem(rst.nAwardID4, 1);
			} else if (rst.nAwardType3 == 2u) {
				EquipUnit equip;
				equip.nEquipID1 = rst.nEquipID5;
				equip.nExcelID2 = rst.nAwardID4;
				equip.nLevel3 = 1;
				equip.nExp4 = 0;
				ItemsManager.instance.AddEquip(equip);
			}
			/*修改玩家数据*/
			int cost_item_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_DRAW_LOTTERY_T>();
			// The reply is a fixed header of the struct's size, followed by nCostItemNum8 ItemUnit
			// records listing what was spent. For example, 2 records read 2 * sizeof(ItemUnit)
			// bytes starting at the header's end.
			int item_size = buff.Length - cost_item_size;
			int tool_size = U3dCmn.GetSizeofSimpleStructure<ItemUnit>() * (int)rst.nCostItemNum8;
			// A diamond draw subtracts nDiamond6. Otherwise each cost record is subtracted from
			// the bag.
			if (rst.bUseDiamond7 == 1) {
				PlayerInfoManager.instance.SubDiamonds(rst.nDiamond6);
			} else {
				byte[] array = new byte[tool_size];
				Array.Copy(buff, cost_item_size, array, 0, tool_size);
				ItemUnit[] list = DataConvert.ByteToStructArray<ItemUnit>(array, (int)rst.nCostItemNum8);
				for (int i = 0; i < list.Length; ++i) {
					ItemsManager.instance.SubItem(list[i].nExcelID1, list[i].nNum2);
				}
			}
			ShowDrawResult(rst);
			RefreshRes();
		} else if (rst.nRst1 == -11) {		//抽奖道具不足
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(209));
		} else if (rst.nRst1 == -10) {	//钻石不足
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	public void ShowDrawResult(STC_GAMECMD_DRAW_LOTTERY_T draw_result) {
		SoundManager.PlayDrawMusic();
		got_item.SetActive(true);
		if (draw_result.nAwardType3 == 1u) {	//获得道具
			ItemInfo info = U3dCmn.GetItemInfo(draw_result.nAwardID4);
			got_item_bg.spriteName = info.IconName;
			got_item_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(259), info.Name);
		} else if (draw_result.nAwardType3 == 2u) {	//获得装备
			EquipDescInfo info = U3dCmn.GetEquipDesc(draw_result.nAwardID4);
			got_item_bg.spriteName = info.IconName;
			got_item_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(259), info.Name);
		}

		// The pool is copied, and the entry whose chance type was won is removed. Each unselected
		// box then takes a random remaining entry, which is removed in turn. With 9 entries, 8
		// remain for the 8 other boxes, so none is repeated.
		List<LotteryUnit> lottery_list = new List<LotteryUnit>();
		if (free_draw_tab.isChecked) {
			for (int i = 0, length = DrawManager.Instance.free_lottery_array.Length; i < length; i ++) {
				lottery_list.Add(DrawManager.Instance.free_lottery_array[i]);
			}
			DeleteDrawLottery(lottery_list, draw_result.nAwardChanceType2);
			for (int i = 0, length = free_box_array.Length; i < length; i ++) {
				if (free_box_array[i] != select_obj) {
					int rand = UnityEngine.Random.Range(0, lottery_list.Count);
					free_box_array[i].GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameFromLotteryUnit(lottery_list[rand]);
					lottery_list.RemoveAt(rand);
				}
			}
			// The clicked box shows the opened sprite for its pool.
			select_obj.GetComponentInChildren<UISprite>().spriteName = "draw_box1_open";
		} else if (spend_draw_tab.isChecked) {
			for (int i = 0, length = DrawManager.Instance.spend_lottery_array.Length; i < length; i ++) {
				lottery_list.Add(DrawManager.Instance.spend_lottery_array[i]);
			}
			DeleteDrawLottery(lottery_list, draw_result.nAwardChanceType2);
			for (int i = 0, length = spend_box_array.Length; i < length; i ++) {
				if (spend_box_array[i] != select_obj) {
					int rand = UnityEngine.Random.Range(0, lottery_list.Count);
					spend_box_array[i].GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameFromLotteryUnit(lottery_list[rand]);
					lottery_list.RemoveAt(rand);
				}
			}
			select_obj.GetComponentInChildren<UISprite>().spriteName = "draw_box2_open";
		}
		got_tween.Play(true);
	}

	/// <summary>
	/// Only the first entry with a matching chance type is removed; if none matches, the list is
	/// left unchanged.
	/// </summary>
	public void DeleteDrawLottery(List<LotteryUnit> lottery_list, uint chance_type) {
		for (int i = 0; i < lottery_list.Count; i ++) {
			if (lottery_list[i].nChanceType1 == chance_type) {
				lottery_list.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// This reads the live diamond total and the draw-point item count, so call it after any change
	/// to either.
	/// </summary>
	public void RefreshRes() {
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		point_label.text = ItemsManager.instance.GetItem((uint)ItemExcelID.DRAW_POINT).nNum2.ToString();
	}

	/// <summary>
	/// Nine boxes form the 3x3 grid, with index 4 at the centre.
	/// </summary>
	public const int box_num = 9;
	public UICheckbox free_draw_tab;					//免费抽奖
	public GameObject free_draw_obj;
	public GameObject free_box_obj;
	public GameObject free_box_item;
	public UILabel point_label;
	public UILabel free_draw_desc;
	public GameObject free_develop_point_obj;
	public UILabel free_develop_point_label;
	public UICheckbox spend_draw_tab;					//付费抽奖
	public GameObject spend_draw_obj;
	public GameObject spend_box_obj;
	public GameObject spend_box_item;
	public UILabel diamond_label;
	public UILabel spend_draw_desc;
	public GameObject spend_develop_point_obj;
	public UILabel spend_develop_point_label;
	/// <summary>
	/// These arrays are filled by InitialFreeBox and InitialSpendBox and read by StartDraw and
	/// ShowDrawResult.
	/// </summary>
	private GameObject[] free_box_array = new GameObject[box_num];
	private GameObject[] spend_box_array = new GameObject[box_num];
	private LotteryUnit[] spend_lottery_array = new LotteryUnit[box_num];
	/// <summary>
	/// Set by FreeDraw or SpendDraw and read when the 17001 reply arrives.
	/// </summary>
	GameObject select_obj;
	public GameObject got_item;					//获得抽奖道具
	public UISprite got_item_bg;
	public UILabel got_item_name;
	public TweenScale got_tween;
	public GameObject start_btn;
	public GameObject font_prompt;
}

/*
 * A window with three tabs (resources, buildings, statuses) and a shared item panel that lists the
 * items for one status. OpenWindow sets initial_ui so that the first Update builds the content.
 * Other code can set the static flags to ask for the build tab or for a status item panel, and
 * Update switches to that tab. InitialData clears and rebuilds the grid of the checked tab. When
 * the item panel is open, it redraws that panel instead. OpenPropPanel hides the tab area and
 * lists the items for a StatusInfo. RefreshTopRes redraws the panel when player data changes.
 * DismissPanel removes that callback and destroys the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KingdomStatusWin : MonoBehaviour {
	/// <summary>
	/// Used once: Update checks the build tab and clears the flag.
	/// </summary>
	public static bool show_build_panel = false;

	public GameObject tab_obj;
	public UICheckbox res_tab;
	public UICheckbox build_tab;
	public UICheckbox status_tab;

	public GameObject res_obj;
	public GameObject res_panel;
	public UIGrid res_grid;
	public GameObject res_item;
	public UILabel protect_label;
	public UILabel cap_label;
	
	public GameObject props_obj;
	public UIDraggablePanel props_panel;
	public UIGrid props_grid;
	public GameObject props_item;
	/// <summary>
	/// Lets a tab refresh or a data refresh redraw the open item panel instead of the list under
	/// it.
	/// </summary>
	bool open_props_panel = false;

	public GameObject status_obj;
	public UIGrid status_grid;
	public GameObject status_item;

	public GameObject build_obj;
	public UIGrid build_grid;
	public GameObject build_item;

	/// <summary>
	/// Set by OpenWindow after the window is made and cleared after the next Update calls
	/// InitialData.
	/// </summary>
	bool initial_ui = false; 

	// 即将打开的分页面板
	public static bool show_atk_status_panel = false;
	public static bool show_def_status_panel = false;
	public static bool show_exp_status_panel = false;

	StatusInfo now_status_info;

	// Use this for initialization
	void Awake () {
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD){
			transform.localScale = CommonData.ipadscale;
		}

		// All content panels start hidden, and InitialData shows only the one for the checked tab.
		res_obj.SetActive(false);
		props_obj.SetActive(false);
		build_obj.SetActive(false);
		status_obj.SetActive(false);
	}

	void Start () {
		PlayerInfoManager.instance.RefreshPlayerDataCallBack += RefreshTopRes;
		RefreshTopRes ();
	}
	
	// Update is called once per frame
	void Update () {
		// 打开建造分页
		if ( show_build_panel ) {
			build_tab.isChecked = true;
			show_build_panel = false;
		}

		// 显示攻击防御子面板
		if ( show_atk_status_panel || show_def_status_panel || show_exp_status_panel ) {
			status_tab.isChecked = true;
		}

		if ( initial_ui ) {
			InitialData ();
			initial_ui = false;
		}
	}

	public static GameObject OpenWindow () {
		GameObject window = U3dCmn.GetObjFromPrefab("KingdomStatus/KingdomStatusWin");
		if ( window != null ) {
			window.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			window.GetComponent<KingdomStatusWin> ().initial_ui = true;
			// The item panel starts hidden so the first view is the tab list.
			window.GetComponent<KingdomStatusWin> ().props_obj.SetActive(false); // 隐藏属性界面，最开始显示的是tab界面
		}

		NewbieQuestManager.Instance.GuideSelectOre();

		return window;
	}

	// destory
	void DismissPanel () {
		PlayerInfoManager.instance.RefreshPlayerDataCallBack -= RefreshTopRes;
		// Gives back the depth taken by CommonData.GetDepth in OpenWindow.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);

		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	// tab按钮触发
	public void ChangePanel () {
		NewbieQuestManager.Instance.HideUIPromptArrow();
		open_props_panel = false;
		InitialData();
	}

	public void InitialData () {
		// 资源分页
		if ( res_tab.isChecked ) {

			if ( ! open_props_panel ) {
				uint protect_res = U3dCmn.GetWareHouseInfo(BuildingManager.WareHouseLevel).Protect;
				// The warehouse protection value is raised by the tech rate and floored, e.g.
				// 10000 with a rate of 0.15 gives 11500.
				protect_res = (uint)Mathf.FloorToInt(protect_res * (1 + TechnologyManager.instance.GetTechAddRate((uint)MB_TECH_BASE.TBASE_PILFER_PROTECT))); //　科技
				protect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(229), U3dCmn.GetNumStr(protect_res));

				props_obj.SetActive(false);	
				props_obj.GetComponent<UITweener> ().Reset();
				res_obj.SetActive(true);
				tab_obj.SetActive(true);

				U3dCmn.DeleteChildObj(res_grid.gameObject);
				// IDs are sorted ascending and only type 1 statuses are listed. Names use the
				// index in the full list, so they keep the sorted order but can skip numbers, such
				// as Res00 then Res03.
				ArrayList id_list = new ArrayList( CommonMB.StatusInfo_Map.Keys );	// id list
				id_list.Sort();
				for ( int i = 0; i < id_list.Count; i++ ) {
					StatusInfo info = (StatusInfo)( CommonMB.StatusInfo_Map[id_list[i]] );
					if ( info.StatusType == 1 ) {
						string obj_name = string.Format("Res{0:D2}", i);
						GameObject item_obj = NGUITools.AddChild(res_grid.gameObject, res_item);
						item_obj.name = obj_name;
						item_obj.GetComponent<ResStatusItem>().InitialData(info);
					}
				}
				res_grid.Reposition();
			} else {
				OpenPropPanel(now_status_info, false);
			}

		} else if ( build_tab.isChecked ) {	// 建造分页

			props_obj.SetActive(false);	
			props_obj.GetComponent<UITweener> ().Reset();
			tab_obj.SetActive(true);

			List<BuildingManager.BuildingStateInfo> all_building_state = BuildingManager.instance.GetAllBuildingState(); // get all state
			// Sorted with SortBuildingList: buildings under construction first, then buildable
			// ones.
			all_building_state.Sort(SortBuildingList);

			U3dCmn.DeleteChildObj(build_grid.gameObject);
			for ( int i = 0, imax = all_building_state.Count; i < imax; i++ ) {
				string obj_name = string.Format("Build{0:D2}", i);
				GameObject item_obj = NGUITools.AddChild(build_grid.gameObject, build_item);
				item_obj.name = obj_name;
				item_obj.GetComponent<BuildingStatusItem>().InitialData(all_building_state[i]);
			}
			build_grid.Reposition();

		} else if ( status_tab.isChecked ) {	// 状态分页

			// 如果即将显示属性界面
			if ( show_atk_status_panel ) {
				// Each flag is cleared before the panel opens, so Update does not reopen it on the
				// next frame.
				show_atk_status_panel = false;
				StatusInfo info = U3dCmn.GetStatusInfo((uint)CMNCMD.STATUS_DETAIL_TYPE.ATK_BOOST);
				OpenPropPanel(info, true);
				return;
			} else if ( show_def_status_panel ) {
				show_def_status_panel = false;
				StatusInfo info = U3dCmn.GetStatusInfo((uint)CMNCMD.STATUS_DETAIL_TYPE.DEF_BOOST);
				OpenPropPanel(info, true);
				return;
			} else if ( show_exp_status_panel ) {
				show_exp_status_panel = false;
				StatusInfo info = U3dCmn.GetStatusInfo((uint)CMNCMD.STATUS_DETAIL_TYPE.EXP_ACC);
				OpenPropPanel(info, true);
				return;
			}

			if ( ! open_props_panel ) {
				props_obj.SetActive(false);
				props_obj.GetComponent<UITweener> ().Reset();
				status_obj.SetActive(true);
				tab_obj.SetActive(true);
				
				U3dCmn.DeleteChildObj(status_grid.gameObject);
				ArrayList id_list = new ArrayList( CommonMB.StatusInfo_Map.Keys );	// id list
				KingdomStatusCompare helper = new KingdomStatusCompare();
				// KingdomStatusCompare puts statuses the player has now ahead of the others.
				id_list.Sort(helper);
				for ( int i = 0, imax = id_list.Count; i < imax; i++ ) {
					StatusInfo info = (StatusInfo)( CommonMB.StatusInfo_Map[id_list[i]] );
					if ( info.StatusType == 2 ) {
						string obj_name = string.Format("Status{0:D2}", i);
						GameObject item_obj = NGUITools.AddChild(status_grid.gameObject, status_item);
						item_obj.name = obj_name;
						item_obj.GetComponent<OtherStatusItem>().InitialData(info);
					}
				}
				status_grid.Reposition();
			} else {
				OpenPropPanel(now_status_info, false);
			}
		}
	}

	// 状态分页, 点击状态项
	public void OpenPropPanel ( StatusInfo info, bool reset ) {
		NewbieQuestManager.Instance.GuideUseOreItem();

		now_status_info = info;
		// 状态分页c关闭
		if ( res_tab.isChecked ) {
			res_obj.SetActive(false);	
		} else if ( status_tab.isChecked ) {
			status_obj.SetActive(false);	
		} 
		tab_obj.SetActive(false);
		props_obj.SetActive(true);
		U3dCmn.DeleteChildObj(props_grid.gameObject);
		int count = 0;

		// 排序
		info.ItemList.Sort(SortResItem);
		for ( int i = 0, imax = info.ItemList.Count; i < imax; i++ ) {
			GAMECMD.ItemUnit item = ItemsManager.instance.GetItem( info.ItemList[i] );
			ShopItemInfo shopinfo = U3dCmn.GetShopInfo( info.ItemList[i] );
			// Items the player has none of and that have no shop price are skipped. count, not i,
			// numbers the rows, so the names stay in sequence.
			if ( item.nNum2 == 0 && shopinfo.Price == 0 ) continue; // 优先显示有的

			string obj_name = string.Format("Res{0:D2}", count);
			GameObject item_obj = NGUITools.AddChild(props_grid.gameObject, props_item);
			item_obj.name = obj_name;
			item_obj.GetComponent<PropsStatusItem>().InitialData(info.ItemList[i]);
			count += 1;
		}
		props_grid.Reposition();
		// Scroll position resets only when the panel is newly opened. Refreshes keep the player's
		// place.
		if ( reset ) {
			props_panel.ResetPosition();
		}
		props_obj.GetComponent<UITweener> ().Play(true);
		open_props_panel = true;

		// 资源状态显示资源量。根据建筑物保护
		if ( info.StatusType == 1 ) {
			uint max_res = BuildingManager.instance.CalResCapacity( info.ResType );
			// Capacity gets the same tech raise as the protect amount on the resource tab.
			max_res = (uint)Mathf.FloorToInt(max_res * (1 + TechnologyManager.instance.GetTechAddRate((uint)MB_TECH_BASE.TBASE_PILFER_PROTECT))); //　科技
			uint own_res = U3dCmn.GetOwnResNumByBuilding(info.ResType);
			string temp_num = string.Empty;
			// The colour code turns the text red when the stock is at or above capacity.
			if  ( own_res >= max_res ) {
				temp_num = "[C80000]" + U3dCmn.GetNumStr(own_res) + "/" + U3dCmn.GetNumStr(max_res);
			} else {
				temp_num = U3dCmn.GetNumStr(own_res) + "/" + U3dCmn.GetNumStr(max_res);
			}
			cap_label.text = U3dCmn.GetWarnErrTipFromMB(280) + temp_num;
		} else {
			cap_label.text = string.Empty;
		}
	}
	
	// 返回状态分页
	public void ClosePropPanel ( ) {
		// tab_obj is hidden here, but InitialData shows it again for the checked tab.
		tab_obj.SetActive(false);
		props_obj.SetActive(false);	
		props_obj.GetComponent<UITweener> ().Reset();
		open_props_panel = false;
		InitialData();

		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	// 刷新顶部资源
	void RefreshTopRes () {
		if ( open_props_panel ) {
			OpenPropPanel(now_status_info, false);
		}
	}


	/// ///////////////////////////////////////////////////////
	
	// 排序函数：
	// 1.正在建，2.可激活、升级的，3.默认排序
	public int SortBuildingList( BuildingManager.BuildingStateInfo data1, BuildingManager.BuildingStateInfo data2 ) {
		// Orders first by build state 2, with ExcelID as a tie-break among those, then buildable
		// before not buildable, then by ExcelID, then by the next level's build time.
		int rst = 0;

		bool can_build1 = BuildingManager.instance.CheckCanBuild(data1.ExcelID, data1.Level);
		bool can_build2 = BuildingManager.instance.CheckCanBuild(data2.ExcelID, data2.Level);
		
		BuildingInfo building_info1 = U3dCmn.GetBuildingInfoFromMb((int)data1.ExcelID, (int)data1.Level + 1);
		BuildingInfo building_info2 = U3dCmn.GetBuildingInfoFromMb((int)data2.ExcelID, (int)data2.Level + 1);
		
		if ( data1.BuildState == 2 && data2.BuildState != 2 ) {
			rst = -1;
		} else if ( data1.BuildState != 2 && data2.BuildState == 2 ) {
			rst = 1;
		} else if ( data1.BuildState == 2 && data2.BuildState == 2 ) {
			if ( data1.ExcelID < data2.ExcelID ) {
				rst = -1;
			} else if ( data1.ExcelID > data2.ExcelID ) {
				rst = 1;
			} else {
				rst = 0;
			}
		} else if ( can_build1 && ! can_build2 ) {
			rst = -1;
		} else if ( ! can_build1 && can_build2 ) {
			rst = 1;
		} else if ( data1.ExcelID < data2.ExcelID ) {
			rst = -1;
		} else if ( data1.ExcelID > data2.ExcelID ) {
			rst = 1;
		} else if ( building_info1.BuildTime < building_info2.BuildTime ) {
			rst = -1;
		} else if ( building_info1.BuildTime > building_info2.BuildTime ) {
			rst = 1;
		} else {
			rst = 0;
		}

		return rst;
	}

	// 排序函数：
	// 1.有的，2.默认排序
	public int SortResItem( uint item1, uint item2 ) {
		// Owned items come first, then the higher RankID, so the ordering within each group runs
		// from high rank to low.
		int rst = 0; 

		bool have1 = ItemsManager.ItemMap.Contains(item1);
		bool have2 = ItemsManager.ItemMap.Contains(item2);

		ItemInfo itemInfo1 = U3dCmn.GetItemInfo( item1 );
		ItemInfo itemInfo2 = U3dCmn.GetItemInfo( item2 );

		if ( have1 && ! have2 ) {
			rst = -1;
		} else if ( ! have1 && have2 ) {
			rst = 1;
		} else if ( itemInfo1.RankID > itemInfo2.RankID ) {
			rst = -1;
		} else if ( itemInfo1.RankID < itemInfo2.RankID ) {
			rst = 1;
		} else {
			rst = 0;
		}
		
		return rst;
	}
}

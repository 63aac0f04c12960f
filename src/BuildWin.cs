/*
 * Drives the window for placing a new building. OpenWindow instantiates the prefab at the next UI
 * depth. InitialData fills a grid with one BuildingItem per offered building, and picking an item
 * calls back into OpenBuildingInfoPanel, which swaps the grid for a detail panel showing
 * requirements, cost and build time. Sort and AutoID carry the chosen building and the BuildUnit
 * autoid through to ReqBuild or ReqInstantBuild. Those send the request to BuildingManager and
 * then destroy the window, handing its depth back through CommonData.SubDepth.
 */
using UnityEngine;

public class BuildWin : MonoBehaviour 
{
	public GameObject	building_item;
	public UIDraggablePanel	building_panel;
	public UIGrid		building_grid;
	public GameObject	building_info_panel;
	public UILabel		diamond_label;
	public UISprite		building_icon;
	public UILabel		building_desc;
	public UILabel		building_name;
	public UILabel		need_castle_level_label;
	public UILabel		now_castle_level_label;
	public UISprite		castle_level_accord_icon;
	public UILabel		need_iron_label;
	public UILabel		now_iron_label;
	public UISprite		iron_accord_icon;
	public UILabel		need_oil_label;
	public UILabel		now_oil_label;
	public UISprite		oil_accord_icon;
	public UILabel		need_silicon_label;
	public UILabel		now_silicon_label;
	public UISprite		silicon_accord_icon;
	public UILabel		time_label;
	public UILabel		build_diamond_label;
    public GameObject develop_point_obj;            // 发展度对象
    public UILabel develop_point_label;             // 发展度
    public UIImageButton build_btn;
    public UIImageButton intant_build_btn;
	/// <summary>
	/// Input to InitialData: sort picks which buildings the grid offers (200 or anything else), and
	/// autoid is passed unchanged to the build request.
	/// </summary>
	public struct BuildUnit
	{
		public int 		sort;
		public uint 	autoid;
	}

	/// <summary>
	/// Copied from BuildUnit.autoid in InitialData and sent with every build request from this
	/// window.
	/// </summary>
	private uint AutoID;
	/// <summary>
	/// Holds the BuildUnit sort after InitialData, then the ID of the building picked in
	/// OpenBuildingInfoPanel. ReqBuild and ReqInstantBuild send it as the building type, so a pick
	/// has to come before either request.
	/// </summary>
	private int Sort;

	// Use this for initialization
	void Awake()
	{
		// Only iPhone and iPad get a device-specific scale; any other device keeps the prefab's
		// own scale.
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		} 
		else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) 
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	void Start ()
	{
		
	}
	public static GameObject OpenWindow()
	{
		GameObject res_asset = U3dCmn.GetObjFromPrefab ("Building/BuildWin");
		if(res_asset != null)
		{
			// The z value comes from CommonData.GetDepth so the window sits on its own depth
			// layer; DismissPanel hands the same z back to SubDepth.
			res_asset.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
        NewbieQuestManager.Instance.HidePromptArrow(200);
        NewbieQuestManager.Instance.GuideBuildMintPanel();
        NewbieQuestManager.Instance.GuideBuildFarmPanel();
		return res_asset;
	}

	/// <summary>
	/// Resets the window to grid mode on every call. The grid is shown, the detail panel is hidden
	/// with its tween reset so the next open replays it, and the diamond count is refreshed.
	/// </summary>
	public void InitialData(BuildUnit build_unit)
	{
		Sort = build_unit.sort;
		AutoID = build_unit.autoid;
		building_panel.gameObject.SetActive (true);
		building_info_panel.SetActive (false);
		building_info_panel.GetComponent<UITweener> ().Reset ();
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		// Sort 200 shows only building 200; every other sort shows buildings 100, 101 and 102. Old
		// grid children are deleted first so repeated calls don't stack items.
		if (Sort == 200)
		{
			U3dCmn.DeleteChildObj (building_grid.gameObject);
			string item_name = "item00" ;
			GameObject obj = NGUITools.AddChild (building_grid.gameObject, building_item);
			obj.name = item_name;
			BuildingDesc info = U3dCmn.GetBuildingDescFromMb(Sort);
			obj.GetComponent<BuildingItem>().InitialData(info);
			building_grid.Reposition();
		}
		else
		{
			int[] build_id = new int[3];
			build_id[0] = 100;
			build_id[1] = 101;
			build_id[2] = 102;
			U3dCmn.DeleteChildObj (building_grid.gameObject);
			for (int i = 0; i < build_id.Length; i++)
			{
				string item_name = string.Format ("item{0:D2}", i);
				GameObject obj = NGUITools.AddChild (building_grid.gameObject, building_item);
				obj.name = item_name;
				BuildingDesc info = U3dCmn.GetBuildingDescFromMb(build_id[i]);
				obj.GetComponent<BuildingItem>().InitialData(info);
				building_grid.Reposition();
			}
		}
	}

	private void DismissPanel()
	{
		CommonData.SubDepth (transform.localPosition.z);
		Destroy (gameObject);

        NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	public void OpenBuildingInfoPanel(BuildingDesc building_info)
	{
        if (develop_point_obj != null)
        {
            // The development-point badge appears only while the RiseofEmpire event runs with its
            // BUILD type open, and it shows the points of level 1.
            if (RiseofEmpireManager.Instance.start_event &&
               U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.BUILD))
            {
                BuildingInfo info = U3dCmn.GetBuildingInfoFromMb(building_info.ID, 1);
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+" + (uint)info.DevelopPoint;
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }
		Sort = building_info.ID;
		building_info_panel.gameObject.SetActive(true);
		building_info_panel.GetComponent<UITweener>().Play(true);
		building_panel.gameObject.SetActive(false);
		building_icon.spriteName = U3dCmn.GetBuildingIcon(building_info.ID);
		building_desc.text = building_info.Desc;
		building_name.text = building_info.Name;
		// Requirements are those of level 1 of the picked building. When any check fails, the
		// build button's collider is turned off so it can't be clicked; the instant-build button
		// is not touched here.
		bool is_resource_ok = RefreshResource(U3dCmn.GetBuildingInfoFromMb (building_info.ID, 1));
		if(is_resource_ok == false)
		{
			build_btn.GetComponent<Collider>().enabled = false;
            build_btn.target.spriteName = "button_disable";
		}
		else
		{
			build_btn.GetComponent<Collider>().enabled = true;
		}

        NewbieQuestManager.Instance.GuideBuildMintBtn();
        NewbieQuestManager.Instance.GuideBuildSteelBtn();
	}
	public void CloseBuildingInfoPanel()
	{
        building_info_panel.GetComponent<UITweener>().Reset();
		building_info_panel.gameObject.SetActive(false);
        building_panel.gameObject.SetActive(true);
        NewbieQuestManager.Instance.HideUIPromptArrow();
	}
	private void ReqBuild()
	{
		// Sends the picked building ID and AutoID, then closes the window straight away.
		BuildingManager.instance.ReqBuild ((uint)Sort,AutoID);
		DismissPanel();
	}
	private void ReqInstantBuild()
	{
		BuildingManager.instance.ReqInstantBuild((uint)Sort, AutoID);
		DismissPanel();
	}
	/// <summary>
	/// Fills every requirement row and returns true only if all four checks pass: castle level,
	/// iron, oil and silicon. Each row's icon is set on its own, so a failed iron check still
	/// leaves the oil and silicon rows refreshed.
	/// </summary>
	private bool RefreshResource(BuildingInfo info)
	{
		bool is_resource_ok = true;
		
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		build_diamond_label.text = info.DiamondPrice.ToString();
		uint player_res = 0;
		uint need_res = 0;
		
		player_res = BuildingManager.CastleLevel;
        // A new building here requires castle level 1, whatever info holds.
        need_res = 1;
		now_castle_level_label.text = "Lv" + player_res;
        need_castle_level_label.text = "Lv" + need_res;
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(castle_level_accord_icon,(player_res >= need_res));

		player_res = CommonData.player_online_info.Iron;
		need_res = (uint)info.Iron;
		now_iron_label.text = U3dCmn.GetNumStr(player_res);
		need_iron_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(iron_accord_icon, (player_res >= need_res));
		
		player_res = CommonData.player_online_info.Oil;
		need_res = (uint)info.Oil;
		now_oil_label.text = U3dCmn.GetNumStr(player_res);
		need_oil_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(oil_accord_icon, (player_res >= need_res));

		player_res = CommonData.player_online_info.Silicon;
		need_res = (uint)info.Silicon;
		now_silicon_label.text = U3dCmn.GetNumStr(player_res);
		need_silicon_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(silicon_accord_icon, (player_res >= need_res));
		
		time_label.text = U3dCmn.GetFullTimeStrFromSec(info.BuildTime);
        int now_time = info.BuildTime;
        // The shown time is the base build time divided by one plus the building-technology rate
        // from TechnologyManager, rounded up with Mathf.CeilToInt.
        now_time = Mathf.CeilToInt(now_time / (1 + TechnologyManager.instance.GetTechAddRate((int)CMNCMD.TECHNOLOGY.TECHNOLOGY_BUILDING)));
        time_label.text = U3dCmn.GetFullTimeStrFromSec(now_time);
		return is_resource_ok;
	}
    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}

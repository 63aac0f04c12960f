/*
 * Shows a built building's description, its next-level requirements and two action buttons, and is
 * embedded in the castle and resource-building windows. InitialBuildingData decides whether
 * another level is allowed and checks castle level and resources against that level. It then wires
 * button_1 and button_2 either to upgrade and instant upgrade (BuildState 0), or to cancel and
 * speed up with a running Countdown (BuildState 1 or 2). Clicks do no work themselves: they invoke
 * static delegates that the host window sets before calling InitialBuildingData and clears on
 * close, so only the most recently initialised host receives them.
 */
using UnityEngine;
using System.Collections;

public class BuildingInfoPanel : MonoBehaviour 
{
	public UISprite			building_icon;
	public UILabel			building_desc;
	public UILabel			building_next_desc;
	public UILabel			need_castle_level_label;
	public UILabel			now_castle_level_label;
	public UISprite			castle_level_accord_icon;
	public UILabel			need_iron_label;
	public UILabel			now_iron_label;
	public UISprite			iron_accord_icon;
	public UILabel			need_oil_label;
	public UILabel			now_oil_label;
	public UISprite			oil_accord_icon;
	public UILabel			need_silicon_label;
	public UILabel			now_silicon_label;
	public UISprite			silicon_accord_icon;
	public UIImageButton	button_1;
	public UIImageButton	button_2;
	public UILabel			time_label;
	public UILabel			diamond_label;
    public GameObject develop_point_obj;            // 发展度对象
    public UILabel develop_point_label;             // 发展度
	/// <summary>
	/// Kept so RefreshResource can read the current level, and the state-0 label check can read
	/// AutoID, after InitialBuildingData has taken the unit.
	/// </summary>
	private BuildingManager.BuildingStateInfo now_unit;
	private ServerControl now_server_control;
    /// <summary>
    /// Set false at the start of every InitialBuildingData and back to true only when a next level
    /// exists; the upgrade handlers refuse with a warning while it is false.
    /// </summary>
    private bool can_upgrade = true;

	/// <summary>
	/// Static hooks shared by every panel instance. CastleInfoWin and ResBuildingInfoWin assign
	/// them in InitialData and null them in DismissPanel, and each click handler checks for null
	/// before invoking.
	/// </summary>
	public delegate void UpgradeDelegate();
	public static UpgradeDelegate UpgradeCallBack = null;

	public delegate void InstantUpgradeDelegate();
	public static InstantUpgradeDelegate InstantUpgradeCallBack = null;

	public delegate void CancelUpgradeDelegate();
	public static CancelUpgradeDelegate CancelsUpgradeCallBack=null;
	
	public delegate void SpeedUpDelegate();
	public static SpeedUpDelegate SpeedUpCallBack=null;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void InitialBuildingData(BuildingManager.BuildingStateInfo unit)
	{
		ServerControl tmp_server_control = U3dCmn.GetServerControl(4);
		// A unit whose ExcelID has no BuildingInfo_Map entry leaves the whole panel unchanged.
		if(CommonMB.BuildingInfo_Map.Contains((int)unit.ExcelID))
		{
			now_unit = unit;
			// Stays default-constructed when no next level is allowed, so the requirement rows,
			// development points and price below are read from it as is.
			BuildingInfo next_building_info = new BuildingInfo();	
            can_upgrade = false;
            // A positive server-control Value is the level cap; a Value of 0 makes 60 the cap.
            // With Value 30, Level 29 loads level 30's info while Level 30 leaves can_upgrade
            // false. With Value 0, Level 59 can upgrade and Level 60 cannot. A negative Value
            // matches neither branch, so no upgrade is offered.
            if (tmp_server_control.Value != 0 || unit.Level != 60)
            {
                if (tmp_server_control.Value > 0 && unit.Level < tmp_server_control.Value)
                {
                    next_building_info = U3dCmn.GetBuildingInfoFromMb((int)unit.ExcelID, (int)unit.Level + 1);
                    can_upgrade = true;
                }
                else if (tmp_server_control.Value == 0 && unit.Level < 60)
                {
                    next_building_info = U3dCmn.GetBuildingInfoFromMb((int)unit.ExcelID, (int)unit.Level + 1);
                    can_upgrade = true;
                }
            }
            // The shown development points are those of the next level, and only while the
            // RiseofEmpire event runs with its BUILD type open.
            if (develop_point_obj != null)
            {
                if (RiseofEmpireManager.Instance.start_event &&
                   U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.BUILD))
                {
                    develop_point_obj.SetActive(true);
                    develop_point_label.text = "+" + (uint)next_building_info.DevelopPoint;
                }
                else
                {
                    develop_point_obj.SetActive(false);
                }
            }
			bool is_resource_ok = RefreshResource(next_building_info);
            BuildingDesc desc_info = U3dCmn.GetBuildingDescFromMb((int)unit.ExcelID);
            building_icon.spriteName = U3dCmn.GetBuildingIcon(desc_info.ID);
			building_desc.text = desc_info.Desc;
            building_next_desc.text = GetBuildingDesc(unit, desc_info);
			// State 0 shows the upgrade actions, and states 1 and 2 show cancel and speed-up. Any
			// other state leaves the buttons as they were, apart from the text and rows filled
			// above.
			if(unit.BuildState==0)
			{		
                if (now_unit.AutoID != (uint)CMNCMD.MBAutoID.SALES)
                {
                    button_1.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(37);
                }
				button_2.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(38);
				UIEventListener.Get(button_1.gameObject).onClick = UpgradeBuilding;
				UIEventListener.Get(button_2.gameObject).onClick = InstantUpgradeBuilding;
				// A disabled button gets the disabled sprite; an enabled button gets its collider
				// and normal sprite back.
				button_2.GetComponent<Collider>().enabled = true;
				button_2.target.spriteName = button_2.normalSprite;
				// Short resources disable only the normal upgrade button. The instant button is
				// also disabled only when the castle-level row exists and the castle is below the
				// next level: a castle at 5 with a level-5 building needs 6 and blocks both.
				if(is_resource_ok == false)
				{
					button_1.GetComponent<Collider>().enabled = false;
					button_1.target.spriteName = "button_disable";

					if(BuildingManager.CastleLevel < (now_unit.Level + 1) && need_castle_level_label != null)
					{
						button_2.GetComponent<Collider>().enabled = false;
						button_2.target.spriteName = "button_disable";
					}
				}
				else
				{
					button_1.GetComponent<Collider>().enabled = true;
					button_1.target.spriteName = button_1.normalSprite;
				}
                int now_time = next_building_info.BuildTime;
                now_time = Mathf.CeilToInt(now_time / (1 + TechnologyManager.instance.GetTechAddRate((int)CMNCMD.TECHNOLOGY.TECHNOLOGY_BUILDING)));
				time_label.text = U3dCmn.GetFullTimeStrFromSec(now_time);
				// Ends any countdown left from an earlier state-1/2 display, which would otherwise
				// keep overwriting time_label each second.
				StopCoroutine("Countdown");
				diamond_label.text = next_building_info.DiamondPrice.ToString();
			}
			else if(unit.BuildState == 1 ||unit.BuildState == 2 )
			{
				// Build under way: the buttons are rewired to cancel and speed up, and both are
				// enabled whatever the resources.
				button_1.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(42);
				button_2.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(43);
				UIEventListener.Get(button_1.gameObject).onClick = CancelUpgrade;
				UIEventListener.Get(button_2.gameObject).onClick = SpeedUp;
				button_1.GetComponent<Collider>().enabled = true;
				button_1.target.spriteName = button_1.normalSprite;
				button_2.GetComponent<Collider>().enabled = true;
				button_2.target.spriteName = button_2.normalSprite;

				// Started by name so the StopCoroutine("Countdown") calls can end it; stopping
				// first keeps a re-initialisation from running two countdowns on one label.
				StopCoroutine("Countdown");
				StartCoroutine("Countdown",unit.BuildEndTime);
				// Speed-up cost is charged per started time unit, e.g. 250 s left with UnitTime 60
				// and UnitCost 2 gives 5 × 2 = 10 before the discount.
				int second = unit.BuildEndTime - DataConvert.DateTimeToInt(System.DateTime.Now);
                int acc_units = Mathf.CeilToInt(second / CommonMB.Accelerate_Info.UnitTime);
                int acc_diamond = acc_units * CommonMB.Accelerate_Info.UnitCost;
                diamond_label.text = U3dCmn.GetAccelerateDiscount(acc_diamond).ToString();
			}
		}
	}
    /// <summary>
    /// Shows tip 59 instead of upgrading when InitialBuildingData found no next level, and
    /// InstantUpgradeBuilding applies the same check. The host's callback makes the actual request.
    /// </summary>
    private void UpgradeBuilding(GameObject obj)
    {
        if(!can_upgrade)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(59));
            return;
        }
        if (UpgradeCallBack != null)
        {
            UpgradeCallBack();
        }
    }
    private void InstantUpgradeBuilding(GameObject obj)
    {
        if (!can_upgrade)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(59));
            return;
        }
        if (InstantUpgradeCallBack != null)
        {
            InstantUpgradeCallBack();
        }
    }
    private void CancelUpgrade(GameObject obj)
    {
        if (CancelsUpgradeCallBack != null)
        {
            CancelsUpgradeCallBack();
        }
    }
    private void SpeedUp(GameObject obj)
    {
        if (SpeedUpCallBack != null)
        {
            SpeedUpCallBack();
        }
    }
    /// <summary>
    /// Checks the same four rows as the building window's check, but the castle requirement is the
    /// current level plus one (Level 4 needs Lv5). It is checked only when need_castle_level_label
    /// is assigned, so a prefab without that row skips it.
    /// </summary>
    private bool RefreshResource(BuildingInfo info)
    {
        bool is_resource_ok = true;
		uint player_res = 0;
		uint need_res = 0;

		if(need_castle_level_label != null)
		{
			player_res = BuildingManager.CastleLevel;
			need_res =  now_unit.Level + 1;
			now_castle_level_label.text = "Lv" + player_res;
			need_castle_level_label.text = "Lv" + need_res;
			is_resource_ok = (player_res >= need_res) && is_resource_ok;
			U3dCmn.ShowIsOkIcon(castle_level_accord_icon,(player_res >= need_res));
		}

		player_res = CommonData.player_online_info.Iron;
		need_res = (uint)info.Iron;
		now_iron_label.text = U3dCmn.GetNumStr(player_res);
		need_iron_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(iron_accord_icon,(player_res >= need_res));

		player_res = CommonData.player_online_info.Oil;
		need_res = (uint)info.Oil;
		now_oil_label.text = U3dCmn.GetNumStr(player_res);
		need_oil_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(oil_accord_icon,(player_res >= need_res));

		player_res = CommonData.player_online_info.Silicon;
		need_res = (uint)info.Silicon;
		now_silicon_label.text = U3dCmn.GetNumStr(player_res);
		need_silicon_label.text = U3dCmn.GetNumStr(need_res);
		is_resource_ok = (player_res >= need_res) && is_resource_ok;
		U3dCmn.ShowIsOkIcon(silicon_accord_icon,(player_res >= need_res));

        return is_resource_ok;
    }
    /// <summary>
    /// Fills the type's NextLevelDesc format string with stats looked up by the current Level, not
    /// Level + 1. A missing table entry leaves the values at 0, and an unlisted type returns an
    /// empty string.
    /// </summary>
    public string GetBuildingDesc(BuildingManager.BuildingStateInfo state_info, BuildingDesc desc_info)
    {
        string s = string.Empty;
        switch ((BuildSort)state_info.ExcelID)
        {
            case BuildSort.BUILD_HQ:
                {
                    s = string.Format(desc_info.NextLevelDesc, state_info.Level);
                }
                break;
            case BuildSort.BUILD_BARRACK:
                {
                    // Fractional rates are scaled by 100 and rounded by Convert.ToInt32, so
                    // TrainAcc 0.15 gives 15; the other rate cases do the same.
                    int add_rate = 0;
                    if (CommonMB.BarrackInfo_Map.Contains(state_info.Level))
                    {
                        BarrackInfo tmp_info = (BarrackInfo)CommonMB.BarrackInfo_Map[state_info.Level];
                        add_rate = System.Convert.ToInt32(tmp_info.TrainAcc * 100);
                    }
                     s = string.Format(desc_info.NextLevelDesc, add_rate);
                }
                break;
            case BuildSort.BUILD_MECH_PLANT:
                {
                    int add_rate = 0;
                    if (CommonMB.MechPlantInfo_Map.Contains(state_info.Level))
                    {
                        MechPlantInfo tmp_info = (MechPlantInfo)CommonMB.MechPlantInfo_Map[state_info.Level];
                        add_rate = System.Convert.ToInt32(tmp_info.TrainAcc * 100);
                    }
                    s = string.Format(desc_info.NextLevelDesc, add_rate);
                }
                break;
            case BuildSort.BUILD_SCIENCE:
                {
                    int add_rate = 0;
                    if (CommonMB.UniversityInfo_Map.Contains(state_info.Level))
                    {
                        UniversityInfo tmp_info = (UniversityInfo)CommonMB.UniversityInfo_Map[state_info.Level];
                        add_rate = System.Convert.ToInt32(tmp_info.ResearchAcc * 100);
                    }
                    s = string.Format(desc_info.NextLevelDesc, add_rate);
                }
                break;
            case BuildSort.BUILD_WAREHOUSE:
                {
                    uint resource = 0;
                    uint protect = 0;
                    if (CommonMB.WareHouseInfo_Map.Contains(state_info.Level))
                    {
                        WareHouseInfo tmp_info = (WareHouseInfo)CommonMB.WareHouseInfo_Map[state_info.Level];
                        resource = tmp_info.Storage;
                        protect = tmp_info.Protect;
                    }
                    s = string.Format(desc_info.NextLevelDesc, U3dCmn.GetNumStr(resource));
                }
                break;
            case BuildSort.BUILD_WALL:
                {
                    int add_rate = 0;
                    if (CommonMB.CityWallInfo_Map.Contains(state_info.Level))
                    {
                        CityWallInfo tmp_info = (CityWallInfo)CommonMB.CityWallInfo_Map[state_info.Level];
                        add_rate = System.Convert.ToInt32(tmp_info.DefenseEnhance * 100);
                    }
                    s = string.Format(desc_info.NextLevelDesc, add_rate);
                }
                break;
            case BuildSort.BUILD_WORKSHOP:
                {
                    int add_rate = 0;
                    if (CommonMB.WorkShopInfo_Map.Contains(state_info.Level))
                    {
                        WorkShopInfo tmp_info = (WorkShopInfo)CommonMB.WorkShopInfo_Map[state_info.Level];
                        add_rate = System.Convert.ToInt32(tmp_info.Acc * 100);
                    }
                    s = string.Format(desc_info.NextLevelDesc, add_rate);
                }
                break;
            case BuildSort.BUILD_MARKET:
                {
                    uint protect = 0;
                    uint count = 0;
                    int add_rate = 0;
                    // Market stats come from U3dCmn.GetMarketInfo with no Contains check, and fill
                    // three placeholders: caravan count, formatted capacity and speed-up rate.
                    MarketInfo info = U3dCmn.GetMarketInfo(state_info.Level);

                    count = info.CaravanNum;
                    protect = info.Capacity;
                    add_rate = System.Convert.ToInt32(info.SpeedUp * 100);
                    s = string.Format(desc_info.NextLevelDesc, count, U3dCmn.GetNumStr(protect), add_rate);
                }
                break;
            case BuildSort.BUILD_HIDE_IRON:
            case BuildSort.BUILD_HIDE_OIL:
            case BuildSort.BUILD_HIDE_SILICON:
            case BuildSort.BUILD_SAVING_VESSEL:
                {
                    uint maxproduct = 0;
                    uint protect = 0;
                    // Resource-building rows are keyed by ExcelID and Level joined by an
                    // underscore, so ExcelID 7 at Level 3 looks up "7_3". Production is multiplied
                    // by 60 before display, so 25 becomes 1500.
                    string index = state_info.ExcelID + "_" + state_info.Level;
                    if (CommonMB.CityResInfo_Map.Contains(index))
                    {
                        CityResInfo tmp_info = (CityResInfo)CommonMB.CityResInfo_Map[index];
                        maxproduct = tmp_info.Production * 60;
                        protect = tmp_info.Capacity;
                    }
                    s = string.Format(desc_info.NextLevelDesc, U3dCmn.GetNumStr(maxproduct), U3dCmn.GetNumStr(protect));
                }
                break;
            default:
                break;
        }
        return s;
    }
    /// <summary>
    /// Updates time_label once a second until the end time, in seconds on the same scale as
    /// DataConvert.DateTimeToInt. An end time already past skips the loop and leaves the label
    /// untouched.
    /// </summary>
    private IEnumerator Countdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
        if (sec < 0){ sec = 0;}
        while(sec!=0)
        {
            // Remaining time is recomputed from the clock on each pass rather than decremented, so
            // late frames don't make the display drift. It is clamped at 0, which ends the loop
            // after zero is shown.
            sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (sec < 0){ sec = 0;}
            int hour = sec/3600;
            int minute= (sec/60)%60;
            int second= sec%60;
            time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
            yield return new WaitForSeconds(1.0f);
        }
    }
}

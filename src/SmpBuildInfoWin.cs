/*
 * Shows what the next level of a building requires: castle level, iron, oil and silicon. Each
 * requirement is shown next to the player's current value and an OK or not-OK icon. OpenWindow
 * creates the window at the next UI depth, and DismissPanel returns that depth.
 */
using UnityEngine;
using CMNCMD;

public class SmpBuildInfoWin : MonoBehaviour {
	
	public UILabel need_castle_level_label;
	public UILabel now_castle_level_label;
	public UISprite castle_level_accord_icon;
	
	public UILabel need_iron_label;
	public UILabel now_iron_label;
	public UISprite iron_accord_icon;
	public UILabel need_oil_label;
	public UILabel now_oil_label;
	public UISprite oil_accord_icon;
	public UILabel need_silicon_label;
	public UILabel now_silicon_label;
	public UISprite silicon_accord_icon;

	public GameObject castle_term;
	public GameObject other_term;

	void Awake(){
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE){
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType () == DEVICE_TYPE.IPAD){
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameObject OpenWindow(){
		GameObject obj = U3dCmn.GetObjFromPrefab("KingdomStatus/SmpBuildInfoWin");
		if(obj != null){
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		
		return obj;
	}
	
	void DismissPanel(){
		CommonData.SubDepth(transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Requirements are read for Level + 1. For a non-castle building at Lv4, the castle must be at
	/// least Lv5.
	/// </summary>
	public void InitialData(BuildingManager.BuildingStateInfo state){
		BuildingInfo building_info = U3dCmn.GetBuildingInfoFromMb((int)state.ExcelID, (int)state.Level + 1);
		uint now_condition = 0;
		uint need_condition = 0;
		
		now_condition = BuildingManager.CastleLevel;
		// ExcelID 1 skips the castle-level row and moves the remaining rows up 10 units to fill
		// the gap.
		if(state.ExcelID == 1){
			castle_term.SetActive(false);
			other_term.transform.localPosition += new Vector3(0, 10, 0);
		}
		else{
			need_condition = state.Level + 1;
			now_castle_level_label.text = "Lv" + now_condition;
			need_castle_level_label.text = "Lv" + need_condition;
			U3dCmn.ShowIsOkIcon(castle_level_accord_icon, now_condition >= need_condition);
		}
		
		
		// Each resource row compares the player's current stock with the next level's cost;
		// ShowIsOkIcon receives true when the stock is enough.
		now_condition = CommonData.player_online_info.Iron;
		need_condition = (uint)building_info.Iron;
		now_iron_label.text = U3dCmn.GetNumStr(now_condition);
		need_iron_label.text = U3dCmn.GetNumStr(need_condition);
		U3dCmn.ShowIsOkIcon(iron_accord_icon, now_condition >= need_condition);
		
		now_condition = CommonData.player_online_info.Oil;
		need_condition = (uint)building_info.Oil;
		now_oil_label.text = U3dCmn.GetNumStr(now_condition);
		need_oil_label.text = U3dCmn.GetNumStr(need_condition);
		U3dCmn.ShowIsOkIcon(oil_accord_icon, now_condition >= need_condition);
		
		now_condition = CommonData.player_online_info.Silicon;
		need_condition = (uint)building_info.Silicon;
		now_silicon_label.text = U3dCmn.GetNumStr(now_condition);
		need_silicon_label.text = U3dCmn.GetNumStr(need_condition);
		U3dCmn.ShowIsOkIcon(silicon_accord_icon, now_condition >= need_condition);
	}
}

/*
 * Shows one march's troop layout and status in a window built from a prefab. OpenWindow creates
 * the window at the next depth from CommonData, and DismissPanel gives that depth back before
 * destroying it. The caller sets the static combat_type, march_type, collect_rate and
 * collect_left_time, then calls InitialData with the army deployment. InitialData rebuilds a slot
 * for each troop position and fills in the status text by combat type. RecallTroops asks for
 * confirmation and, if the player confirms, recalls the march held in now_event_id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 出征详情界面.
/// </summary>
public class MarchDetailWin : MonoBehaviour {
	public GameObject position_obj = null;
	public GameObject soldier_item = null;
	public UILabel march_status_title = null;
	public UILabel march_status_label = null;
	public UILabel collect_label = null;			//采集产量.
	/// <summary>
	/// Static, so the value is shared by every window instance. InitialData reads it along with
	/// combat_type, march_type and collect_rate, so all of them must be assigned before that call.
	/// </summary>
	public static int collect_left_time = 0;
	public static uint combat_type = 0;
	public static uint march_type = 0;	//返回类型.
	public GameObject transport_icon = null;
	public UILabel transport_label = null;

	public ulong now_event_id = 0;	//当前行军编号.

	public GameObject recall_btn = null;			//召回按钮.

	public static int collect_rate = 0;

	public List<GameObject> soldier_list = new List<GameObject>();
	void Awake(){
		// Only iPhone and iPad get a scale override; any other device keeps the prefab's scale.
		if (U3dCmn.GetDeviceType ()== CMNCMD.DEVICE_TYPE.IPHONE) {
			this.transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType ()== CMNCMD.DEVICE_TYPE.IPAD) {
			this.transform.localScale = CommonData.ipadscale;
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 打开窗口.
	/// </summary>
	public static GameObject OpenWindow(){
		GameObject GO_win = U3dCmn.GetObjFromPrefab ("March/MarchDetailWin");
		if (GO_win != null) {
			// The z value is the depth taken from CommonData. DismissPanel hands this same z back
			// to SubDepth.
			GO_win.transform.localPosition = new Vector3 (0, 0, CommonData.GetDepth ());
		}	
		return GO_win;
	}

	/// <summary>
	/// 关闭窗口.
	/// </summary>
	void DismissPanel(){
		// Releases the depth claimed in OpenWindow, so it must run before the object is destroyed.
		CommonData.SubDepth (this.transform.localPosition.z);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// 根据部队配置，初始化数据.
	/// </summary>
	public void InitialData(GAMECMD.ArmyDeploy[] army_array){
		// Old slots are removed and the list is cleared, so repeated calls do not stack duplicate
		// slots.
		U3dCmn.DeleteChildObj (position_obj);
		soldier_list.Clear ();
		transport_icon.SetActive (false);
		for (int i = 0; i < SoldierManager.MaxTroopNum; i++) {
			string item_name = string.Format ("Pos{0}", i);
			GameObject new_item = NGUITools.AddChild (position_obj, soldier_item);
			new_item.name = item_name;
			// Slot i sits at column i / MAX_COLUMN and row i % MAX_COLUMN. Columns step 145 to the
			// left and rows step 55 down from (183, 10). For example, if MAX_COLUMN were 3, i = 4
			// gives column 1, row 1, at (38, -45).
			int column = i / (int)BattleLogicManager.MAX_COLUMN;
			int row = i % BattleLogicManager.MAX_COLUMN;
			new_item.transform.localPosition = new Vector3 (-column * 145 + 183, -row * 55 + 10, 0);
			GameObject GO_icon = U3dCmn.GetChildObjByName (new_item, "SoldierIcon");
			// The icon stays hidden unless a deployment entry fills this slot in the loop below.
			GO_icon.SetActive (false);
			soldier_list.Add(new_item);
		}
		// Only the combat types listed here set the labels and the recall button. Any other type
		// leaves them as the prefab or an earlier call left them.
		if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_Collect) {
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB(437);
			collect_label.text = string.Empty;
			int traffic = 0;
			// Carrying capacity is each entry's per-soldier Traffic times its count, summed. For
			// example, 5 × 100 plus 2 × 50 gives 600.
			for(int i = 0, imax = army_array.Length; i < imax; i++){
				traffic += U3dCmn.GetSoldierInfoFromMb((int)army_array[i].nExcelID3, (int)army_array[i].nLevel4).Traffic
					* (int)army_array[i].nNum5;
			}
			transport_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(230), U3dCmn.GetNumStr((uint)traffic));
			transport_icon.SetActive(true);
			// Recall is offered only while the march is in the departing-from-city state.
			if( march_type == (uint)GAMECMD.MARCHTYPE.MarchType_DepartureCity){
				recall_btn.SetActive(true);
			}else{
				recall_btn.SetActive(false);
			}
		} 
		else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_marchCheckAnalog) {
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB (148);
			collect_label.text = string.Format (U3dCmn.GetWarnErrTipFromMB (184), U3dCmn.GetNumStr ((uint)collect_rate), U3dCmn.GetSmpTimeStrFromSec (collect_left_time));
			recall_btn.SetActive (false);
		} 
		else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_SuperResource) {
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB (267);
			collect_label.text = string.Empty;
			recall_btn.SetActive (false);
		} 
		else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_Snatch) {
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB(374);
			// The remaining minutes are seconds / 60 + 1 in integer maths. So 150 s shows 3, and
			// an exact 120 s also shows 3.
			collect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(369), U3dCmn.GetNumStr((uint)collect_rate), collect_left_time / 60  + 1 );
			recall_btn.SetActive(false);
		} else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_RepatriatePow) { //遣返战俘.
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB(381);
			collect_label.text = string.Empty;
			if( march_type == (uint)GAMECMD.MARCHTYPE.MarchType_DepartureCity){
				recall_btn.SetActive(true);
			}else{
				recall_btn.SetActive(false);
			}
		} 
		else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_TributeTransport) {
			march_status_label.text = string.Empty;
			collect_label.text = string.Empty;
			recall_btn.SetActive(false);
		} 
		else if (combat_type == (uint)GAMECMD.CombatTye.CombatTye_Rebel) {
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB(438);
			collect_label.text = string.Empty;
			int traffic = 0;
			for(int i = 0, imax = army_array.Length; i < imax; i++){
				traffic += U3dCmn.GetSoldierInfoFromMb((int)army_array[i].nExcelID3, (int)army_array[i].nLevel4).Traffic
					* (int)army_array[i].nNum5;
			}
			transport_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(230), U3dCmn.GetNumStr((uint)traffic));
			transport_icon.SetActive(true);
			if( march_type == (uint)GAMECMD.MARCHTYPE.MarchType_DepartureCity){
				recall_btn.SetActive(true);
			}else{
				recall_btn.SetActive(false);
			}
		} else if(combat_type == (uint)GAMECMD.CombatTye.CombatTye_InviteMassAttack){ //普通集结.
			march_status_label.text = U3dCmn.GetWarnErrTipFromMB(439);
			collect_label.text = string.Empty;
			if( march_type == (uint)GAMECMD.MARCHTYPE.MarchType_DepartureCity){
				recall_btn.SetActive(true);
			}else{
				recall_btn.SetActive(false);
			}
		}
		// Each entry is placed at index nRow1 * MAX_COLUMN + nCol2 in soldier_list. That index
		// must fall below MaxTroopNum, or the list lookup throws.
		int army_cnt = army_array.Length;
		for (int i = 0; i < army_cnt; i++) {
			GAMECMD.ArmyDeploy army = army_array [i];
			int soldier_pos = (int)(army.nRow1 * BattleLogicManager.MAX_COLUMN + army.nCol2);
			GameObject soldier_item = soldier_list[soldier_pos];
			SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb ((int)army.nExcelID3, (int)army.nLevel4);
			UISprite soldier_icon = U3dCmn.GetChildObjByName (soldier_item, "SoldierIcon").GetComponent<UISprite>();
			soldier_icon.gameObject.SetActive(true);
			UILabel soldier_name = U3dCmn.GetChildObjByName (soldier_item, "SoldierName").GetComponent<UILabel>();
			UILabel soldier_num = U3dCmn.GetChildObjByName (soldier_item, "Num").GetComponent<UILabel>();
			soldier_name.text = soldier_info.Name;
			soldier_num.text = army.nNum5.ToString ();
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID (soldier_info.ExcelID, soldier_info.Level);
		}
	}

	/// <summary>
	/// 召回对应行军.
	/// </summary>
	public void RecallTroops(){
		int recall_need_lord_power = U3dCmn.GetCmnDefNum(31);	//召回需要统帅能力.
		string ConfirmStr = string.Format(U3dCmn.GetWarnErrTipFromMB(386) , recall_need_lord_power);
		// SureRecallTroops runs only if the player confirms in the pop-up.
		PopConfirmWin.instance.ShowPopWin (ConfirmStr,new UIEventListener.VoidDelegate(SureRecallTroops));
	}
	
	void SureRecallTroops(GameObject obj){
		// The recall targets whatever march id now_event_id holds at the moment of confirmation.
		MarchManager.instance.RecallMarchTroops ((ulong)now_event_id);
	}
}

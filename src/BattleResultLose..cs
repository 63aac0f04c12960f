/*
 * Shows a window after a lost battle that links to ways of strengthening troops. It is scaled per
 * device in Awake and opened at the next UI depth by OpenWindow, and DismissPanel returns that
 * depth and destroys it. Each button handler opens a different window.
 */
using UnityEngine;
using CommandData;

public class BattleResultLose : MonoBehaviour {
	// Use this for initialization
	private void Awake () {
		//物体缩放
		if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE ){
			transform.localScale = CommonData.iphonescale;
		}else if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD ){
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	private void Start () {
	
	}

	// Update is called once per frame
	private void Update () {
	
	}
	
	/// <summary>
	/// 打开窗口
	/// </summary>
	public static GameObject OpenWindow() {
		GameObject obj = U3dCmn.GetObjFromPrefab("Battle/BattleResultLose");
		if(obj != null){
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return obj;
	}
	
	/// <summary>
	/// 关闭面板
	/// </summary>
	private void DismissPanel() {
		CommonData.SubDepth(transform.localPosition.z);
		Destroy( this.gameObject );
	}
	
	//强化训练
	private void EnhanceTrain() {
		// Sets a static flag before opening so the barracks window shows its soldier panel.
		// EnhanceTech and EnhanceSkill follow the same pattern.
		BarrackWin.ShowSoldierPanel = true;
		BuildingManager.instance.OpenBarrackWin( 4 );
	}
	
	//强化科技
	private void EnhanceTech() {
		UniversityWin.ShowTechPanel = true;
		BuildingManager.instance.OpenUniversityWin();
	}
	
	//强化技能
	private void EnhanceSkill() {
		CharInfoWin.show_skill_panel = true;
		CharInfoWin.OpenWindow();
	}
	
	//强化装备
	private void EnhanceEquip() {
		AircraftCarrierWin.OpenWindow();
	}
	
	//强化指挥官
	private void EnhanceCom() {
		// Opens the same window as EnhanceSkill but leaves show_skill_panel unchanged.
		CharInfoWin.OpenWindow();
	}

}

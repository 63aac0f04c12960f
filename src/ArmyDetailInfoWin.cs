/*
 * Shows the details of one soldier type in a popup window. Awake scales the window for the device,
 * OpenWindow loads it at the current UI depth, and InitialData then fills every label and icon.
 * InitialData takes type and level from the given unit and looks up the static soldier record. It
 * reads the owned count from either the defense list or the regular list, chosen by the static
 * show_defense_troop flag. ShowAttackView restyles the sprites under defender_obj, and
 * DismissPanel hands the depth back before destroying the window.
 */
using UnityEngine;
using System;


public class ArmyDetailInfoWin : MonoBehaviour {
	public UISprite soldier_icon;
	public UILabel soldier_name;
	public UILabel soldier_strong;
	public UILabel soldier_weak;
	public UILabel soldier_talent;
	public UILabel soldier_transport;
	public UILabel soldier_num;
	
	//Attack Panel
	public GameObject defender_obj;
	public UILabel atk_label;
	public UILabel def_label;
	public UILabel accurate_label;
	public UILabel resist_label;
	public UILabel crit_label;
	public UILabel avoid_label;

	public UILabel death_rate_label;
	
	// Use this for initialization
	void Awake () {
		// Device types other than iPhone and iPad keep the prefab's own scale.
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale=CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale=CommonData.ipadscale;
		}
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// The window's z comes from CommonData.GetDepth(). The caller must call InitialData on the
	/// returned object, which is null when the prefab does not load.
	/// </summary>
	public static GameObject OpenWindow()
	{
		GameObject win_obj=U3dCmn.GetObjFromPrefab("March/ArmyDetailInfoWin");
		if (win_obj!=null)
		{
			win_obj.transform.localPosition=new Vector3(0,0,CommonData.GetDepth());
		}
		return win_obj;
	}

	/// <summary>
	/// SubDepth receives this window's own z, so it has to be the same z that OpenWindow assigned.
	/// </summary>
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Only the type (nExcelID1) and level (nLevel2) of soldier_unit are used for lookups. The
	/// count shown comes from SoldierManager, not from soldier_unit.nNum3.
	/// </summary>
	public void InitialData(GAMECMD.ArmyUnit soldier_unit)
	{
		SoldierMBInfo info=U3dCmn.GetSoldierInfoFromMb((int)soldier_unit.nExcelID1,(int)soldier_unit.nLevel2);
		GAMECMD.ArmyUnit unit=new GAMECMD.ArmyUnit();
		// The flag is one-shot: it is cleared here, so the next window shows the regular count
		// unless a caller sets the flag again first.
		if (show_defense_troop)
		{
			unit=SoldierManager.instance.GetMyDefenseSoldierInfo((uint)info.ExcelID,(uint)info.Level);
			show_defense_troop=false;
		}else{
			unit=SoldierManager.instance.GetMySoldierInfo((uint)info.ExcelID,(uint)info.Level);
		}

		ShowAttackView(info.ExcelID);
		SoldierDescInfo desc=U3dCmn.GetSoldierDescFromMb((int)soldier_unit.nExcelID1,(int)soldier_unit.nLevel2);
		soldier_name.text =info.Name;
		soldier_num.text=string.Format(U3dCmn.GetWarnErrTipFromMB(35),unit.nNum3);
		int weak_id = 0;
		int strong_id = 0;
		// GetCounterSoldier fills both refs. strong_id is shown as strong-against and weak_id as
		// weak-against, both titled from their level-1 entry.
		U3dCmn.GetCounterSoldier(info.ExcelID,ref weak_id,ref strong_id);
		soldier_strong.text=string.Format(U3dCmn.GetWarnErrTipFromMB(140),U3dCmn.GetSoldierDescFromMb(strong_id,1).Title);
		soldier_weak.text=string.Format(U3dCmn.GetWarnErrTipFromMB(141),U3dCmn.GetSoldierDescFromMb(weak_id,1).Title);
		soldier_transport.text=string.Format(U3dCmn.GetWarnErrTipFromMB(121),info.Traffic);
		soldier_talent.text=U3dCmn.GetSoldierTalentStr(info);
		
		soldier_icon.spriteName=U3dCmn.GetIconFromSoldierID(info.ExcelID,info.Level);
		// Bonuses are fractions looked up by type only, not by level. With ATK 100 and
		// total_atk_add 0.15, gained_atk is 15, and it is shown after the base value behind the
		// green colour markup.
		float total_atk_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.ATK);
		float total_def_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.DEF);
		float gained_atk=info.ATK*total_atk_add;
		float gained_def=info.DEF*total_def_add;

		atk_label.text=info.ATK+"[00FF00]+"+U3dCmn.GetFloatStr(gained_atk,2);
		def_label.text=info.DEF+"[00FF00]+"+U3dCmn.GetFloatStr(gained_def,2);
		float total_crit_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.CRIT);
		float total_resist_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.RESIST);
		float total_accurate_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.ACCURATE);
		float total_avoid_add=U3dCmn.CalSoldierTotalAdd(soldier_unit.nExcelID1,CMNCMD.PropertyType.AVOID);
		// Fractions become whole percents through Convert.ToInt32, which rounds half to even. For
		// example, 0.125 gives 12.5, which becomes "12%".
		crit_label.text=Convert.ToInt32(total_crit_add*100)+"%";
		resist_label.text=Convert.ToInt32(total_resist_add*100)+"%";
		accurate_label.text=Convert.ToInt32(total_accurate_add*100)+"%";
		avoid_label.text=Convert.ToInt32(total_avoid_add*100)+"%";

		// The same percent conversion is used here: a DeathRate of 0.3 becomes 30 and is placed
		// into tip 445.
		float death_rate=U3dCmn.GetSoldierDeathRateFromMb(info.ExcelID,info.Level,1).DeathRate;
		int death_rate_int=Convert.ToInt32(death_rate*100);
		death_rate_label.text=string.Format(U3dCmn.GetWarnErrTipFromMB(445),death_rate_int);
	}


	/// <summary>
	/// soldier_type is the ExcelID. For types 1 to 3, the listed child names get the defender style
	/// and every other sprite the plain style. Type 4 styles every sprite, and any other type
	/// leaves the sprites unchanged.
	/// </summary>
	void ShowAttackView(int soldier_type)
	{		
		// The sprites are matched by GameObject name, so the child objects under defender_obj must
		// keep the names tested below.
		UISprite[] sprite_list=defender_obj.GetComponentsInChildren<UISprite>();
		if (soldier_type==1)
		{
			for (var i=0;i<sprite_list.Length;i++)
			{
				UISprite icon=sprite_list[i];
				if (icon.name=="defender2")
				{
					SetSoldierIcon(icon,true);
				}else{
					SetSoldierIcon(icon,false);
				}
			}
		}else if (soldier_type==2)
		{
			for (var i=0;i<sprite_list.Length;i++)
			{
				UISprite icon=sprite_list[i];
				if (icon.name=="defender1"||icon.name=="defender2"||icon.name=="defender3")
				{
					SetSoldierIcon(icon,true);
				}else{
					SetSoldierIcon(icon,false);
				}
			}
		}else if (soldier_type==3)
		{
			for (var i=0;i<sprite_list.Length;i++)
			{
				UISprite icon=sprite_list[i];
				if (icon.name=="defender2"||icon.name=="defender5")
				{
					SetSoldierIcon(icon,true);
				}else{
					SetSoldierIcon(icon,false);
				}
			}
		}else if (soldier_type==4)
		{
			for (var i=0;i<sprite_list.Length;i++)
			{
				UISprite icon=sprite_list[i];
				SetSoldierIcon(icon,true);
			}
		}
	}

	/// <summary>
	/// Only spriteName changes; icon.name stays as it was. Repeated calls to ShowAttackView
	/// therefore match the same children and give the same result.
	/// </summary>
	void SetSoldierIcon(UISprite icon,bool defender)
	{
		if (defender)
		{
			icon.spriteName="defender2";
		}else{
			icon.spriteName="defender1";
		}
	}

	/// <summary>
	/// This field is static, so it is shared by every instance and must be set before InitialData
	/// runs.
	/// </summary>
	public static bool show_defense_troop=false;
}

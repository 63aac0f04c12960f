/*
 * Recharge window. On Awake it scales itself to the device, shows the diamond balance, builds the
 * package list and sets the alliance-gift checkbox from GuildManager. OpenWindow places the prefab
 * at a depth taken from CommonData.GetDepth, and DismissPanel hands that depth back with SubDepth
 * before destroying the window, so the two calls must pair.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;
public class RechargeWinApple : MonoBehaviour
{
	private const int package_max = 6;
	public GameObject package_root;
	public GameObject package_item;
	public RechargePackageItem best_recharge_item;
	public UILabel diamond_label;
	public UICheckbox alliance_gift_check;
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
		
		InitialData();
		if (GuildManager.OpenRechargeGuildGift) {
			alliance_gift_check.isChecked = true;
		} else {
			alliance_gift_check.isChecked = false;
		}
	}
	// Use this for initialization
	void Start()
	{
	}
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("RechargeWin/RechargeWinApple");
		if(obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());   
		}
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Object.Destroy(this.gameObject);
	}
	
	void CalculateVIPDiamond()
	{
	}
	
	void InitialData()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		
		// The keys are sorted ascending so packages appear in key order; ArrayList.Sort needs all
		// keys to be mutually comparable.
		ArrayList keys = new ArrayList(CommonMB.RechargeDiamond_Map.Keys);
		keys.Sort();
		for(int j = 0; j < keys.Count; j++)
		{
			RechargeDiamond unit = (RechargeDiamond)CommonMB.RechargeDiamond_Map[keys[j]];
			// Every unit worth exactly 1000 diamonds goes to the highlighted slot instead of the
			// list. Child names use j, so those units leave a gap in the package numbering.
			if(unit.DiamondNum == 1000)
			{
				best_recharge_item.InitialData(unit);
			}
			else
			{
				GameObject bg = NGUITools.AddChild(package_root, package_item);
				string itemname = "package" + j;
				bg.name = itemname;
				bg.GetComponent<RechargePackageItem>().InitialData(unit);
			}
		}
	}
	
	void OpenVipExplainWin()
	{
		VIPInfoWin.OpenWindow();
	}
	
	/// <summary>
	/// Only the confirm message depends on the current state here. The checkbox itself is flipped
	/// in SureSetAllianceGift, after the player confirms.
	/// </summary>
	void SetAllianceGift()
	{
		string l_warn = string.Empty;
		if(alliance_gift_check.isChecked == true)
		{
			l_warn = U3dCmn.GetWarnErrTipFromMB(451);
		}
		else
		{
			l_warn = U3dCmn.GetWarnErrTipFromMB(452);
		}
		PopConfirmWin.instance.ShowPopWin(l_warn, SureSetAllianceGift);
	}
	
	/// <summary>
	/// Inverts the checkbox. Unchecked becomes checked and sends setting 1; checked becomes
	/// unchecked and sends 0.
	/// </summary>
	void SureSetAllianceGift( GameObject obj )
	{
		byte setting = 0;
		if(alliance_gift_check.isChecked == false)
		{
			setting = 1;
			alliance_gift_check.isChecked = true;
		}
		else
		{
			alliance_gift_check.isChecked = false;
		}
	    GuildManager.instance.SetAllianceGift(setting);
	}

}

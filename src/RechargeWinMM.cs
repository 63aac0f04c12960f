using UnityEngine;
using System.Collections;

/// <summary>
/// The Android player's diamond shop (FriendWin opens it under UNITY_ANDROID; elsewhere
/// RechargeWinApple): the player's diamonds and one RechargePackageItem per pack of the table, in
/// ascending pack order. Buying goes through RechargeManager.
/// </summary>
public class RechargeWinMM : MonoBehaviour
{
	public GameObject package_root;
	public GameObject package_item;
	public UILabel diamond_label;

	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
		InitialData();
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("RechargeWin/RechargeWinMM");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	void InitialData()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		ArrayList keys = new ArrayList(CommonMB.RechargeDiamond_Map.Keys);
		keys.Sort();
		for (int j = 0; j < keys.Count; j++)
		{
			GameObject item = NGUITools.AddChild(package_root, package_item);
			item.name = "package" + j;
			item.GetComponent<RechargePackageItem>().InitialData((RechargeDiamond)CommonMB.RechargeDiamond_Map[keys[j]]);
		}
	}
}

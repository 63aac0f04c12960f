/*
 * Shows equipment-material help: Awake scales the window for iPhone or iPad and hides chip9, which
 * Start reveals only when server control 2 has a value of 9 or more. OpenWindow places the prefab
 * at a depth taken from CommonData.GetDepth, DismissPanel gives that depth back through SubDepth
 * before destroying the window, and the other handlers open other windows.
 */
using UnityEngine;

public class EquipMaterialHelpWin : MonoBehaviour {
	public GameObject chip9;
	// Use this for initialization
	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}
		chip9.SetActive(false);
	}
	void Start () {
		if(U3dCmn.GetServerControl(2).Value >= 9)
		{
			chip9.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public static GameObject OpenWindow()
	{
		GameObject win = U3dCmn.GetObjFromPrefab("Workshop/EquipMaterialHelpWin");
		if(win != null)
		{
			win.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return win;
	}
	void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
	}
	void OpenBTWin()
	{
		BTManager.instance.OpenBTStageWin();
	}
	void OpenShopWin()
	{
		// The static flag is set before OpenWindow, so it is already in place when the items
		// window starts up.
		ItemsWin.ShowMaterialPanel = true;
		ItemsWin.OpenWindow();
	}
	void OpenConquest()
	{
		GameObject win = VPLaunchWin.OpenWindow();
		VPLaunchWin temp_win = win.GetComponent<VPLaunchWin>();
		temp_win.InitialData();
	}
}

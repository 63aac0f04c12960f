/*
 * Lists the ship log. OpenWindow creates the window from a prefab at the next depth, and
 * InitialData rebuilds one ShippingLogItem per entry of FriendManager.water_log_list, so that list
 * must be filled before InitialData is called. DismissPanel gives the depth back and destroys the
 * window.
 */
using UnityEngine;
using GAMECMD;
using CMNCMD;

public class ShippingLogWin : MonoBehaviour {

	//log 表格
	public UIGrid log_grid;
	//log 物体
	public GameObject log_item;

	// Use this for initialization
	void Awake () {
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GameObject OpenWindow()
	{
		GameObject tmp_obj = U3dCmn.GetObjFromPrefab("OceanTrade/ShippingLogWin");
		if(tmp_obj != null)
		{
			tmp_obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return tmp_obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData()
	{
		// Old rows are deleted first, so calling InitialData again doesn't stack duplicates; new
		// rows are named Log0, Log1, and so on.
		U3dCmn.DeleteChildObj(log_grid.gameObject);
		int tmp_num = FriendManager.instance.water_log_list.Count;
		for(int i=0;i<tmp_num;i++)
		{
			string tmp_name = string.Format("Log{0}",i);
			GameObject tmp_obj = NGUITools.AddChild(log_grid.gameObject,log_item);
			tmp_obj.name = tmp_name;
			tmp_obj.GetComponent<ShippingLogItem>().InitialData(FriendManager.instance.water_log_list[i]);
		}
		log_grid.Reposition();
	}
}

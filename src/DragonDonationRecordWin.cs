/*
 * Window that lists DragonSummonManager's donation ranking as a scrollable grid of
 * DragonDonationRecordItem rows. OpenWindow places the prefab at the next depth taken from
 * CommonData, and DismissPanel gives that depth back before destroying it. InitialData rebuilds
 * the rows from whatever the manager's list holds when it is called.
 */
using UnityEngine;

public class DragonDonationRecordWin : MonoBehaviour {
	public UIDraggablePanel rank_panel;
	public UIGrid rank_grid;
	public GameObject rank_item; 
	// Use this for initialization
	void Awake () 
	{
		// Scales the window for iPhone or iPad; other devices keep the prefab scale.
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() ==CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{

	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonSummon/DragonDonationRecordWin");
		if(null != obj)
		{
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}	
	

	public void InitialData()
	{
		// Old rows are removed first so that repeated calls do not stack duplicate rows.
		U3dCmn.DeleteChildObj(rank_grid.gameObject);

		int total_num = DragonSummonManager.Instance.DragonDonationList.Count;
		for(int i=0;i<total_num;++i)
		{
			GameObject add_obj = NGUITools.AddChild(rank_grid.gameObject, rank_item);
			add_obj.name = string.Format("item{0:D2}", i);
			DragonDonationRecordItem script_obj = add_obj.GetComponent<DragonDonationRecordItem>();
			// The shown rank is the 1-based list position, so the list order sets the ranking.
			script_obj.InitialData((uint)(i+1),DragonSummonManager.Instance.DragonDonationList[i]);
		}

		// Reposition lays out the new children, then ResetPosition resets the panel's scroll
		// position.
		rank_grid.Reposition();
		rank_panel.ResetPosition();
	}
}

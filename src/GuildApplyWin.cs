/*
 * Window listing pending guild join requests from GuildManager.instance.apply_list. InitialData
 * rebuilds one GuildApplyItem per entry and shows the empty label when there are none.
 */
using UnityEngine;

public class GuildApplyWin : MonoBehaviour
{
	public UIGrid apply_grid;
	public GameObject apply_item;
	public UILabel no_apply_label;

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
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public static GameObject OpenWindow()
	{	
		GameObject pan_guild_apply_win = U3dCmn.GetObjFromPrefab("Guild/GuildApplyWin");
		if(pan_guild_apply_win != null )
		{
			pan_guild_apply_win.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		
		return pan_guild_apply_win;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData()
	{
		// Old rows are removed first, so repeated calls rebuild the list instead of appending
		// duplicates.
		U3dCmn.DeleteChildObj(apply_grid.gameObject);
		for(int i = 0, iMax = GuildManager.instance.apply_list.Count; i < iMax; i++)
		{
			string item_name = string.Format("Apply{0}", i);
			GameObject item = NGUITools.AddChild(apply_grid.gameObject, apply_item);
			item.name = item_name;
			item.GetComponent<GuildApplyItem>().InitialData(GuildManager.instance.apply_list[i]);
		}

		// With zero requests the grid is empty and only the "no apply" label is visible.
		if(GuildManager.instance.apply_list.Count > 0)
		{
			no_apply_label.gameObject.SetActive(false);
		}
		else
		{
			no_apply_label.gameObject.SetActive(true);
		}
		apply_grid.Reposition();
	}
}

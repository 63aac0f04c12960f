/*
 * Lists the guild's current war situations. OpenWindow places the window at the next CommonData
 * depth and at once builds one GuildWarSituationItem per entry of
 * GuildManager.instance.war_situation_list. DismissPanel releases that depth and destroys the
 * window.
 */
using UnityEngine;

public class GuildWarSituationWin : MonoBehaviour {

	public UIDraggablePanel situation_panel;
	public UIGrid situation_grid;
	public GameObject situation_item;
	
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
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameObject OpenWindow()
	{
		//解决资源异常情况下，无法显示窗体。
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildWarSituationWin");
		if (win_obj != null)
		{		
			win_obj.transform.localPosition = new Vector3(0.0f, 0.0f, CommonData.GetDepth());
			win_obj.GetComponent<GuildWarSituationWin>().InitialData();
		}
		return win_obj;		
	}	
	
	private void DismissPanel()
	{		
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
	}	
	
	public void InitialData()
	{
		int data_cnt = GuildManager.instance.war_situation_list.Count;
		for (int i = 0; i < data_cnt; i++)
		{
			GameObject new_rank_item = NGUITools.AddChild(situation_grid.gameObject, situation_item);
			// Zero-padded names such as item00 and item01 keep string order equal to list order
			// for up to 100 items.
			new_rank_item.name = string.Format("item{0:D2}", i);
			new_rank_item.GetComponent<GuildWarSituationItem>().InitialData(GuildManager.instance.war_situation_list[i]);
		}
		// The grid is laid out once after all children are added, and the scroll panel is then
		// reset to its start.
		situation_grid.Reposition();
		situation_panel.ResetPosition();
	}
}

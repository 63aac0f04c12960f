/*
 * Lists incoming attacks as DefenseWarnItem rows. OpenWindow places the prefab at the next UI
 * depth and builds rows from MarchManager.instance.DefList. InitialData deletes existing rows
 * first, so it can be run again to rebuild the list.
 */
using UnityEngine;

public class DefenseWarnWin : MonoBehaviour {
	public UIGrid situation_grid;
	public GameObject situation_item;
	
	void Awake()
	{
		if ( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE )
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if ( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD )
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
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/DefenseWarnWin" );
		if( win_prefab != null ) 
		{
			win_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			
			DefenseWarnWin defense_war_win = win_prefab.GetComponent<DefenseWarnWin>();
			defense_war_win.InitialData();
		}
		return win_prefab;
	}
	
	public void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData()
	{
		int index = 0;
		U3dCmn.DeleteChildObj(situation_grid.gameObject);

		// Every entry becomes a row, cast to DefendMarchStatus; an empty list leaves the grid
		// empty.
		for( int i=0;i<MarchManager.instance.DefList.Count;i++ )
		{
			// Two-digit names (item00, item01, ...) match the row order in DefList.
			string strName = string.Format("item{0:D2}",index);
			GameObject situation_item_copy = NGUITools.AddChild (situation_grid.gameObject,situation_item);
			situation_item_copy.name = strName;
			DefenseWarnItem item = situation_item_copy.GetComponent<DefenseWarnItem>();
			item.InitialDefenseData( (GAMECMD.DefendMarchStatus)MarchManager.instance.DefList[i] );
			index++;
		}
		
		situation_grid.Reposition();
	}

}

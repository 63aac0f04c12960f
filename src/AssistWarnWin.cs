/*
 * Shows every received assistance entry as an AssistWarnItem row. OpenWindow places the prefab,
 * builds rows from the list MarchManager currently holds, then asks for a fresh assistance
 * situation. InitialData removes old rows first, so it can be run again to rebuild the grid.
 */
using UnityEngine;

public class AssistWarnWin : MonoBehaviour {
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
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/AssistWarnWin" );
		if( win_prefab != null ) 
		{
			win_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			AssistWarnWin assist_win = win_prefab.GetComponent<AssistWarnWin>();
			assist_win.InitialData();
			// Runs after InitialData, so the first rows come from the list already held, before
			// any new data arrives.
			MarchManager.instance.GetReceiveAssistSituation();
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

		// Unlike the counter-siege list, no entry is filtered out; each becomes a row.
		for( int i=0; i<MarchManager.instance.ReceivedAssistList.Count; i++ )
		{
			string strName = string.Format("item{0:D2}",index);
			GameObject situation_item_copy = NGUITools.AddChild (situation_grid.gameObject,situation_item);
			situation_item_copy.name = strName;

			AssistWarnItem item = situation_item_copy.GetComponent<AssistWarnItem>();
			item.InitialData( (GAMECMD.ReceivedAssistDefender)MarchManager.instance.ReceivedAssistList[i] );

			index++;
		}

		// Reposition lays out the rows just added to the grid.
		situation_grid.Reposition();
	}


}

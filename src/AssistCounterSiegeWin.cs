/*
 * Lists the assisting troops that have arrived and lets the player pick one to counter a siege.
 * OpenWindow loads the prefab, places it at the next UI depth and calls InitialData. InitialData
 * builds one AssistWarnItem per qualifying entry of MarchManager.instance.ReceivedAssistList and
 * keeps the rows in assist_list. CounterSiege later reads the checkboxes of those rows and sends a
 * single counter-siege request.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssistCounterSiegeWin : MonoBehaviour 
{
	public UIGrid situation_grid;
	public GameObject situation_item;

	/// <summary>
	/// Rows in build order; CounterSiege walks this list, so it must be refilled together with the
	/// grid children.
	/// </summary>
	public List<GameObject> assist_list = new List<GameObject>();

	void Awake()
	{
		// Only iPhone and iPad get a preset scale; any other device keeps the prefab's scale.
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
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/AssistCounterSiegeWin" );
		if( win_prefab != null ) 
		{
			// The z taken from CommonData.GetDepth() here is handed back to CommonData.SubDepth in
			// DismissPanel.
			win_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			AssistCounterSiegeWin assist_win = win_prefab.GetComponent<AssistCounterSiegeWin>();
			assist_win.InitialData();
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
		// Counts only kept entries, so names stay contiguous (item00, item01, ...) even when list
		// entries are skipped.
		int index = 0;
		U3dCmn.DeleteChildObj(situation_grid.gameObject);
		assist_list.Clear();

		GAMECMD.ReceivedAssistDefender assist_data;

		for( int i=0;i<MarchManager.instance.ReceivedAssistList.Count;i++ )
		{
			assist_data = (GAMECMD.ReceivedAssistDefender)MarchManager.instance.ReceivedAssistList[i];
			// Only entries with nType11 == 1 and a positive nID2 become rows; an empty or fully
			// filtered list leaves an empty grid.
			if( assist_data.nType11==1 && assist_data.nID2>0 ) 
			{
				string strName = string.Format("item{0:D2}",index);
				GameObject situation_item_copy = NGUITools.AddChild (situation_grid.gameObject,situation_item);
				situation_item_copy.name = strName;
				assist_list.Add( situation_item_copy );

				AssistWarnItem item = situation_item_copy.GetComponent<AssistWarnItem>();
				// Pre-checks the first row, so CounterSiege has a choice even if the player
				// touches nothing.
				if( index==0 )
				{
					item.select_check.isChecked = true;
				}
				item.InitialAssistSiegeData( (GAMECMD.ReceivedAssistDefender)MarchManager.instance.ReceivedAssistList[i] );

				index++;
			}
		}

		situation_grid.Reposition();
	}

	public void CounterSiege()
	{
		AssistWarnItem assist_item;

		for( int i=0;i<assist_list.Count;i++ )
		{
			assist_item = assist_list[i].GetComponent<AssistWarnItem>();
			// Takes the first checked row in list order and stops; if no row is checked, no
			// request is sent.
			if( assist_item!=null && assist_item.select_check.isChecked==true )
			{
				MarchManager.instance.CounterSiege(assist_item.now_assist_data.nID2,assist_item.now_assist_data.nAccountID1,null);
				break;
			}
		}
	}

}

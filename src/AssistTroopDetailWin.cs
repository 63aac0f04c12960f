/*
 * Shows the troop layout of one assisting player and the buttons to accept, cancel or send back
 * that assistance. The assist record comes through the static now_assist_data, which must be set
 * before InitialData runs, as AssistWarnItem.CheckArmyDeploy does before requesting the army info.
 * OpenWindow only places the window; the caller passes the deployment array to InitialData.
 * InitialData first lays out an empty slot for every troop position, then fills the slots named by
 * each deployment entry. SetAssist, CancelAssist and ReturnAssist send requests keyed by the same
 * record.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssistTroopDetailWin : MonoBehaviour {
	/// <summary>
	/// Static and shared by every instance; set by the caller before InitialData.
	/// </summary>
	public static GAMECMD.ReceivedAssistDefender now_assist_data;
	public GameObject position_obj;
	public GameObject soldier_item;
	public UILabel assistant_label;
	public UILabel force_label;
	public GameObject accept_btn;
	public GameObject cancel_btn;
	public List<GameObject> soldier_list = new List<GameObject>();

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
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/AssistTroopDetailWin" );
		if( win_prefab != null ) 
		{
			win_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return win_prefab;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData( GAMECMD.ArmyDeploy[] army_array )
	{
		assistant_label.text = DataConvert.BytesToStr( now_assist_data.szName4 );
		force_label.text = U3dCmn.GetNumStr( now_assist_data.nArmyForce5 );

		// A status of 1 shows only the cancel button; any other value shows only accept.
		if( now_assist_data.nStatus10==1 )
		{
			accept_btn.SetActive(false);
			cancel_btn.SetActive(true);
		}
		else  
		{
			accept_btn.SetActive(true);
			cancel_btn.SetActive( false );
		}

		// Clearing children and soldier_list together keeps list index i equal to slot i.
		U3dCmn.DeleteChildObj(position_obj);
		soldier_list.Clear();
		for (int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string strName = string.Format("Pos{0}", i);
			GameObject soldier_item = NGUITools.AddChild(position_obj, this.soldier_item);
			soldier_item.name = strName;
			// Row is i / MAX_COLUMN and column is i % MAX_COLUMN; for i = MAX_COLUMN + 1 that
			// gives row 1, column 1, placed at (-145 + 183, -55 + 10) = (38, -45).
			int rowIndex = (int)(i / BattleLogicManager.MAX_COLUMN);
			int column = (int)(i % BattleLogicManager.MAX_COLUMN);

			soldier_item.transform.localPosition = new Vector3(-rowIndex*145 + 183, -column*55 + 10, 0);
			GameObject soldier_icon = U3dCmn.GetChildObjByName( soldier_item, "SoldierIcon" );
			soldier_icon.SetActive(false);
			soldier_list.Add(soldier_item);
		}

		GAMECMD.ArmyDeploy temp;
		int solider_pos;

		for( int i=0;i<army_array.Length;i++ )
		{
			temp = army_array[i];
			// Inverts the slot layout above: row r and column c map to index r * MAX_COLUMN + c,
			// which must be below MaxTroopNum to hit an existing slot.
			solider_pos = (int)( temp.nRow1*BattleLogicManager.MAX_COLUMN + temp.nCol2 );
			GameObject soldier_item = soldier_list[solider_pos];
			SoldierMBInfo mb_info = U3dCmn.GetSoldierInfoFromMb((int)temp.nExcelID3, (int)temp.nLevel4);
			UISprite soldier_icon_sp = U3dCmn.GetChildObjByName( soldier_item, "SoldierIcon" ).GetComponent<UISprite>();
			// Slots with no deployment entry keep their icon hidden from the first loop.
			soldier_icon_sp.gameObject.SetActive( true );
			UILabel soldier_name = U3dCmn.GetChildObjByName(soldier_item, "SoldierName").GetComponent<UILabel>();
			UILabel soldier_num = U3dCmn.GetChildObjByName(soldier_item, "Num").GetComponent<UILabel>();

			soldier_name.text = mb_info.Name;
			soldier_num.text = temp.nNum5.ToString();

			soldier_icon_sp.spriteName = U3dCmn.GetIconFromSoldierID( mb_info.ExcelID, mb_info.Level );
		}

	}

	public void SetAssist()
	{
		// The second argument is 1 here and 0 in CancelAssist.
		MarchManager.instance.SetAssistTroops( now_assist_data.nID2, 1 );
	}

	public void CancelAssist()
	{
		MarchManager.instance.SetAssistTroops( now_assist_data.nID2, 0 );
	}

	public void ReturnAssist()
	{
		MarchManager.instance.ReturnAssistTroops( now_assist_data.nAccountID1, now_assist_data.nID2 );
	}

}

/*
 * Shows the troop formation of an enemy march on a grid of troop slots. Callers set the static
 * posx and posy before requesting the troops, and the loaded window receives the deployment array
 * through InitialData. InitialData lays out an empty slot for every troop position, then fills the
 * slots named by each entry. LocateEnemy closes this window and the defense warning list, then
 * opens the global map at the stored coordinates.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyTroopWin : MonoBehaviour {
	public GameObject position_obj;
	public GameObject soldier_item;
	/// <summary>
	/// Static, so the coordinates last stored by any caller are the ones LocateEnemy uses.
	/// </summary>
	public static uint posx;
	public static uint posy;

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
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/EnemyTroopWin" );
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
		// Children and soldier_list are cleared together so list index i stays slot i.
		U3dCmn.DeleteChildObj(position_obj);
		soldier_list.Clear();
		for (int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string strName = string.Format("Pos{0}", i);
			GameObject soldier_item = NGUITools.AddChild(position_obj, this.soldier_item);
			soldier_item.name = strName;
			// Slot i sits in row i / MAX_COLUMN and column i % MAX_COLUMN; i = MAX_COLUMN + 1
			// lands at (38, -45).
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
			// Row r and column c map back to slot r * MAX_COLUMN + c, which must be below
			// MaxTroopNum.
			solider_pos = (int)( temp.nRow1*BattleLogicManager.MAX_COLUMN + temp.nCol2 );
			GameObject soldier_item = soldier_list[solider_pos];
			SoldierMBInfo mb_info = U3dCmn.GetSoldierInfoFromMb((int)temp.nExcelID3, (int)temp.nLevel4);
			UISprite soldier_icon_sp = U3dCmn.GetChildObjByName( soldier_item, "SoldierIcon" ).GetComponent<UISprite>();
			// Slots without an entry stay with their icon hidden.
			soldier_icon_sp.gameObject.SetActive( true );
			UILabel soldier_name = U3dCmn.GetChildObjByName(soldier_item, "SoldierName").GetComponent<UILabel>();
			UILabel soldier_num = U3dCmn.GetChildObjByName(soldier_item, "Num").GetComponent<UILabel>();

			soldier_name.text = mb_info.Name;
			soldier_num.text = temp.nNum5.ToString();

			soldier_icon_sp.spriteName = U3dCmn.GetIconFromSoldierID( mb_info.ExcelID, mb_info.Level );
		}
	}

	private void LocateEnemy()
	{
		DismissPanel();
		// Also closes the defense warning list by name before jumping to the stored position.
		U3dCmn.SendMessage( "March/DefenseWarnWin","DismissPanel",null );
		SceneManager.instance.OpenGlobalMapLocation((int)posx,(int)posy);
	}

}

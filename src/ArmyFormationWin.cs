/*
 * Stores up to three soldier formations in PlayerPrefs, under the keys "formation_head1" to
 * "formation_head3", and restores them. InitialData builds three slot items and previews each one
 * from the first unit it stores, while ShowDetail tracks which slot is selected. SaveFormation
 * writes the march or defense selection map into the selected slot. LoadFormation reads a slot
 * back into that map and sends "LoadFormation" to the matching window. The map used is chosen by
 * now_formation_type, so InitialData must run before a save or a load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ArmyFormationWin : MonoBehaviour {
	public GameObject formation_obj;
	public GameObject formation_item;
	private GameObject select_item;
	private const string formation_head="ArmyFormation";
	/// <summary>
	/// Holds the slot items in the order they were created. ShowDetail clears the highlight on
	/// every item in this list.
	/// </summary>
	List<GameObject> FormationObjList=new List<GameObject>();
	private CMNCMD.FormationType now_formation_type;

	void Awake () {
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale=CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale=CommonData.ipadscale;
		}
	}

	void Start () {

	}

	void Update () {

	}

	public static GameObject OpenWindow()
	{
		GameObject win_obj=U3dCmn.GetObjFromPrefab("March/ArmyFormationWin");
		if (win_obj!=null)
		{
			win_obj.transform.localPosition=new Vector3(0,0,CommonData.GetDepth());
		}
		return win_obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}


	/// <summary>
	/// Creates slots at x = 0, 80 and 160, named item1 to item3. SaveFormation and LoadFormation
	/// parse the number at the end of the name back into the PlayerPrefs key.
	/// </summary>
	public void InitialData(CMNCMD.FormationType formation_type)
	{
		now_formation_type=formation_type;
		FormationObjList.Clear();
		for (var i=0;i<3;i++)
		{
			GameObject item=NGUITools.AddChild(formation_obj,formation_item);
			item.transform.localPosition=new Vector3(i*80,0,0);
			item.name="item"+(i+1);

			// A stored value looks like "3*101*2*50:5*102*1*20". Only fields 1 and 2 (type and
			// level) of the first entry drive the preview, and that entry needs at least four
			// fields. A missing key returns an empty string, which leaves the default icon.
			string key_str=PlayerPrefs.GetString("formation_head"+(i+1));
			bool need_def_img=false;
			if (key_str!=string.Empty)
			{
				string[] soldier_unit_list=key_str.Split(':');
				if (soldier_unit_list.Length>0)
				{
					string[] soldier_unit_info=soldier_unit_list[0].Split('*');
					if (soldier_unit_info.Length>=4)
					{
						int soldier_type=int.Parse(U3dCmn.CheckNullStr(soldier_unit_info[1]));
						int soldier_level=int.Parse(U3dCmn.CheckNullStr(soldier_unit_info[2]));
						need_def_img=true;
						U3dCmn.GetChildObjByName(item,"Icon").GetComponent<UISprite>().spriteName=U3dCmn.GetIconFromSoldierID(soldier_type,soldier_level);
					}
				}
			}
			if (!need_def_img)
			{
				U3dCmn.GetChildObjByName(item,"Icon").GetComponent<UISprite>().spriteName="formation_icon";
			}

			// The first slot starts out selected with its SelectBg visible; the other slots hide
			// theirs.
			if (i==0)
			{
				select_item=item;
			}else{
				U3dCmn.GetChildObjByName(item.gameObject,"SelectBg").gameObject.SetActive(false);
			}

			// Removing the handler before adding it keeps exactly one ShowDetail handler on each
			// item.
			UIEventListener.Get(item).onClick-=new UIEventListener.VoidDelegate(ShowDetail);
			UIEventListener.Get(item).onClick+=new UIEventListener.VoidDelegate(ShowDetail);
			FormationObjList.Add(item);
		}
	}

	/// <summary>
	/// obj is the clicked slot: every highlight is hidden first, then only this slot's is shown.
	/// </summary>
	void ShowDetail(GameObject obj)
	{
		for (var i=0;i<FormationObjList.Count;i++)
		{
			U3dCmn.GetChildObjByName(FormationObjList[i].gameObject,"SelectBg").SetActive(false);
		}
		select_item=obj;
		U3dCmn.GetChildObjByName(select_item.gameObject,"SelectBg").SetActive(true);
	}

	void SaveFormation()
	{
		// "item2" gives Substring(4, 1) = "2", so the index is 2 and the key is "formation_head2".
		string obj_name=select_item.name;
		string split_str="item";
		string index_str=obj_name.Substring(split_str.Length,obj_name.Length-split_str.Length);
		uint index=uint.Parse(index_str);
		// Any type other than DEFENSE saves from SoldierDeployWin's map.
		Hashtable soldier_data=SoldierDeployWin.select_soldier_map;
		if (now_formation_type==CMNCMD.FormationType.DEFENSE)
		{
			soldier_data=DefenseManager.Instance.select_soldier_map;
		}
		if (soldier_data.Count>0)
		{
			string formation_info=string.Empty;
			// Each entry is appended as "pos*type*level*num:"; for example, position 3, type 101,
			// level 2 and count 50 give "3*101*2*50:". Hashtable enumeration order is not sorted,
			// so the order of entries in the string is arbitrary.
			foreach (DictionaryEntry item in soldier_data)
			{
				int deploy_pos=(int)item.Key;
				formation_info+=deploy_pos;
				formation_info+="*";
				GAMECMD.ArmyUnit unit=((GAMECMD.ArmyUnit)item.Value);
				formation_info+=unit.nExcelID1;
				formation_info+="*";
				formation_info+=unit.nLevel2;
				formation_info+="*";
				formation_info+=unit.nNum3;
				formation_info+=":";
			}
			// Drops the trailing ':'. The Count > 0 check guarantees that at least one entry was
			// written.
			formation_info=formation_info.Substring(0,formation_info.Length-1);
			PlayerPrefs.SetString("formation_head"+index,formation_info);
			U3dCmn.ShowPromptWindow(true,U3dCmn.GetWarnErrTipFromMB(400));
		}else{
			U3dCmn.ShowPromptWindow(false,U3dCmn.GetWarnErrTipFromMB(297));
			return;
		}
		
		
		DismissPanel();
	}
	
	void LoadFormation()
	{
		string obj_name=select_item.name;
		string split_str="item";
		string index_str=obj_name.Substring(split_str.Length,obj_name.Length-split_str.Length);
		uint index=uint.Parse(index_str);
		string formation_info=PlayerPrefs.GetString("formation_head"+index);
		if (formation_info!=string.Empty)
		{
			Hashtable soldier_map=SoldierDeployWin.select_soldier_map;
			if (now_formation_type==CMNCMD.FormationType.DEFENSE)
			{
				soldier_map=DefenseManager.Instance.select_soldier_map;
			}
			// The target map is cleared first, so the loaded formation replaces the current
			// selection instead of merging with it.
			soldier_map.Clear();
			string[] soldier_info=formation_info.Split(':');
			for (int i=0, j=soldier_info.Length;i<j;i++){
				string[] soldier_unit_info=soldier_info[i].Split('*');
				int deploy_pos=int.Parse(U3dCmn.CheckNullStr(soldier_unit_info[0]));
				GAMECMD.ArmyUnit unit=new GAMECMD.ArmyUnit();
				unit.nExcelID1=uint.Parse(U3dCmn.CheckNullStr(soldier_unit_info[1]));
				unit.nLevel2=uint.Parse(U3dCmn.CheckNullStr(soldier_unit_info[2]));
				unit.nNum3=uint.Parse(U3dCmn.CheckNullStr(soldier_unit_info[3]));
				// Each saved count is capped at GetTotalCom(): a saved 800 with a cap of 500 loads
				// as 500.
				uint num=U3dCmn.GetTotalCom();
				if (unit.nNum3>num)
				{
					unit.nNum3=num;
				}
				// Hashtable.Add throws on a repeated position. Saved positions come from Hashtable
				// keys, so they are distinct.
				soldier_map.Add(deploy_pos,unit);
			}
			// A formation type other than MARCH or DEFENSE sends no message, but the window is
			// still dismissed.
			if (now_formation_type==CMNCMD.FormationType.MARCH)
			{
				U3dCmn.SendMessage("March/SoldierDeployWin","LoadFormation",null);
			}else if (now_formation_type==CMNCMD.FormationType.DEFENSE)
			{
				U3dCmn.SendMessage("March/ArmyInfoWin","LoadFormation",null);
			}
			DismissPanel();
		}else{
			// An empty slot only shows a warning, and the window stays open.
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(396));
		}
	}
}

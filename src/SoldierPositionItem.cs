/*
 * Drives one deployment slot keyed by a position in SoldierDeployWin's static select_soldier_map.
 * InitialData shows or blanks the slot and points icon_btn at SelectSoldier, which asks
 * deploy_panel to open a picker, or at UnSelectSoldier, which clears the slot, returns its
 * soldiers to own_soldier_map and tells deploy_panel. Both handlers use now_pos, so InitialData
 * must run first.
 */
using UnityEngine;

public class SoldierPositionItem : MonoBehaviour
{
	public SoldierDeployPanel    deploy_panel; 
	public UISprite              soldier_icon;
	public UISprite              clear_icon;
	public UILabel               soldier_name;
    public UILabel               soldier_num;
	public GameObject            icon_btn;
		
	private int                  now_pos;

	// Use this for initialization
	void Start () 
	{
				
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void InitialData( int position)
	{
		now_pos = position;

		if (SoldierDeployWin.select_soldier_map.Contains(position))
		{
			GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierDeployWin.select_soldier_map[position];
			soldier_icon.gameObject.SetActive(true);
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)unit.nExcelID1, (int)unit.nLevel2);
            soldier_name.text = U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID1, (int)unit.nLevel2).Name;
			soldier_num.text = unit.nNum3.ToString();
			clear_icon.gameObject.SetActive(true);
			// Assigning onClick replaces any earlier handler, so the button carries only the
			// action that matches the slot's current state.
			UIEventListener.Get(icon_btn).onClick = UnSelectSoldier;
		}
		else
		{
			soldier_icon.gameObject.SetActive(false);
			clear_icon.gameObject.SetActive(false);
			soldier_name.text = string.Empty;
			soldier_num.text = string.Empty;
			UIEventListener.Get(icon_btn).onClick = SelectSoldier;
		}
	}

	public void SelectSoldier(GameObject obj)
	{
		deploy_panel.OpenSelectSoldierWin( now_pos);
	}

	public void UnSelectSoldier(GameObject obj)
	{
		soldier_icon.gameObject.SetActive(false);
		clear_icon.gameObject.SetActive(false);
		soldier_name.text = string.Empty;
		soldier_num.text = string.Empty;

		UIEventListener.Get(icon_btn).onClick = SelectSoldier;

		// Read before Remove, because the unit's ID, level and count are needed below to restock
		// the pool.
		GAMECMD.ArmyUnit select_unit = (GAMECMD.ArmyUnit)SoldierDeployWin.select_soldier_map[now_pos];
		SoldierDeployWin.select_soldier_map.Remove(now_pos);

		// The pool key is ID and level joined by "_"; returning 5 units to an existing entry of 10
		// stores 15 back under that key.
		string key = select_unit.nExcelID1 + "_" + select_unit.nLevel2;
		if (SoldierDeployWin.own_soldier_map.Contains(key))
		{
			GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierDeployWin.own_soldier_map[key];
			unit.nNum3 += select_unit.nNum3;
			SoldierDeployWin.own_soldier_map[key] = unit;
		}
		else
		{
			SoldierDeployWin.own_soldier_map.Add(key, select_unit);
		}

		deploy_panel.UnSelectSoldier( now_pos);
	}

}

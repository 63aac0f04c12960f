using UnityEngine;
using System.Collections;

/// <summary>
/// Panel for editing city defense. It works on DefenseManager's select_soldier_map as a working
/// copy, rebuilds the slot items after each change, and commits through SaveDefense.
/// </summary>
public class CityDefensePanel : MonoBehaviour {

    public CityWallWin citywall_win;
    public UILabel com_label;

    public GameObject position_obj;
    public GameObject soldier_item;

    public UICheckbox  auto_accept_assist;   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialDefenseData()
    {
        // Cloning means adding or replacing entries here leaves defense_soldier_map's own entries
        // untouched until SaveDefense.
        DefenseManager.Instance.select_soldier_map = (Hashtable)DefenseManager.Instance.defense_soldier_map.Clone();            
        RefreshData();
    }

    public void RefreshData()
    { 
        if( DefenseManager.Instance.auto_accept_assist == 1 ) 
        {      
            auto_accept_assist.isChecked = true;  
        }
        else
        {            
            auto_accept_assist.isChecked = false;
        }

        // Old slots are removed first, so repeated refreshes don't stack duplicate children.
        U3dCmn.DeleteChildObj(position_obj);

        com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();    

        for (int i = 0; i < SoldierManager.MaxTroopNum; i++)
        {
            string go_name = string.Format("Pos{0}", i);
            GameObject slot_obj = NGUITools.AddChild(position_obj, soldier_item);
            slot_obj.name = go_name;

            // If MAX_COLUMN were 3, slot 4 would get row 1 and column 1, placing it at (5, -55).
            int row = i / BattleLogicManager.MAX_COLUMN;
            int column = i % BattleLogicManager.MAX_COLUMN;

            // Each row shifts left by 110 from x=115, and each column steps down by 55.
            slot_obj.transform.localPosition = new Vector3(-row * 110 + 115, -column * 55, 0);
            slot_obj.GetComponent<DefensePositionItem>().InitialData(i);
        }
    }

    public void OpenSelectSoldierWin(int position)
    {
        GameObject win = SelectSoldierWin.OpenWindow();
        win.GetComponent<SelectSoldierWin>().InitialDefenseData(position, DefenseManager.Instance.select_soldier_map);
        // The callback is a static field set after opening, so whichever panel opened the window
        // last receives the result.
        SelectSoldierWin.FinishSelectCallBack = new SelectSoldierWin.FinishSelectDelegate(FinishSelectSoldier);
    }

    public void UnSelectSoldier(int position)
    {
        // Only redraws the slots from the current working map.
        RefreshData();
    }

    public void FinishSelectSoldier(int position, GAMECMD.ArmyUnit select_soldier, uint soldier_num)
    {
        // Both branches store the chosen count in nNum3. An existing position is overwritten, and
        // a new one is added.
        if( DefenseManager.Instance.select_soldier_map.Contains(position) )
        {
            select_soldier.nNum3 = soldier_num;
            DefenseManager.Instance.select_soldier_map[position] = select_soldier;
        }
        else
        {
            select_soldier.nNum3 = soldier_num;
            DefenseManager.Instance.select_soldier_map.Add(position, select_soldier);
        }

        RefreshData();
    }   

    public void MaxForce()
    {
        // Replaces the whole working map; nothing reaches the server until SaveDefense.
        DefenseManager.Instance.select_soldier_map = SoldierManager.instance.MaxForceForDefense();

        RefreshData();
    }

    public void SaveDefense()
    {
        DefenseManager.Instance.SaveDefense();
    }

    public void SetAutoAcceptAssist()
    {
        // Writes 1 or 0, and RefreshData treats only 1 as checked.
        if (auto_accept_assist.isChecked == true)
        {
            DefenseManager.Instance.SetAutoAcceptAssist(1);
        }
        else
        {
            DefenseManager.Instance.SetAutoAcceptAssist(0);
        }
    }   
}

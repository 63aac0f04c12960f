/*
 * Shows one army unit in a soldier-picking list. InitialData fills the name, icon and count from
 * the unit's table entry; SelectSoldier reports the unit to the owning SelectSoldierWin and tints
 * the background green, and SetUnSelect restores white.
 */
using UnityEngine;
using GAMECMD;

public class SelectSoldierItem : MonoBehaviour {

    public UISprite soldier_icon;
    public UISprite soldier_bg;
    public UILabel soldier_name;
    public UILabel soldier_num;
    public SelectSoldierWin select_win;

    public GAMECMD.ArmyUnit now_unit;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialData(ArmyUnit soldier_unit)
    {
        now_unit = soldier_unit;
        SoldierMBInfo item_mb = U3dCmn.GetSoldierInfoFromMb((int)soldier_unit.nExcelID1, (int)soldier_unit.nLevel2);
        soldier_name.text = item_mb.Name;
        soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(item_mb.ExcelID, item_mb.Level);
        soldier_num.text = soldier_unit.nNum3.ToString();
    }

    public void SelectSoldier()
    {
        // This object is passed along with the unit so the window can tell which row was picked.
        select_win.SelectSoldier(gameObject,now_unit);
        SetSelect();
    }

    public void SetSelect()
    {
        soldier_bg.color = new Color(0f, 1f, 0f, 1f);
    }

    public void SetUnSelect()
    {
        soldier_bg.color = new Color(1f, 1f, 1f, 1f);
    }
}

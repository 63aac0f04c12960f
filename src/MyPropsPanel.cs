/*
 * Lists the player's items for the selected category tab. RefreshData tints every tab label cyan,
 * turns the first checked one white and maps it to a ShowType from 1 to 6. It then clears the grid
 * and rebuilds one MyPropsItem row per owned item of that type, in MyItemCompare order.
 * ChangePanel also resets the scroll position, and InitialData additionally shows item_tab.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;

public class MyPropsPanel : MonoBehaviour {

	public UICheckbox acc_tab;
	public UICheckbox res_tab;
	public UICheckbox battle_tab;
	public UICheckbox chest_tab;
    public UICheckbox material_tab;
	public UICheckbox other_tab;

	public GameObject props_item;
    public UIDraggablePanel props_panel;
    public UIGrid props_grid;

    public ShopPanel shop_panel;
    public GameObject item_tab;

    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitialData() {
        item_tab.SetActive(true);
        ChangePanel();
    }

    public void ChangePanel()
    {
        RefreshData();
        // Resetting after the rebuild scrolls the list back to its start, since the row count may
        // have changed.
        props_panel.ResetPosition();
    }

    public void RefreshData() {

        // This stays 0 when no tab is checked, and then only items whose ShowType is 0 get rows.
        int show_type = 0;

        acc_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        res_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        battle_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        chest_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        material_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        other_tab.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 1f);
        if (acc_tab.isChecked)
        {
            acc_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 1;
        }
        else if (res_tab.isChecked)
        {
            res_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 2;
        }
        else if (battle_tab.isChecked)
        {
            battle_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 3;
        }
        else if (chest_tab.isChecked)
        {
            chest_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 4;
        }
        else if (material_tab.isChecked)
        {
            material_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 5;
        }
        else if (other_tab.isChecked)
        {
            other_tab.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
            show_type = 6;
        }

        // Old rows are removed first so rows from the previously selected tab do not remain.
        U3dCmn.DeleteChildObj(props_grid.gameObject);

        int index = 0;

        // Map keys come in no set order, so they are copied and sorted. The comparer ranks each
        // key, while the filter below looks up item.nExcelID1.
        ArrayList keyList = new ArrayList(ItemsManager.ItemMap.Keys);
        MyItemCompare comparer = new MyItemCompare();
        keyList.Sort(comparer);

        for (int i = 0; i < keyList.Count; ++i)
        {
            uint key = (uint)keyList[i];
            ItemUnit item = (ItemUnit)ItemsManager.ItemMap[key];

            if (U3dCmn.GetItemInfo(item.nExcelID1).ShowType == show_type)
            {
                // The index counts only matching rows, which gives item00, item01 and so on;
                // two-digit padding keeps the names in index order as text up to item99.
                string name = string.Format("item{0:D2}", index);
                GameObject item_obj = NGUITools.AddChild(props_grid.gameObject, props_item);
                item_obj.name = name;
                item_obj.GetComponent<MyPropsItem>().InitialData(item);

                ++index;
            }
        }

        // Lays out the new children once all of them have been added.
        props_grid.Reposition();
    }

}

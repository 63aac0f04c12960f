/*
 * Lists shop entries for the selected category tab. It is built like MyPropsPanel but reads
 * CommonMB.ShopInfo_Map and creates ShopItem rows. RefreshData first consumes
 * ItemsWin.ShowMaterialPanel, then tints the tab labels and maps the first checked tab to a
 * ShowType from 1 to 6. It then clears the grid, rebuilds it in rank order and repositions it.
 * ChangePanel also scrolls back to the start.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;

public class ShopPanel : MonoBehaviour {

    public UICheckbox acc_tab;
    public UICheckbox res_tab;
    public UICheckbox battle_tab;
    public UICheckbox chest_tab;
    public UICheckbox material_tab;
    public UICheckbox other_tab;

    public GameObject shop_item;
    public UIDraggablePanel shop_panel;
    public UIGrid shop_grid;

    public MyPropsPanel myprops_panel;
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
        ChangePanel();
    }

    public void ChangePanel()
    {
        RefreshData();
        shop_panel.ResetPosition();
    }

    public void RefreshData() {

        // The flag applies to this refresh only: it is cleared and the material tab is checked
        // before the tab chain is read. The chain takes the first checked tab in order, so
        // material is chosen only when no earlier tab is still checked.
        if (ItemsWin.ShowMaterialPanel)
        {
            ItemsWin.ShowMaterialPanel = false;
            material_tab.isChecked = true;
        }

        // This stays 0 if no tab is checked, and then only entries whose item has ShowType 0 are
        // listed.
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

        // Removes the previous rows so that switching tabs never mixes two categories.
        U3dCmn.DeleteChildObj(shop_grid.gameObject);

        int index = 0;

        // Shop map keys are unordered; copying them and sorting with ShopItemCompare puts higher
        // RankID first.
        ArrayList keyList = new ArrayList(CommonMB.ShopInfo_Map.Keys);
        ShopItemCompare comparer = new ShopItemCompare();
        keyList.Sort(comparer);

        for (int i = 0; i < keyList.Count; ++i )
        {
            uint key = (uint)keyList[i];
            ShopItemInfo item = (ShopItemInfo)CommonMB.ShopInfo_Map[key];

            // The filter uses the entry's ExcelID, while the sort above used the map key.
            if (U3dCmn.GetItemInfo(item.ExcelID).ShowType == show_type)
            {
                // Names follow the same item00, item01 pattern as MyPropsPanel, with the index
                // counting only matched entries.
                string name = string.Format("item{0:D2}", index);
                GameObject item_obj = NGUITools.AddChild(shop_grid.gameObject, shop_item);
                item_obj.name = name;
                item_obj.GetComponent<ShopItem>().InitialData(item);

                ++index;
            }
        }

        shop_grid.Reposition();
    }

}

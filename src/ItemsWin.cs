/*
 * Runs the items window with shop, owned-props and equipment tabs, each backed by its own panel.
 * OpenWindow loads the prefab at the next UI depth and sets initial_ui, so the first Update calls
 * ChangeTab once; DismissPanel hands that depth back and destroys the window. ChangeTab and
 * InitialData refresh the title and diamond count, pick the first checked tab, show item_tab for
 * every tab but equipment, and delegate to that tab's panel.
 */
using UnityEngine;

public class ItemsWin : MonoBehaviour {
    public UICheckbox shop_tab;
    public UICheckbox props_tab;
    public UICheckbox equip_tab;
    public UILabel title_label;
	public UILabel diamond_label;

    public MyPropsPanel props_panel;
    public ShopPanel shop_panel;
    public EquipPanel equip_panel;
    public GameObject item_tab;

    /// <summary>
    /// ShopPanel.RefreshData reads and clears this, so setting it before the shop panel refreshes
    /// makes that one refresh check the material tab.
    /// </summary>
    public static bool ShowMaterialPanel = false;

    bool initial_ui = false;

    void Awake() {
        // Scale follows the device type; any other device keeps the prefab's own scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Runs ChangeTab once, on the first frame after OpenWindow set the flag; clearing the flag
        // keeps later frames idle.
        if (initial_ui)
        {
            ChangeTab();
            initial_ui = false;
        }
	}

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Items/ItemsWin");
        if (obj != null)
        {
            // The z comes from the shared depth counter, and DismissPanel passes this same z to
            // SubDepth, so the two must stay paired.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            obj.GetComponent<ItemsWin>().initial_ui = true;
        }
        return obj;
    }

    void DismissPanel()
    {

        CommonData.SubDepth(transform.localPosition.z);

        Destroy(gameObject);
    }

    /// <summary>
    /// Refreshes the active tab's list without resetting its scroll position, unlike ChangeTab,
    /// which goes through ChangePanel. If no tab is checked, only the two labels change.
    /// </summary>
    public void InitialData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(72);
        
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        if (shop_tab.isChecked)
        {
            item_tab.SetActive(true);
            shop_panel.RefreshData();
        }
        else if (props_tab.isChecked)
        {
            item_tab.SetActive(true);
            props_panel.RefreshData();
        }
        else if (equip_tab.isChecked)
        {
            // The equipment tab hides item_tab; the shop and props tabs show it.
            item_tab.SetActive(false);
            equip_panel.RefreshData();
        }
    }

    public void ChangeTab()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(72);
        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        if (shop_tab.isChecked)
        {
            item_tab.SetActive(true);
            shop_panel.ChangePanel();
        }
        else if (props_tab.isChecked)
        {
            item_tab.SetActive(true);
            props_panel.ChangePanel();
        }
        else if (equip_tab.isChecked)
        {
            item_tab.SetActive(false);
            equip_panel.ChangePanel();
        }
    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}

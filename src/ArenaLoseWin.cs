/*
 * Lists the loot from a lost arena battle. InitialByCombatData clears the reward grid and adds one
 * item per entry in the combat data's LootArray. Each item's icon and name are set from its loot
 * unit.
 */
using UnityEngine;

public class ArenaLoseWin : MonoBehaviour
{
    public UIDraggablePanel reward_panel;
    public UIGrid reward_grid;
    public GameObject reward_item;

    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /////////////////////////////////////////////////////////////////////////
    //OpenWindow
    /////////////////////////////////////////////////////////////////////////
    public static GameObject OpenWindow()
    {
        GameObject pWinObj = U3dCmn.GetObjFromPrefab("Arena/ArenaLoseWin");
        if (pWinObj != null)
        {
            pWinObj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
        }

        return pWinObj;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }

    public void InitialByCombatData(CombatData combat_data)
    {
        // Existing items are removed first, so a second call replaces the list.
        U3dCmn.DeleteChildObj(reward_grid.gameObject);
        int page_index = 0;
        for (int i = 0, cnt = combat_data.LootArray.Length; i < cnt; i++)
        {
            GAMECMD.LootUnit unit = combat_data.LootArray[i];
            // Items are named Reward00, Reward01 and so on, in LootArray order.
            string item_name = string.Format("Reward{0:D2}", i);
            GameObject newItem = NGUITools.AddChild(reward_grid.gameObject, reward_item);
            newItem.name = item_name;
            ShowReward(newItem, unit);
            page_index++;
        }
    }

    /// <summary>
    /// Uses the first UISprite and first UILabel in the item's children. The prefab must put its
    /// icon and name label first.
    /// </summary>
    void ShowReward(GameObject reward_item, GAMECMD.LootUnit loot_unit)
    {
        UISprite icon = reward_item.GetComponentInChildren<UISprite>();
        UILabel name = reward_item.GetComponentInChildren<UILabel>();
        icon.spriteName = U3dCmn.GetIconNameFromLootUnit(loot_unit);
        name.text = U3dCmn.GetNameFromLootUnit(loot_unit);
    }
}

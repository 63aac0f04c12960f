/*
 * Shows the rewards from an arena win. Awake scales the window to fit the device. OpenWindow
 * creates it from a prefab at the next depth from CommonData. InitialByCombatData adds one grid
 * row per loot entry, and ShowReward fills each row. DismissPanel hands the depth back and
 * destroys the window.
 */
using UnityEngine;

public class ArenaWonWin : MonoBehaviour {

    public UIDraggablePanel reward_panel;
    public UIGrid reward_grid;
    public GameObject reward_item;

    void Awake()
    {
        // Devices that are neither iPhone nor iPad keep the prefab's own scale.
        if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public static GameObject OpenWindow()
    {
        GameObject result_obj = U3dCmn.GetObjFromPrefab("Arena/ArenaWonWin");
        // If the prefab fails to load, the method returns null, so callers must check for it.
        if (result_obj != null)
        {
            result_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return result_obj;
    }

    void DismissPanel()
    {
        // Hands back the depth taken in OpenWindow by passing this window's z position.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialByCombatData(CombatData combat_data)
    {
        // Clearing the grid first keeps repeated calls from stacking up old rows.
        U3dCmn.DeleteChildObj(reward_grid.gameObject);
        int i = 0;
        for(int index = 0, length = combat_data.LootArray.Length; index < length; index++)
        {
            GAMECMD.LootUnit loot_unit = combat_data.LootArray[index];
            // Index 3, for example, gives the name Reward03.
            string obj_name = string.Format("Reward{0:D2}", index);
            GameObject game_obj = NGUITools.AddChild(reward_grid.gameObject, reward_item);
            game_obj.name = obj_name;
            ShowReward(game_obj, loot_unit);
            i++;
        }
    }
    void ShowReward(GameObject reward_item, GAMECMD.LootUnit loot_unit)
    {
        // Takes the first sprite and label under the row, so the reward_item prefab must contain
        // both.
        UISprite sprite = reward_item.GetComponentInChildren<UISprite>();
        UILabel label = reward_item.GetComponentInChildren<UILabel>();
        sprite.spriteName = U3dCmn.GetIconNameFromLootUnit(loot_unit);
        label.text = U3dCmn.GetNameFromLootUnit(loot_unit);
    }
}

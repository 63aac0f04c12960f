/*
 * Shows a reward window for a buried-treasure result. Awake scales it for the device, and
 * OpenWindow builds it from a prefab at the next depth. InitialData only clears the reward grid,
 * and ShowReward fills one reward item's icon and name from a loot unit.
 */
using UnityEngine;

public class BTResultWin : MonoBehaviour {

    public UIDraggablePanel reward_panel;
    public UIGrid reward_grid;
    public GameObject reward_item;

    // Use this for initialization
    void Awake()
    {
        // Only iPhone and iPad get a new scale; any other device keeps the prefab's scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start() {
    }

    void Update() {
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("BT/BTResultWin");
        if (obj != null) {
            // The z value taken from GetDepth is handed back to SubDepth in DismissPanel, so the
            // two calls stay paired.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }
    
    public void InitialData(){
        U3dCmn.DeleteChildObj(reward_grid.gameObject);
    }

    /// <summary>
    /// Writes to the first UISprite and the first UILabel found under the item, so the prefab's
    /// icon and label must come before any other sprite or label.
    /// </summary>
    void ShowReward(GameObject reward_item,GAMECMD.LootUnit loot_unit)
    {
        UISprite sprite = reward_item.GetComponentInChildren<UISprite>();
        UILabel label = reward_item.GetComponentInChildren<UILabel>();
        sprite.spriteName = U3dCmn.GetIconNameFromLootUnit(loot_unit);
        label.text = U3dCmn.GetNameFromLootUnit(loot_unit);
    }


}

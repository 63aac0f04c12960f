/*
 * Shows a compact battle result. InitialByCombatData lights the first `star` stars and rebuilds
 * the reward grid with one item per loot unit, and ShowReward fills each item with the loot's icon
 * and name. OpenWindow and DismissPanel take and release a CommonData depth.
 */
using GAMECMD;
using UnityEngine;

public class VPBattleResultWin : MonoBehaviour
{
	public GameObject star_obj;
	public UIDraggablePanel reward_panel;
	public UIGrid reward_grid;
	public GameObject reward_item;
	
	private CombatData now_combat_data;
	
	private void Awake ()
	{
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public static GameObject OpenWindow ()
	{
		GameObject box_conform_win = U3dCmn.GetObjFromPrefab ("VP/VPBattleResultWin");
		if (box_conform_win != null) {
			box_conform_win.transform.localPosition = new Vector3 (0, 0, CommonData.GetDepth ());
		}
		return box_conform_win;
	}
	
	private void DismissPanel ()
	{
		CommonData.SubDepth (transform.localPosition.z);
		Destroy (gameObject);
	}
	
	public void InitialByCombatData(CombatData combat_data, uint star)
	{
		now_combat_data = combat_data;
		// Only stars up to the count are set; stars past it keep whatever sprite the prefab gives
		// them.
		for (int i = 0; i < star; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "bigstar_active";
			}
		}
		
		// Clearing the grid first keeps a repeated call from stacking rewards. Items are named
		// Reward00, Reward01 and so on.
		U3dCmn.DeleteChildObj (reward_grid.gameObject);
		uint reward_num = 0;
		for (int i = 0, max = combat_data.LootArray.Length; i < max; i++) {
			LootUnit loot_unit = combat_data.LootArray [i];
			string reward_name = string.Format ("Reward{0:D2}", i);
			GameObject reward = NGUITools.AddChild (reward_grid.gameObject, reward_item);
			reward.name = reward_name;
			ShowReward (reward, loot_unit);
			reward_num++;
		}
	}
	
	private void ShowReward(GameObject reward_item, LootUnit loot_unit)
	{
		UISprite icon = reward_item.GetComponentInChildren<UISprite> ();
		UILabel name_label = reward_item.GetComponentInChildren<UILabel> ();
		icon.spriteName = U3dCmn.GetIconNameFromLootUnit (loot_unit);
		name_label.text = U3dCmn.GetNameFromLootUnit (loot_unit);
	}
}

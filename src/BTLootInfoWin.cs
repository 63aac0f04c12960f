/*
 * Lists the item and equipment drops of a treasure stage's top level. InitialData looks up that
 * level's table entry and splits its drop string on '*' into groups of four fields. It adds one
 * grid entry for each item or equipment drop and then lays out the grid.
 */
using UnityEngine;
using System;
using ProtoBuf;

public class BTLootInfoWin : MonoBehaviour {

	public const uint item_num = 5;

	public GameObject equip_item;
	public UIDraggablePanel equip_panel;
	public UIGrid equip_grid;
	public UILabel drop_desc1;
	public UILabel drop_desc2;
	public UILabel drop_desc3;

	// Use this for initialization
	void Awake () {
		
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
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
		GameObject window = U3dCmn.GetObjFromPrefab("BT/BTLootInfoWin");
		if (window != null)
		{
			window.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return window;
	}
	
	void DismissPanel ()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy (this.gameObject);
	}

	public void InitialData(uint stage)
	{
		// Looks up the level numbered BTManager.item_num_max for the given stage.
		BTMBInfo info = U3dCmn.GetBTLevelInfoFromMb(stage, (uint)BTManager.item_num_max);
		int force = U3dCmn.GetBTLevelForce(info);
		drop_desc1.text = U3dCmn.GetWarnErrTipFromMB(310);
		drop_desc2.text = U3dCmn.GetWarnErrTipFromMB(311);

		BTMBInfo mb_info = U3dCmn.GetBTLevelInfoFromMb(stage, (uint)BTManager.item_num_max);
		string drop_list = mb_info.DropItemStr;
		// A null or empty drop string leaves the grid empty, though it is still repositioned.
		if (drop_list != string.Empty && drop_list != null)
		{
			// Fields come in groups of four: field 1 of each group is the drop type and field 3 is
			// the id. Eight fields give two groups, read at indices 1, 3, 5 and 7; fields past the
			// last full group are ignored.
			string[] item_array = drop_list.Split('*');
			int item_num = item_array.Length /4;
			for (int i = 0; i < item_num; i ++)
			{
				// UInt32.Parse throws on text that is not a number, which stops the fill partway.
				uint type = UInt32.Parse(U3dCmn.CheckNullStr(item_array[i*4 + 1]));
				uint item_id = UInt32.Parse(U3dCmn.CheckNullStr(item_array[i*4 + 3]));
				// Types other than item and equipment are skipped, so the item names can skip
				// numbers.
				if (type == (uint)GAMECMD.EM_BuriedTreasureType.EMBURIEDTREASURETYPE_ITEM)
				{
					GameObject item_obj = NGUITools.AddChild(equip_grid.gameObject, equip_item);
					item_obj.name = string.Format("item{0:D2}", i);
					
					ItemInfo item_info = U3dCmn.GetItemInfo(item_id);
					// Sets the sprite of the child named Icon and the text of the first label
					// found in the entry.
					U3dCmn.GetChildObjByName(item_obj, "Icon").GetComponent<UISprite>().spriteName = item_info.IconName;
					item_obj.GetComponentInChildren<UILabel>().text = item_info.Name;
				}
				else if (type == (uint)GAMECMD.EM_BuriedTreasureType.EMBURIEDTREASURETYPE_EQUIP)
				{
					GameObject item_obj = NGUITools.AddChild(equip_grid.gameObject, equip_item);
					item_obj.name = string.Format("item{0:D2}", i);
					
					EquipDescInfo equip_info = U3dCmn.GetEquipDesc(item_id);
					U3dCmn.GetChildObjByName(item_obj, "Icon").GetComponent<UISprite>().spriteName = equip_info.IconName;
					item_obj.GetComponentInChildren<UILabel>().text = equip_info.Name;
				}
			}
		}
		equip_grid.Reposition();	
		equip_panel.ResetPosition();
	}
}

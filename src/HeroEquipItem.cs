/*
 * Shows one equipment slot: InitialData looks up the worn piece for slot_id in EquipManager, sets
 * its icon, and toggles the max-level and upgrade prompt markers, while an empty slot gets a
 * placeholder icon.
 */
using UnityEngine;

public class HeroEquipItem : MonoBehaviour 
{
	public int slot_id;

	public GAMECMD.CharEquip equip_unit;
	public UISprite icon;
	public UISprite prompt_icon;
	public GameObject max_icon;

	// Use this for initialization
	void Awake () {
		max_icon.SetActive(false);
		prompt_icon.gameObject.SetActive(false);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData()
	{
		// Starts from a blank unit tagged with this slot, so a slot missing from MyEquipMap is
		// treated as empty.
		equip_unit = new GAMECMD.CharEquip();
		equip_unit.nEquipType2 = (uint)slot_id;

		if(EquipManager.Instance.MyEquipMap.Contains((uint)slot_id))
		{
			equip_unit = (GAMECMD.CharEquip)EquipManager.Instance.MyEquipMap[(uint)slot_id];
		}

		if(equip_unit.nExcelID3 > 0)
		{
			icon.spriteName = U3dCmn.GetEquipDesc(equip_unit.nExcelID3).IconName;
			// Max level is detected when the info lookup for the next level returns ExcelID 0.
			if(U3dCmn.GetEquipInfo(equip_unit.nExcelID3, equip_unit.nLevel4+1).ExcelID == 0)
			{
				max_icon.SetActive(true);
			}else
			{
				max_icon.SetActive(false);
			}
		}else
		{
			icon.spriteName = GetUnEquipIcon();
			max_icon.SetActive(false);
		}
		if(EquipManager.Instance.CheckUpgradOrSynth(equip_unit))
		{
			prompt_icon.gameObject.SetActive(true);
		}else
		{
			prompt_icon.gameObject.SetActive(false);
		}
	}

	string GetUnEquipIcon()
	{
		// Slot ids 1 to 4 have placeholder sprites; any other id falls back to "transparent".
		string str = "transparent";
		if(slot_id == 1)
		{
			str = "awacs0";
		}else if(slot_id == 2)
		{
			str = "radar0";
		}else if(slot_id == 3)
		{
			str = "firecontrol0";
		}else if(slot_id == 4)
		{
			str = "reactor0";
		}
		return str;
	}
}

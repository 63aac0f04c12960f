/*
 * Tracks the equipment worn in each slot in MyEquipMap, a Hashtable from slot to CharEquip, filled
 * from reply 6004. Dressing (6001) and fusing (6006) store their target in dress_equip or
 * synth_equip, and the matching reply handler reads it. After either change succeeds, the bag is
 * updated and AircraftCarrierWin is told to refresh. CheckAllUpgradeOrSynth scans slots 1 to 6 for
 * any possible upgrade.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;
using System;
using CMNCMD;

public class EquipManager : MonoBehaviour {
	private static EquipManager _instance = new EquipManager();
	public static EquipManager Instance {
		get { return _instance; }
	}
	
	private EquipManager() {
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/* 请求角色装备信息 */
	public void ReqCharEquipInfo() {
		CTS_GAMECMD_GET_CHAR_EQUIPMENT_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 6004u;
		TcpMsger.SendLogicData(req);
	}

	/* 请求角色装备信息返回结果 */
	public void ReqCharEquipInfoRst(byte[] buff) {
		STC_GAMECMD_GET_CHAR_EQUIPMENT_T sc = DataConvert.ByteToStruct<STC_GAMECMD_GET_CHAR_EQUIPMENT_T>(buff);
		if (sc.nRst1 == 0) {
			int head_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_CHAR_EQUIPMENT_T>();
			int body_size = buff.Length - head_size;
			byte[] array = new byte[body_size];
			Array.Copy(buff, head_size, array, 0, body_size);
			// The reply is a header followed by nNum2 CharEquip records. The map is rebuilt keyed
			// by slot, and Hashtable.Add throws if two records share a slot.
			CharEquip[] equip_list = DataConvert.ByteToStructArray<CharEquip>(array, sc.nNum2);
			MyEquipMap.Clear();
			for (int i = 0, length = equip_list.Length; i < length; i ++) {
				MyEquipMap.Add(equip_list[i].nEquipType2, equip_list[i]);
			}
		}
		// CheckEquip runs even when the request failed.
		PlayerInfoManager.instance.CheckEquip();
	}

	/*穿戴装备*/
	public void DressEquip(EquipUnit unit) {
		CTS_GAMECMD_EQUIP_EQUIPMENT_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 6001u;
		req.nEquipID3 = unit.nEquipID1;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(6001);

		dress_equip = unit;
	}

	/*穿戴装备返回结果*/
	public void DressEquipRst(byte[] buff) {
		STC_GAMECMD_EQUIP_EQUIPMENT_T sc;
		sc = DataConvert.ByteToStruct<STC_GAMECMD_EQUIP_EQUIPMENT_T>(buff);
		if (sc.nRst1 == 0) {
			// The worn piece leaves the bag. AddMyEquip then places it in its slot and returns any
			// piece it replaces to the bag.
			EquipUnit unit = ItemsManager.instance.SubEquip(dress_equip.nEquipID1);
			AddMyEquip(unit);
			U3dCmn.SendMessage("AircraftCarrier/AircraftCarrierWin", "InitialData", null);

			NewbieQuestManager.Instance.HideUIPromptArrow();
			NewbieQuestManager.Instance.WhetherCompleteNowQuest();
			NewbieQuestManager.Instance.GuildeCloseWindow();
            SoldierManager.instance.UploadArmyShadow();
		}
	}

	/*合成装备*/
	public void SynthEquip(CharEquip equip_unit, ulong [] synth_equip_array) {
		// An empty material list shows a warning and sends nothing.
		if (synth_equip_array.Length == 0) {
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(278));
			return;
		}
		CTS_GAMECMD_FUSE_EQUIPMENT_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 6006u;
		req.nEquipID3 = equip_unit.nEquipID1;
		req.nNum4 = synth_equip_array.Length;
		req.EquipArray5 = synth_equip_array;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(6006);

		synth_equip = equip_unit;
	}

	public void SynthEquipRst(byte[] buff) {
		STC_GAMECMD_FUSE_EQUIPMENT_T rst = DataConvert.ByteToStruct<STC_GAMECMD_FUSE_EQUIPMENT_T>(buff);
		if (rst.nRst1 == 0) {
			if (MyEquipMap.Contains(synth_equip.nEquipType2)) {
				// CharEquip is a struct, so the edited copy must be written back into the map for
				// the change to stick.
				CharEquip equip = (CharEquip)MyEquipMap[synth_equip.nEquipType2];
				equip.nLevel4 = rst.nLevel3;
				equip.nExp5 = rst.nExp4;
				MyEquipMap[synth_equip.nEquipType2] = equip;
			}
			// Each material consumed by the server is removed from the bag.
			for (int i = 0, length = rst.EquipArray6.Length; i < length; i ++) {
				ItemsManager.instance.SubEquip(rst.EquipArray6[i]);
			}
			U3dCmn.SendMessage("AircraftCarrier/AircraftCarrierWin", "InitialData", null);
            SoldierManager.instance.UploadArmyShadow();
		}
	}

	/* 添加已装备的装备 */
	public void AddMyEquip(EquipUnit equip_unit) {
		// The slot comes from the equipment's info table entry, not from the unit itself.
		EquipInfo info = U3dCmn.GetEquipInfo(equip_unit.nExcelID2, equip_unit.nLevel3);
		CharEquip unit;
		unit.nEquipID1 = equip_unit.nEquipID1;
		unit.nEquipType2 = info.Slot;
		unit.nExcelID3 = equip_unit.nExcelID2;
		unit.nLevel4 = equip_unit.nLevel3;
		unit.nExp5 = equip_unit.nExp4;
		// If the slot is occupied, the previous piece goes back to the bag before being replaced.
		if (MyEquipMap.Contains(unit.nEquipType2)) {
			CharEquip equip = (CharEquip)MyEquipMap[unit.nEquipType2];
			EquipUnit top_unit;
			top_unit.nEquipID1 = equip.nEquipID1;
			top_unit.nExcelID2 = equip.nExcelID3;
			top_unit.nLevel3 = equip.nLevel4;
			top_unit.nExp4 = equip.nExp5;
			ItemsManager.instance.AddEquip(top_unit);
			MyEquipMap[unit.nEquipType2] = unit;
		} else {
			MyEquipMap.Add(unit.nEquipType2, unit);
		}
	}

	public CharEquip GetEquipBySlot(uint slot) {
		// An empty slot returns a default CharEquip with only the slot set, so nExcelID3 == 0
		// marks it as empty.
		CharEquip equip = new CharEquip();
		equip.nEquipType2 = slot;
		foreach (DictionaryEntry entry in MyEquipMap) {
			CharEquip temp = (CharEquip)entry.Value;
			if (temp.nEquipType2 == slot) {
				equip = temp;
				break;
			}
		}
		return equip;
	}

	/// <summary>
	/// Returns true in three cases: the slot is empty and the bag holds a piece for it; a next
	/// level exists and the bag holds a piece for the slot; or the piece is at its last level and
	/// GetTopEquip's value exceeds the current Quality.
	/// </summary>
	public bool CheckUpgradOrSynth(CharEquip equip_unit) {
		if (equip_unit.nExcelID3 == 0 && ItemsManager.instance.CheckEquipInSlot(equip_unit.nEquipType2)) {
			return true;
		}
		EquipInfo next_equip = U3dCmn.GetEquipInfo(equip_unit.nExcelID3, equip_unit.nLevel4 + 1);
		uint top_excel_id = 0;
		ItemsManager.instance.GetTopEquip(equip_unit.nEquipType2, ref top_excel_id);
		uint now_quality = U3dCmn.GetEquipInfo(equip_unit.nExcelID3, equip_unit.nLevel4).Quality;
		if (next_equip.ExcelID != 0 && ItemsManager.instance.CheckEquipInSlot(equip_unit.nEquipType2)) {
			return true;
		}
		if (next_equip.ExcelID == 0 && top_excel_id > now_quality) {
			return true;
		}
		return false;
	}
	// 判断是否有升级或合成
	public bool CheckAllUpgradeOrSynth() {
		// Slots 1 to 6 are checked, and the first slot that can change ends the scan.
		for (uint i = 1; i <= 6; i ++) {
			CharEquip unit_equip = GetEquipBySlot(i);
			if (CheckUpgradOrSynth(unit_equip)) {
				return true;
			}
		}
		return false;
	}

	//穿戴上的装备
	public Hashtable MyEquipMap = new Hashtable();					//我拥有的装备	<位置，装备>
	/*记录穿戴的装备*/
	public EquipUnit dress_equip;
	/*记录执行合成的装备*/
	public CharEquip synth_equip;
}

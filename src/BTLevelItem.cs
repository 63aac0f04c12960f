/*
 * Drives one level slot, which can show an earned reward, an upcoming level with its required
 * force, a ready level, or a level in battle with a countdown. Each Initial method resets the
 * shared widgets for its view and sets can_battle, and only the ready view sets it true. The
 * in-battle view runs the Countdown coroutine. It is started by name so that the other views can
 * stop it by name.
 */
using UnityEngine;
using System;
using System.Collections;

public class BTLevelItem : MonoBehaviour {

	public UISprite level_icon;
	public UISprite lock_icon;
	public UISprite force_bg;
	public UISprite reward_icon;
	public UILabel reward_num;
	public UILabel force_label;
	public GameObject level_obj;

	public uint now_level;

	private bool can_battle = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitialRewardData(GAMECMD.BuriedTreasureLoot reward)
	{
		now_level = reward.nLevel1;
		GAMECMD.LootUnit loot_data = new GAMECMD.LootUnit();
		loot_data.nType1 = reward.nType2;
		loot_data.nExtData2 = reward.nExtData3;
		loot_data.nNum3 = (int)reward.nNum4;
		level_obj.SetActive(false);
		reward_icon.gameObject.SetActive(true);
		reward_icon.spriteName = U3dCmn.GetIconNameFromLootUnit(loot_data);
		reward_num.text = U3dCmn.GetNumStr(reward.nNum4);
		can_battle = false;
	}

	public void InitialLevelData(UInt32 level)
	{
		// Stops any running countdown so it cannot overwrite force_label with a time after the
		// force is shown.
		StopCoroutine("Countdown");
		now_level = level;
		reward_icon.gameObject.SetActive(false);
		level_obj.SetActive(true);
		// level is zero-based here, so slot 0 shows stage_icon1 and looks up level 1 of the
		// current stage; the disabled collider makes the icon ignore clicks.
		level_icon.spriteName = "stage_icon" + (level + 1);
		level_icon.GetComponent<Collider>().enabled = false;
		can_battle = false;
		BTMBInfo info = U3dCmn.GetBTLevelInfoFromMb(BTManager.instance.bt_status.nStage7, level + 1);
		force_label.text = U3dCmn.GetNumStr((uint)U3dCmn.GetBTLevelForce(info));
		reward_num.text = string.Empty;
	}

	public void InitialBattleLevel(uint battle_time, uint level)
	{
		now_level = level;
		reward_icon.gameObject.SetActive(false);
		level_obj.SetActive(true);
		lock_icon.gameObject.SetActive(false);
		level_icon.GetComponent<Collider>().enabled = true;
		can_battle = false;
		reward_num.text = string.Empty;
		StopCoroutine("Countdown");
		// The coroutine is stopped first so two countdowns never write to the same label.
		StartCoroutine("Countdown",(int)battle_time);
	}

	public void InitialReadyData(UInt32 level,UInt32 force)
	{
		StopCoroutine("Countdown");
		now_level = level;
		reward_icon.gameObject.SetActive(false);
		level_obj.SetActive(true);
		lock_icon.gameObject.SetActive(false);
		level_icon.GetComponent<Collider>().enabled = true;
		force_label.text = U3dCmn.GetNumStr(force);
		reward_num.text = string.Empty;
		can_battle = true;
	}
	
	IEnumerator Countdown( int end_time )
	{
		// end_time is an absolute time in the units DataConvert.DateTimeToInt returns. The label
		// updates once a second and stops after showing 0. If end_time has already passed, the
		// loop never runs and the label keeps its earlier text.
		int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
		while (sec > 0)
		{
			sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
			if (sec < 0) sec = 0;
			force_label.text = U3dCmn.GetTimeStrFromSec(sec);  
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void CheckEnemyTroop()
	{
		BTManager.instance.CheckLevelTroops();
	}
}

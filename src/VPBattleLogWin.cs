/*
 * Shows the outcome of a finished combat from one CombatData: a timed three-star reveal, a row of
 * loot icons and each side's troop losses. InitialByCombatData, called after OpenWindow, stores
 * the data that WatchBattle replays, starts StarShow and fills both lists. ShowLossDetail builds
 * the attacker list first. That GetLossStr call leaves the list's height in offset, which then
 * places the defender block below it. OpenWindow takes a depth from CommonData and DismissPanel
 * gives it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
using UnityEngine;

public class VPBattleLogWin : MonoBehaviour
{
	public GameObject star_obj;
	public GameObject award_item;
	public UILabel attack_loss_title;
	public GameObject attack_loss_troop_obj;
	public UILabel defense_loss_title;
	public GameObject defense_obj;
	public GameObject defense_loss_troop_obj;
	public GameObject loss_troop_item;
	public int offset;
	public GameObject award_obj;
	public GameObject star_1;
	public GameObject star_2;
	public GameObject star_3;
	public UIImageButton watch_btn;
	public UISprite result_icon;
	
	private CombatData now_combat_data;
	
	private void Awake ()
	{
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
		
		// Stars start transparent, so none shows until StarShow sets its sprite.
		for (int i = 0; i < 3; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "transparent";
			}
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
		GameObject box_conform_win = U3dCmn.GetObjFromPrefab ("VP/VPBattleLogWin");
		if (box_conform_win != null) {
			box_conform_win.transform.localPosition = new Vector3 (0, 0, CommonData.GetDepth ());
		}
		NewbieQuestManager.Instance.GuideCloseLogWin ();
		return box_conform_win;
	}
	
	private void DismissPanel ()
	{
		CommonData.SubDepth (transform.localPosition.z);
		Destroy (gameObject);
		NewbieQuestManager.Instance.GuideCloseVPWin ();
	}
	
	public void InitialByCombatData (CombatData combat_data, uint star)
	{
		now_combat_data = combat_data;
		bool win = true;
		result_icon.spriteName = "win_icon";
			
		now_combat_data = combat_data;
		// Stopping by name first makes a repeat call restart the reveal instead of running two
		// reveals over the same stars.
		StopCoroutine ("StarShow");
		StartCoroutine ("StarShow", star);
		ShowReward (now_combat_data.LootArray, win);
		ShowLossDetail (now_combat_data);
	}
	
	/// <summary>
	/// Lights the first star_num stars and blackens the rest up to three, pausing 0.25 s after each
	/// star found. For 2, Star1 and Star2 turn active and Star3 black over about 0.75 s. Above 3,
	/// the missing Star4 onward is skipped without a wait, and the second loop does not run.
	/// </summary>
	IEnumerator StarShow (uint star_num)
	{
		for (uint i = 0; i < star_num; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "bigstar_active";
				StarAnimPlay (obj);
				yield return new WaitForSeconds (0.25f);
			}
		}
		
		for (uint i = star_num; i < 3; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "bigstar_black";
				StarAnimPlay (obj);
				yield return new WaitForSeconds (0.25f);
			}
		}
	}

    public void StarAnimPlay(GameObject star_obj)
    {
        // The star starts at three times its resting size (105x99 against 35x33) and shrinks back
        // over 0.2 s. The star sound plays only when a tween was created.
        Vector3 scale = new Vector3(105, 99, 0);
        star_obj.transform.localScale = scale;
        Vector3 to_scale = new Vector3(35, 33, 0);
        TweenScale tween_scale = TweenScale.Begin(star_obj, 0.2f, to_scale);
        if (tween_scale != null)
        {
            tween_scale.method = UITweener.Method.Linear;
            tween_scale.Play(true);
            SoundManager.PlayStarMusic();
        }
    }
	
	private void ShowReward (LootUnit[] loot_data, bool win)
	{
		for (int i = 0, max = loot_data.Length; i < max; i++) {
			if (!win && loot_data [i].nType1 == 7) {
				continue;
			}
			
			string reward_name = string.Format ("item{0:D2}", i);
			GameObject reward = NGUITools.AddChild (award_obj, award_item);
			reward.name = reward_name;
			// Items sit 40 units apart, with index 0 at x 40.
			reward.transform.localPosition = new Vector3 (40 * (i + 1), 0, 0);
			UISprite icon = reward.GetComponentInChildren<UISprite> ();
			UILabel name_label = reward.GetComponentInChildren<UILabel> ();
			ItemInfo info = U3dCmn.GetItemInfo (loot_data [i].nType1);
			if (win) {
				name_label.text = "+" + U3dCmn.GetNumStr ((uint)loot_data [i].nNum3);
			} else {
				name_label.text = "[FF0000]-" + U3dCmn.GetNumStr (loot_data [i].nNum3) + "[-]";
			}
			icon.spriteName = U3dCmn.GetIconNameFromLootUnit (loot_data [i]);
		}
	}
	
	private void ShowLossDetail (CombatData combat_data)
	{
		// The title is the localized prefix, the name, an optional guild in parentheses and the
		// map coordinates, such as "Name (Guild)(12,34)".
		attack_loss_title.text = string.Format (U3dCmn.GetWarnErrTipFromMB (103)) + combat_data.AttackerName;
		if (combat_data.AttackerGuild != string.Empty) {
			attack_loss_title.text += " (" + combat_data.AttackerGuild + ")";
		}
		attack_loss_title.text += "(" + combat_data.nAttackerPosX + "," + combat_data.nAttackerPosY + ")";
		string sb = string.Empty;
		GetLossStr (attack_loss_troop_obj, combat_data.AttackArmyArray);
			
		defense_loss_title.text = string.Format (U3dCmn.GetWarnErrTipFromMB (104)) + combat_data.DefenderName;
		if (combat_data.DefenderGuild != string.Empty) {
			defense_loss_title.text += " (" + combat_data.DefenderGuild + ")";
		}
		defense_loss_title.text += "(" + combat_data.nDefenderPosX + "," + combat_data.nDefenderPosY + ")";
		// offset still holds what the attacker GetLossStr call left: with three attacker rows it
		// is -16 - 3 * 19 = -73.
		defense_obj.transform.localPosition = new Vector3 (0f, offset, 0f);
		GetLossStr (defense_loss_troop_obj, combat_data.DefenderArmyArray);
	}
	
	private struct LossData
	{
		public uint dead_num;
		public uint hurt_num;
	}
	
	/// <summary>
	/// Sums dead and hurt counts per nExcelID3 and nLevel4 pair, keyed as "id_level". It then
	/// rebuilds troop_obj with one row per key, 19 units apart, and sets offset to -16 minus 19 per
	/// row.
	/// </summary>
	public void GetLossStr (GameObject troop_obj, CombatLogArmyUnit[] ArmyArray)
	{
		Hashtable loss_table = new Hashtable ();
		for (int i = 0, max = ArmyArray.Length; i < max; i++) {
			CombatLogArmyUnit unit = ArmyArray [i];
			string unit_key = unit.nExcelID3 + "_" + unit.nLevel4;
			if (loss_table.Contains (unit_key)) {
				LossData data = (LossData)loss_table [unit_key];
				data.dead_num += unit.nDeadNum9;
				data.hurt_num += unit.nHurtNum8;
				loss_table [unit_key] = data;
			} else {
				LossData data;
				data.dead_num = unit.nDeadNum9;
				data.hurt_num = unit.nHurtNum8;
				// A first entry with no losses is not stored, so a later entry with the same key
				// is added as new.
				if (data.dead_num + data.hurt_num > 0) {
					loss_table.Add (unit_key, data);
				}
			}
		}
		
		offset = -16;
		U3dCmn.DeleteChildObj (troop_obj);
		ArrayList loss_troops = new ArrayList (loss_table.Keys);
		// Keys sort as strings, so "10_1" comes before "9_1".
		loss_troops.Sort ();
		for (int i = 0; i < loss_troops.Count; i++) {
			string key = (string)loss_troops [i];
			string[] key_array = key.Split ('_');
			int id = int.Parse (key_array [0]);
			int part = int.Parse (key_array [1]);
			LossData value = (LossData)loss_table [loss_troops [i]];
			// The format gets the total losses (dead plus hurt) first and the dead count second.
			string num_str = string.Format (U3dCmn.GetWarnErrTipFromMB (266), value.dead_num + value.hurt_num, value.dead_num);
			string s = U3dCmn.GetSoldierDescFromMb (id, part).Name + " : [FF0000]" + num_str + "[-]";
			string name = string.Format ("item{0}", i);
			GameObject loss_troop = NGUITools.AddChild (troop_obj, loss_troop_item);
			loss_troop.transform.localPosition = new Vector3 (0, -19 * i, 0);
			loss_troop.name = name;
			loss_troop.GetComponentInChildren<UISprite> ().spriteName = U3dCmn.GetIconFromSoldierID (id, part);
			loss_troop.GetComponentInChildren<UILabel> ().text = s;
			offset -= 19;
		}
	}
	
	/// <summary>
	/// Needs InitialByCombatData to have stored the combat first.
	/// </summary>
	public void WatchBattle ()
	{
		BattleManager.Instance.LaunchNormalBattleWin (now_combat_data);
	}
}

/*
 * Shows one arena combat log entry as a list row with its text and time, and replays that battle
 * on request; InitialData must run first because PlayBattle reads the entry it stores.
 */
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;

public class ChallengeLogItem : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public UILabel content_label;
	public UILabel time_label;
	
	private ArenaCombatLog now_data;
	
	public void InitialData(ArenaCombatLog log_data)
	{
		now_data = log_data;
		content_label.text = DataConvert.BytesToStr(log_data.Text4);
		time_label.text = DataConvert.TimeIntToSMPStr(log_data.nTime2);
	}
	
	public void PlayBattle()
	{
		// The stored entry's combat record is converted by BattleManager into battle data before
		// the battle window opens.
		CombatData combat_data = BattleManager.Instance.CombatDataConvert(now_data.CombatLog6);
		BattleManager.Instance.LaunchNormalBattleWin(combat_data);
	}
}

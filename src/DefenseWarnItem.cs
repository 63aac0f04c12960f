/*
 * Shows one incoming attack in the defense warning list with a live countdown. InitialDefenseData
 * picks the icon and target name from the combat type, fills the attacker line and starts
 * DefenseCountdown. When time runs out it requests a fresh defense situation, and also a siege
 * situation for combat type 6. CheckEnemyTroop requests the attacker's troops when the record has
 * an event ID and otherwise falls back to LocateEnemy.
 */
using UnityEngine;
using System.Collections;

public class DefenseWarnItem : MonoBehaviour {
	public DefenseWarnWin defense_warn_win;
	public UISprite warn_icon;
	public UILabel target_name;
	public UILabel time_label;
	public UILabel attacker_name;

	private GAMECMD.DefendMarchStatus now_march_data;
	private BesiegedInfo now_besieged_info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialDefenseData( GAMECMD.DefendMarchStatus march_data )
	{
		// Created fresh and never filled here.
		now_besieged_info = new BesiegedInfo();
		string dst_name = string.Empty;

		// Type 1 names the player's own character as the target; type 6 uses the siege icon; any
		// other type uses the defense icon with the target name from the record.
		if( march_data.nCombatType2 == 1 ) 
		{
			warn_icon.spriteName = "defense_icon";
			dst_name = CommonData.player_online_info.CharName;
		}
		else if( march_data.nCombatType2 == 6 )
		{
			warn_icon.spriteName = "siege_icon";
			dst_name = DataConvert.BytesToStr( march_data.szDstName13 );
		}
		else {
			warn_icon.spriteName = "defense_icon";
			dst_name = DataConvert.BytesToStr( march_data.szDstName13 );
		}
		target_name.text = dst_name + "  [" + march_data.nCombatPosX8 + "," + march_data.nCombatPosY9 + "]";
		now_march_data = march_data;
		attacker_name.text = string.Format( U3dCmn.GetWarnErrTipFromMB(100),DataConvert.BytesToStr( march_data.szName11 ) );

		// Stopping first keeps one countdown per row when it is set up again.
		StopCoroutine("DefenseCountdown");
		StartCoroutine("DefenseCountdown",(int)march_data.nMarchTime4);

	}

	void LocateEnemy()
	{
		// The list window closes before the map opens.
		defense_warn_win.DismissPanel();
		// A positive event ID locates the attacker's position; otherwise it falls back to
		// now_besieged_info.
		if( now_march_data.nEventID1 > 0 ) 
		{
			SceneManager.instance.OpenGlobalMapLocation( (int)now_march_data.nPeerPosX6,(int)now_march_data.nPeerPosY7 );
		}
		else if( now_besieged_info.EnemyID>0 )
		{
			SceneManager.instance.OpenGlobalMapLocation( (int)now_besieged_info.PosX,(int)now_besieged_info.PosY );
		}
	}

	public void CheckEnemyTroop()
	{
		if( now_march_data.nEventID1 > 0 ) 
		{
			// EnemyTroopWin's static coordinates are set before the request.
			EnemyTroopWin.posx = now_march_data.nPeerPosX6;
			EnemyTroopWin.posy = now_march_data.nPeerPosY7;
			MarchManager.instance.GetEnemyTroops( now_march_data.nEventID1 );
		}
		else
		{
			LocateEnemy();
		}
	}

	/// <summary>
	/// EndTimeSec is an end time in DataConvert.DateTimeToInt units; a time already past skips the
	/// loop and refreshes at once.
	/// </summary>
	IEnumerator DefenseCountdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
		
		while( sec > 0 ) 
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
			time_label.text = string.Format( U3dCmn.GetWarnErrTipFromMB(122), U3dCmn.GetTimeStrFromSec( sec ) );
			yield return new WaitForSeconds(1);
		}
		
		time_label.text = string.Empty;
		MarchManager.instance.GetDefWarSituation();

		// Only siege attacks also refresh the besieged situation.
		if( now_march_data.nCombatType2 == 6 ) 
		{
			MarchManager.instance.GetBesiegedSitutation();
		}
	}

}

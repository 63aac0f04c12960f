/*
 * Drives one row of an assistance list, for either a marching or an arrived assisting player.
 * InitialData chooses between a marching layout with a live countdown and an arrived layout
 * showing army force. InitialAssistSiegeData always uses the arrived layout and is used by the
 * counter-siege list, whose checkbox is select_check. CheckArmyDeploy uses the remembered layout
 * to open either the assist troop details or the enemy troop view.
 */
using UnityEngine;
using System.Collections;

public class AssistWarnItem : MonoBehaviour {
	public GameObject arrival_obj;
	public UILabel assistant_name;
	public UILabel force_label;
	public GameObject march_obj;
	public UILabel time_label;
	public GameObject defender_icon;
	public GameObject operate_btn;
	public UILabel rescue_label;
	public UICheckbox select_check;
	/// <summary>
	/// Kept so CheckArmyDeploy and AssistCounterSiegeWin can read the record after setup.
	/// </summary>
	public GAMECMD.ReceivedAssistDefender now_assist_data;
	/// <summary>
	/// Chooses the branch in CheckArmyDeploy; true until a marching layout is set.
	/// </summary>
	private bool assistant_arrival = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData( GAMECMD.ReceivedAssistDefender assist_data )
	{
		now_assist_data = assist_data;
		assistant_name.text = DataConvert.BytesToStr( assist_data.szName4 ) + " [" +  assist_data.nPosX8 + "," + assist_data.nPosY9 + "]";
		// Type 2 always shows the marching layout with the tip text and hides the defender icon,
		// whatever nID2 is.
		if( assist_data.nType11 == 2 ) 
		{
			march_obj.SetActive(true);
			arrival_obj.SetActive(false);
			assistant_arrival = false;
			rescue_label.text = U3dCmn.GetWarnErrTipFromMB(420);
			// Stopping by name first means re-initialising the same row never leaves two timers
			// writing time_label.
			StopCoroutine("Countdown");
			StartCoroutine("Countdown",(int)assist_data.nLeftTime6);
			defender_icon.SetActive(false);
		}
		else 
		{
			rescue_label.text = string.Empty;

			// For other types, a zero nID2 also counts as still marching and gets a countdown
			// instead of a force value.
			if( assist_data.nID2 != 0 ) 
			{
				march_obj.SetActive(false);
				arrival_obj.SetActive(true);
				assistant_arrival = true;
				force_label.text = U3dCmn.GetNumStr( assist_data.nArmyForce5 );
			}
			else 
			{
				march_obj.SetActive(true);
				arrival_obj.SetActive(false);
				assistant_arrival = false;
				StopCoroutine("Countdown");
				StartCoroutine("Countdown",(int)assist_data.nLeftTime6);
			}

			// A status of 1 shows the defender icon.
			if( assist_data.nStatus10==1 )
			{
				defender_icon.SetActive(true);
			}
			else
			{
				defender_icon.SetActive(false);
			}
		}

	}

	public void InitialAssistSiegeData( GAMECMD.ReceivedAssistDefender assist_data )
	{
		now_assist_data = assist_data;
		assistant_name.text = DataConvert.BytesToStr( assist_data.szName4 ) + " [" +  assist_data.nPosX8 + "," + assist_data.nPosY9 + "]";

		march_obj.SetActive(false);
		arrival_obj.SetActive(true);
		assistant_arrival = true;
		force_label.text = U3dCmn.GetNumStr( assist_data.nArmyForce5 );
	}

	public void CheckArmyDeploy()
	{
		if( assistant_arrival==true )
		{
			// The static must be set before the request, since AssistTroopDetailWin reads it when
			// filling the window.
			AssistTroopDetailWin.now_assist_data = now_assist_data;
			MarchManager.instance.ReqReceiveAssistArmyInfo( now_assist_data.nAccountID1,now_assist_data.nID2 );
		}
		else
		{
			// Coordinates go into EnemyTroopWin's statics before the troop request.
			EnemyTroopWin.posx = now_assist_data.nPosX8;
			EnemyTroopWin.posy = now_assist_data.nPosY9;
			MarchManager.instance.GetEnemyTroops( now_assist_data.nEventID12 );
		}
	}

	/// <summary>
	/// EndTimeSec is compared with DataConvert.DateTimeToInt(Now), so it is an end time in the same
	/// units, not a duration. If it is already past, the loop is skipped and a refresh is requested
	/// at once.
	/// </summary>
	IEnumerator Countdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
		
		// With 3 seconds left the label reads 3, 2, 1, 0 about a second apart, then the loop ends.
		while( sec > 0 ) 
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
			time_label.text = U3dCmn.GetTimeStrFromSec( sec );
			yield return new WaitForSeconds(1);
		}

		time_label.text = string.Empty;
		MarchManager.instance.GetReceiveAssistSituation();
	}

}

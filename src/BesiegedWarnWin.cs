/*
 * Warns the player that their city is under siege and offers actions against it. OpenWindow places
 * the prefab and calls InitialData, which fills help and debuff texts, arranges the buttons by
 * whether any assistance has been received, and shows the besieger from
 * MarchManager.instance.Besieged_Info. Button handlers request army details, open the deploy
 * window for a beat-back, open the counter-siege assistant list, or jump to the besieger on the
 * global map. SiegeCountdown polls an end time and asks for a fresh siege situation when it
 * passes.
 */
using UnityEngine;
using System.Collections;

public class BesiegedWarnWin : MonoBehaviour {
	public UILabel name_label;
	public UILabel force_label;
	public UILabel coords_label;
	public UILabel debuff_label;
	public UILabel help_label;
	public GameObject assistant_btn;
	public GameObject detail_btn;
	public GameObject couter_btn;

	void Awake()
	{
		if ( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE )
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if ( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD )
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GameObject OpenWindow()
	{
		GameObject win_prefab = U3dCmn.GetObjFromPrefab( "March/BesiegedWarnWin" );
		if( win_prefab != null ) 
		{
			win_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			BesiegedWarnWin besieged_win = win_prefab.GetComponent<BesiegedWarnWin>();
			besieged_win.InitialData();
		}
		return win_prefab;
	}

	public void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
	
	public void InitialData()
	{
		help_label.text = U3dCmn.GetWarnErrTipFromMB( 431 );
		// SiegeDebuff is scaled to a whole percent: 0.25 shows as 25. Convert.ToInt32 rounds a
		// half to even, so 0.125 shows as 12.
		debuff_label.text = string.Format( U3dCmn.GetWarnErrTipFromMB(428),System.Convert.ToInt32(CommonMB.SiegeDebuff*100) );

		// With any received assistance, three buttons show and detail and counter sit at x = -105
		// and 105; otherwise the assistant button hides and the other two close in to -80 and 80.
		if( MarchManager.instance.GetRecievedAssist()>0 )
		{
			assistant_btn.SetActive(true);
			detail_btn.transform.localPosition = new Vector3(-105,detail_btn.transform.localPosition.y,detail_btn.transform.localPosition.z);
			couter_btn.transform.localPosition = new Vector3(105,couter_btn.transform.localPosition.y,couter_btn.transform.localPosition.z);
		}
		else
		{
			assistant_btn.SetActive(false);
			detail_btn.transform.localPosition = new Vector3(-80,detail_btn.transform.localPosition.y,detail_btn.transform.localPosition.z);
			couter_btn.transform.localPosition = new Vector3(80,couter_btn.transform.localPosition.y,couter_btn.transform.localPosition.z);
		}


		BesiegedInfo info = MarchManager.instance.Besieged_Info;
		// Without a positive EnemyID, the name, force and coordinate labels keep whatever text
		// they already had.
		if( info.EnemyID>0 )
		{
			// The guild name is appended in parentheses only when it is not empty.
			if( info.GuildName!=string.Empty )
			{
				name_label.text = info.EnemyName + " (" +  info.GuildName + ")";
			}
			else
			{
				name_label.text = info.EnemyName;
			}
			force_label.text = U3dCmn.GetNumStr(info.ArmyForce);
			coords_label.text = info.PosX + "," + info.PosY;
		}

	}

	IEnumerator SiegeCountdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
		
		// Same polling as the row countdowns, but it updates no label.
		while( sec > 0 ) 
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
			yield return new WaitForSeconds(1);
		}

		MarchManager.instance.GetBesiegedSitutation();
	}

	public void CheckArmyDetail()
	{
		MarchManager.instance.ReqSiegeArmyInfo( CommonData.player_online_info.AccountID, false );
	}

	public void BeatBack()
	{
		// The deploy window is filled with the besieger's coordinates and 10 only if it loaded.
		GameObject solider_win = SoldierDeployWin.OpenWindow();
		if( solider_win!=null ) 
		{
			SoldierDeployWin beatback_win = solider_win.GetComponent<SoldierDeployWin>();
			BesiegedInfo info = MarchManager.instance.Besieged_Info;
			beatback_win.InitialBeatBackSiegeData(info.PosX,info.PosY,10);
		}

		// Registered even if the window failed to load; StartDeployRst clears it again on its
		// first call.
		SoldierDeployWin.StartBattleCallBack = StartDeployRst;
	}

	void StartDeployRst()
	{
		SoldierDeployWin.StartBattleCallBack = null;
	}

	public void ShoweAssistantWin()
	{
		AssistCounterSiegeWin.OpenWindow();
	}

	public void LocatePlayer()
	{
		BesiegedInfo info = MarchManager.instance.Besieged_Info;
		SceneManager.instance.OpenGlobalMapLocation((int)info.PosX,(int)info.PosY);
		// Closes the favorites window and then this one after moving the map.
		U3dCmn.SendMessage( "Favorite/FavoriteWin", "DismissPanel",null );
		DismissPanel();
	}

}

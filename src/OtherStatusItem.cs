/*
 * Shows one status type as a list row. InitialData looks up the player's current status of that
 * type and starts a once-a-second countdown to its stored end time. The time row is hidden when
 * the countdown reaches zero. Clicking the row opens the item panel of the owning KingdomStatusWin
 * for this status.
 */
using UnityEngine;
using System.Collections;

public class OtherStatusItem : MonoBehaviour {
	public KingdomStatusWin status_win;
	public UISprite status_icon;
	public UILabel status_name;
	public UILabel status_desc;
	public GameObject time_obj;
	public UILabel time_label;

	StatusInfo now_info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData ( StatusInfo status_info ) {
		now_info = status_info;

		status_icon.spriteName = status_info.IconName;
		status_name.text = status_info.Title;
		GAMECMD.StatusUnit real_status = KingdomStatusManager.Instance.GetStatus(status_info.StatusID);
		status_desc.text = status_info.StatusDesc;

		StopCoroutine("Countdown");
		// nLeftTime3 holds an absolute end second. When the player has no such status it is 0, so
		// the countdown hides the time row at once.
		StartCoroutine("Countdown", (int)real_status.nLeftTime3);
	}

	// cmd
	void OpenItemPanel () {
		status_win.OpenPropPanel(now_info, true);
	}

	IEnumerator Countdown ( int end_time ) {
		time_obj.SetActive(true);
		// A time already past skips the loop, so the label is cleared right away.
		int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
		
		while ( sec > 0 ) {
			sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
			
			time_label.text = U3dCmn.GetTimeStrFromSec(sec);
			
			yield return new WaitForSeconds(1);
		} 

		time_label.text = string.Empty;
		time_obj.SetActive(false);
	}
}

/*
 * Fills one war-status row from a GuildCombatStatus. Status 1 shows the defense icon and status 2
 * the siege icon, both with attacker and target names; any other status leaves the row as it was.
 */
using UnityEngine;

public class GuildWarSituationItem : MonoBehaviour {

	public UISprite icon;
	public UILabel attacker_label;
	public UILabel defender_label;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(GAMECMD.GuildCombatStatus data)
	{
		if (data.nStatus1 == 1)
		{
			icon.spriteName = "defense_icon";
			attacker_label.text = DataConvert.BytesToStr(data.szAttackerName7);
			defender_label.text = DataConvert.BytesToStr(data.szObjName4);
		}
		else if (data.nStatus1 == 2)
		{
			icon.spriteName = "siege_icon";
			attacker_label.text = DataConvert.BytesToStr(data.szAttackerName7);
			defender_label.text = DataConvert.BytesToStr(data.szObjName4);
		}
	}
}

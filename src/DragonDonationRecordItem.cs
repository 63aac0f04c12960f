/*
 * Fills one row of the donation ranking with a position, name, level and donated resource amount
 * from a GAMECMD.CallBossDonationRank record.
 */
using UnityEngine;

public class DragonDonationRecordItem : MonoBehaviour {
	public UILabel rank_label;
	public UILabel name_label;
	public UILabel level_label;
	public UILabel donation_label;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void InitialData(uint rank, GAMECMD.CallBossDonationRank info)
	{
		// The rank comes from the caller, not from the record.
		rank_label.text = rank.ToString();
		name_label.text = DataConvert.BytesToStr(info.szName5);
		level_label.text = info.nLevel2.ToString();
		donation_label.text = U3dCmn.GetNumStr(info.nResNum3);
	}
}

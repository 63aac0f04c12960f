/*
 * Fills one player row of a boss city ranking from a GAMECMD.CallBossCityRankPlayer record.
 * DragonInfoSummonWin uses it for both list rows and the player's own row.
 */
using UnityEngine;

public class DragonRecordRankItem : MonoBehaviour {
	public UILabel rank_label;
	public UILabel name_label;
	public UILabel alliance_name;
	public UILabel medal_label;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void InitialData(GAMECMD.CallBossCityRankPlayer info)
	{
		rank_label.text = info.nRank1.ToString();
		name_label.text = DataConvert.BytesToStr(info.szName5);
		alliance_name.text = DataConvert.BytesToStr(info.szGuildName7);
		medal_label.text = info.nScore3.ToString();
	}
}

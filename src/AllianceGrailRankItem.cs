/*
 * Fills one row of the alliance grail-war ranking from a CupWarRankGuild record. A rank of 0 is
 * treated as the player's own alliance being unranked. In that case the row shows the player's
 * alliance name with rank "00" and a blank leader, or hides itself when the player has no
 * alliance.
 */
using UnityEngine;

public class AllianceGrailRankItem : MonoBehaviour {

	public UILabel rank_label;
	public UILabel alliance_name;
	public UILabel leader_name;
	public UILabel score_label;
	
	private string rank_str;
	private string level_str;
	private string data_level_str;
	private string data_arena_str;
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(GAMECMD.CupWarRankGuild unit)
	{
		if (unit.nRank1 == 0)
		{
			if (CommonData.player_online_info.AllianceID > 0)
			{
				gameObject.SetActive(true);
				rank_label.text = string.Format("{0:D2}", 0);
				alliance_name.text = CommonData.player_online_info.AllianceName;
				leader_name.text = string.Empty;
				score_label.text = unit.nScore3.ToString();
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(true);
			// Ranks are printed two digits wide, so rank 7 reads "07".
			rank_label.text = string.Format("{0:D2}", unit.nRank1);
			alliance_name.text = DataConvert.BytesToStr(unit.szName5);
			leader_name.text = DataConvert.BytesToStr(unit.szLeaderName7);
			score_label.text = unit.nScore3.ToString();
		}
	}
}

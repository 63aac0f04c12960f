/*
 * Fills one alliance ranking row from a guild rank entry. An entry with rank 0 shows the player's
 * own alliance name with an empty leader name, or hides the row when the player has no alliance.
 */
using UnityEngine;

public class AllianceRankItem : MonoBehaviour {
	public UILabel rank_label;
	public UILabel alliance_name;
	public UILabel leader_name;
	public UILabel score_label;

	private string rank_str;
	private string level_str;
	private string data_level_str;
	private string data_arena_str;
	
	void Awake () {
	
	}
	
	
	void Start () {
	
	}
	
	
	void Update () {
	
	}

	public void InitialData(GAMECMD.ChampionshipRankGuild unit)
	{
		if (unit.nRank1 == 0)
		{
			if (CommonData.player_online_info.AllianceID > 0)
			{
				gameObject.SetActive(true);
				// Rank text is padded to two digits, so rank 0 shows "00" and rank 7 shows "07".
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
			rank_label.text = string.Format("{0:D2}", unit.nRank1);
			alliance_name.text = DataConvert.BytesToStr(unit.szName5);
			leader_name.text = DataConvert.BytesToStr(unit.szLeaderName7);
			score_label.text = unit.nScore3.ToString();
		}
	}
}

/*
 * Fills one row of an alliance ranking for the boss event from a GAMECMD.CallBossRankGuild record,
 * and hides the row when there is nothing to show.
 */
using UnityEngine;

public class AllianceDragonMedalRankItem : MonoBehaviour {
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
	
	void Start () 
	{
	
	}

	void Update () 
	{

	}

	/// <summary>
	/// A zero nRank1 marks an unranked alliance. The row then shows the player's own alliance with
	/// rank 00 and the record's score, or hides itself when AllianceID is 0.
	/// </summary>
	public void InitialData(GAMECMD.CallBossRankGuild unit)
	{
		//无排名的用本联盟的数据
		if(unit.nRank1==0)
		{
			//如果有联盟,显示联盟数据
			if(CommonData.player_online_info.AllianceID>0)
			{
				gameObject.SetActive(true);
				rank_label.text = string.Format("{0:D2}", 0);
				alliance_name.text = CommonData.player_online_info.AllianceName;
				leader_name.text = string.Empty;
				score_label.text = unit.nScore3.ToString();
			}
			else
			{
				//没有联盟什么都不显示
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(true);
			// D2 pads the rank to two digits, so rank 7 shows as 07.
			rank_label.text = string.Format("{0:D2}", unit.nRank1);
			alliance_name.text = DataConvert.BytesToStr(unit.szName5);
			leader_name.text = DataConvert.BytesToStr(unit.szLeaderName7);
			score_label.text = unit.nScore3.ToString();
		}
	}
}

/*
 * Draws one rank row with rank number, character name, guild name and score.
 */
using UnityEngine;
using GAMECMD;

public class RiseofEmpireRankItem : MonoBehaviour {
	public UILabel rank_label;
	public UILabel char_name;
	public UILabel alliance_name;
	public UILabel point_label;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// A record with nRank1 of 0, the value my_rank_data keeps when the player was not found, is
	/// drawn with the local player's name, guild and current point_num. Ranks are zero-padded to
	/// two digits: 7 becomes "07".
	/// </summary>
	public void InitialData(ActivityDevelopRankPlayer unit){
		if(unit.nRank1 == 0){//如果是我自己,就用临时排名
			rank_label.text = string.Format("{0:D2}",0);
			char_name.text = CommonData.player_online_info.CharName;
			alliance_name.text = CommonData.player_online_info.AllianceName;
			point_label.text = RiseofEmpireManager.Instance.point_num.ToString();
		}else{
			rank_label.text = string.Format("{0:D2}",unit.nRank1);
			char_name.text = DataConvert.BytesToStr(unit.szName5);
			alliance_name.text = DataConvert.BytesToStr(unit.szGuildName7);
			point_label.text = unit.nScore3.ToString();
		}
	}
}

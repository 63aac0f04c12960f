/*
 * Fills one personal ranking row from a server rank entry.
 */
using UnityEngine;

public class PersonalRankItem : MonoBehaviour {
	public UILabel rank_label;				// 排行
	public UILabel char_name;				// 玩家姓名
	public UILabel alliance_name;			// 联盟名称
	public UILabel score_label;				// 得分

	private string rank_str;
	private string level_str;
	private string data_level_str;
	private string data_arena_str;
	
	void Awake() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void InitialData(GAMECMD.ChampionshipRankPlayer unit) {
		// A rank of 0 shows the local player's own name, alliance and score with rank 00;
		// otherwise the entry's fields are used, e.g. rank 7 shows 07.
		if (unit.nRank1 == 0) {
			rank_label.text = string.Format("{0:D2}", 0);
			char_name.text = CommonData.player_online_info.CharName;
			alliance_name.text = CommonData.player_online_info.AllianceName;
			score_label.text = ChampionManager.Instance.score.ToString();
		} else {
			rank_label.text = string.Format("{0:D2}", unit.nRank1);
			char_name.text = DataConvert.BytesToStr(unit.szName5);
			alliance_name.text = DataConvert.BytesToStr(unit.szGuildName7);
			score_label.text = unit.nScore3.ToString();
		}
	}
}

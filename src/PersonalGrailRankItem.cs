/*
 * Draws one row of the personal grail ranking. InitialData fills the rank, name, alliance and
 * score labels from a rank record. A record with rank 0 (the default own entry) shows the
 * logged-in player's name, alliance and ChampionManager score instead.
 */
using UnityEngine;

public class PersonalGrailRankItem : MonoBehaviour {

    public UILabel rank_label;
    public UILabel char_name;
    public UILabel alliance_name;
    public UILabel score_label;
    private string rank_str = string.Empty;
    private string level_str = string.Empty;
    private string data_level_str = string.Empty;
    private string data_arena_str = string.Empty;

    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialData(GAMECMD.CupWarRankPlayer unit)
    {
        if (unit.nRank1 == 0)
        {
            rank_label.text = string.Format("{0:D2}", 0);
            char_name.text = CommonData.player_online_info.CharName;
            alliance_name.text = CommonData.player_online_info.AllianceName;
            score_label.text = ChampionManager.Instance.score.ToString();
        }
        else
        {
            // The rank is padded to two digits, such as 7 giving "07". Names arrive as byte arrays
            // and are converted with DataConvert.BytesToStr.
            rank_label.text = string.Format("{0:D2}", unit.nRank1); 
            char_name.text = DataConvert.BytesToStr(unit.szName5);
            alliance_name.text = DataConvert.BytesToStr(unit.szGuildName7);
            score_label.text = unit.nScore3.ToString();
        }
    }
}

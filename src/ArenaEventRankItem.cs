/*
 * Fills one ranking row's four labels from an ActivityArenaRankPlayer entry. A rank of 0 stands
 * for the player's own unranked row.
 */
using UnityEngine;

public class ArenaEventRankItem : MonoBehaviour
{
    public UILabel rank_label;
    public UILabel char_name;
    public UILabel alliance_name;
    public UILabel score_label;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void InitialData(GAMECMD.ActivityArenaRankPlayer unit)
    {
        // A rank of 0, which the default my_rank_data carries, shows 00 with the local player's
        // name, alliance and the score from ArenaEventManager. Any other rank is padded to two
        // digits: 7 gives 07, while 123 stays 123.
        if (unit.nRank1 == 0)
        {
            rank_label.text = string.Format("{0:D2}", 0);
            char_name.text = CommonData.player_online_info.CharName;
            alliance_name.text = CommonData.player_online_info.AllianceName;
            score_label.text = ArenaEventManager.Instance.score.ToString();
        }
        else
        {
            rank_label.text = string.Format("{0:D2}", unit.nRank1);
            // Names arrive as byte arrays and are converted with DataConvert.BytesToStr.
            char_name.text = DataConvert.BytesToStr(unit.szName5);
            alliance_name.text = DataConvert.BytesToStr(unit.szGuildName7);
            score_label.text = unit.nScore3.ToString();
        }
    }
}

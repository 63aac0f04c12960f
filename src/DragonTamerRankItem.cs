/*
 * Fills one ranking row's labels from a WorldBossRankPlayer, falling back to the local player's
 * own data for the default row.
 */
using UnityEngine;
using System;

public class DragonTamerRankItem : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void InitialData(GAMECMD.WorldBossRankPlayer unit)
    {
        // A zero nRank1 marks the default my_rank_data left when the player was not found. The row
        // then shows rank 00 with the local player's name, alliance and medal_num.
        if (unit.nRank1 == 0)
        {
            rank_label.text = String.Format("{0:D2}", 0);
            char_name.text = CommonData.player_online_info.CharName;
            alliance_name.text = CommonData.player_online_info.AllianceName;
            medal_label.text = DragonTamerManager.Instance.medal_num.ToString();
        }
        else
        {
            rank_label.text = String.Format("{0:D2}", unit.nRank1);
            char_name.text = DataConvert.BytesToStr(unit.szName5);
            alliance_name.text = DataConvert.BytesToStr(unit.szGuildName7);
            medal_label.text = unit.nScore3.ToString();
        }
    }

    public UILabel rank_label;

    public UILabel char_name;

    public UILabel alliance_name;

    public UILabel medal_label;

    // Update is called once per frame
    void Update()
    {

    }
}

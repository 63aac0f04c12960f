/*
 * Puts the champion's name into this ranking row's label, converting the name from its raw bytes
 * to text.
 */
using UnityEngine;
using DataCenter;

public class ChampionRankItem : MonoBehaviour {

    public UILabel champion_name;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitialData(GAMECMD.RankChampion champion_data)
    {
        champion_name.text = DataConvert.BytesToStr(champion_data.szName4);
    }
}

/*
 * Fills one ranking row with rank, name, alliance name, level and a number. The data comes from
 * either an army-force record or a killed-army-force record, and the row remembers which kind it
 * was given. Name fields arrive as bytes and are converted to text, and the number is formatted by
 * U3dCmn.GetNumStr. The stored record and the kind flag let OpenInfoWin open the matching player's
 * card later.
 */
using UnityEngine;
using DataCenter;

public class ForceRankItem : MonoBehaviour {

    public UILabel rank_label;
    public UILabel name_label;
    public UILabel guild_label;
    public UILabel level_label;
    public UILabel force_label;

    /// <summary>
    /// Only one of these two records is meaningful at a time. is_troop_kill says which one, and it
    /// is set by whichever initializer ran last.
    /// </summary>
    private GAMECMD.RankArmyForceUnit now_data;
    private GAMECMD.RankKilledArmyForceUnit now_troop_kill_data;

    private bool is_troop_kill = false;//是讨伐排行榜还是军力排行榜
    

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialData(GAMECMD.RankArmyForceUnit force_data)
    {
        is_troop_kill = false;
        now_data = force_data;
        rank_label.text = force_data.nRank1.ToString();
        name_label.text = DataConvert.BytesToStr(force_data.szName3);
        guild_label.text = DataConvert.BytesToStr(force_data.szGuildName5);
        level_label.text = force_data.nLevel6.ToString();
        force_label.text = U3dCmn.GetNumStr(force_data.nArmyForce7);
    }

    /// <summary>
    /// Mirrors InitialData field for field, except that the number shown is nKilledArmyForce7 and
    /// the row is marked as a killed-army-force row.
    /// </summary>
    public void InitialTroopKillData(GAMECMD.RankKilledArmyForceUnit troop_kill_data)
    {
        is_troop_kill = true;
        now_troop_kill_data = troop_kill_data;
        rank_label.text = troop_kill_data.nRank1.ToString();
        name_label.text = DataConvert.BytesToStr(troop_kill_data.szName3);
        guild_label.text = DataConvert.BytesToStr(troop_kill_data.szGuildName5);
        level_label.text = troop_kill_data.nLevel6.ToString();
        force_label.text = U3dCmn.GetNumStr(troop_kill_data.nKilledArmyForce7);
    }

    /// <summary>
    /// 根据排名设置字体颜色
    /// </summary>
    private string SetFontColor(string str, uint rank)
    {
        // Ranks 1, 2 and 3 are wrapped in an NGUI color tag, so rank 2 turns "abc" into
        // "[ffffff]abc[-]". Any other rank, including 0, returns the text unchanged.
        string  res_str = str;
        if (rank == 1)
        {
            res_str = FirstColor(str);
        }
        else if (rank == 2)
        {
            res_str = SecondColor(str);
        }
        else if (rank == 3)
        {
            res_str = ThirdColor(str);
        }
        return res_str;
    }

    private string FirstColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }

    private string SecondColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }

    private string ThirdColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }

    private void OpenInfoWin()
    {
        // The player card is opened with nCharID8 for killed-army-force rows and with nAccountID8
        // for army-force rows, chosen by the flag the initializers set.
        if (is_troop_kill)
        {
            PlayerInfoManager.instance.OpenPlayerCardWin(now_troop_kill_data.nCharID8, true);
        }
        else
        {
            PlayerInfoManager.instance.OpenPlayerCardWin(now_data.nAccountID8, true);
        }
    }
}

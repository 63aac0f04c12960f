/*
 * Fills one arena ranking row from a ranking record and then wraps each of its labels in a color
 * tag for ranks 1 to 3. InitialData writes all five label texts first, then passes each through
 * SetFontColor. SetFontColor picks one of three wrappers by rank, so it reads each text back after
 * it has been set.
 */
using UnityEngine;

public class ArenaRankItem : MonoBehaviour {

    public UILabel rank_label;
    public UILabel level_label;
    public UILabel char_name;
    public UILabel force_label;
    public UILabel score_label;

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}

    public void InitialData(GAMECMD.ArenaUnit rank_data)
    {
        rank_label.text = rank_data.nRank1.ToString();
        char_name.text = DataConvert.BytesToStr(rank_data.szName4);
        level_label.text = rank_data.nLevel5.ToString();
        force_label.text = U3dCmn.GetNumStr(rank_data.nTotalArmyForce7);
        // The score only shows while event_open is exactly 1. It is the rank's event score times
        // challenge_multiple, placed into a format string that U3dCmn looks up.
        if (ArenaManager.instance.event_open == 1)
        {
            score_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(352), U3dCmn.GetArenaEventScore(rank_data.nRank1) * ArenaManager.instance.challenge_multiple);
        }
        else
        {
            score_label.text = "--";
        }
        // This must run after every text above is set, because each call reads back the label's
        // current text. Ranks other than 1, 2 and 3 pass through unchanged.
        rank_label.text = SetFontColor(rank_label.text, rank_data.nRank1);
        char_name.text = SetFontColor(char_name.text, rank_data.nRank1);
        level_label.text = SetFontColor(level_label.text, rank_data.nRank1);
        force_label.text = SetFontColor(force_label.text, rank_data.nRank1);
        score_label.text = SetFontColor(score_label.text, rank_data.nRank1);
    }

    //calculate color
    string SetFontColor(string str, uint rank)
    {
        string temp_str = str;
        // A rank of 0 or above 3 matches no branch, so the text is returned as it came in.
        if(rank == 1)
        {
            temp_str = FirstColor(str);
        }
        else if (rank == 2)
        {
            temp_str = SecondColor(str);
        }
        else if(rank == 3)
        {
            temp_str = ThirdColor(str);
        }
        return temp_str;
    }

    string FirstColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }

    string SecondColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }

    string ThirdColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }
}

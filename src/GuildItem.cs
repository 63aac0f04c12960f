/*
 * One row in a guild list. InitialData fills the row from a GuildSmpInfo and keeps that info so a
 * tap can open this guild's detail window.
 */
using UnityEngine;

public class GuildItem : MonoBehaviour
{
    public UILabel rank_label;
    public UILabel guild_name_label;
    public UILabel num_label;
    public UILabel force_label;
    public UILabel leader_label;

    public GameObject operate_btn;
    public UILabel opereate_label;

    private GAMECMD.GuildSmpInfo now_guild_info;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitialData(GAMECMD.GuildSmpInfo guild_info)
    {
        now_guild_info = guild_info;
        rank_label.text = guild_info.nRank6.ToString();

        // Guild and leader names arrive as byte arrays and are converted to strings for display.
        guild_name_label.text = DataConvert.BytesToStr(guild_info.szGuildName3);
        num_label.text = guild_info.nMemberNum7 + "/" + guild_info.nMemberMaxNum8;

        force_label.text = U3dCmn.GetNumStr(guild_info.nTotalForce10);
        leader_label.text = DataConvert.BytesToStr(guild_info.szLeaderName5);

        // Picks the operate label text from the apply-join flag; values other than 0 or 1 leave
        // the label unchanged.
        if (guild_info.bApplyJoin11 == 1)
        {
            opereate_label.text = U3dCmn.GetWarnErrTipFromMB(171);
        }
        else if (guild_info.bApplyJoin11 == 0)
        {
            opereate_label.text = U3dCmn.GetWarnErrTipFromMB(170);
        }
    }

    public void OpenGuildDetailWin()
    {
        // Uses the guild ID stored by InitialData, so InitialData must run before this.
        GuildManager.instance.ShowGuildDetailWin(now_guild_info.nGuildID1);
    }
}

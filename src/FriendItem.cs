/*
 * One friend row. InitialData fills the level, name, guild and army force labels and turns
 * nLastLoginTime7, compared against day lengths in seconds, into one of four messages. OpenInfoWin
 * opens FriendMemberWin with the stored unit.
 */
using UnityEngine;
using GAMECMD;

public class FriendItem : MonoBehaviour
{

    public UILabel level_label;
    public UILabel name_label;
    public UILabel guild_label;
    public UILabel force_label;
    public UILabel login_label;
    public GameObject operate_btn;

    /// <summary>
    /// Kept from InitialData so OpenInfoWin can hand the same unit to the detail window.
    /// </summary>
    private FriendUnit now_unit;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(FriendUnit friend_data)
    {
        now_unit = friend_data;
        level_label.text = friend_data.nLevel4.ToString();
        name_label.text = DataConvert.BytesToStr(friend_data.szName3);
        guild_label.text = DataConvert.BytesToStr(friend_data.szGuildName10);
        force_label.text = U3dCmn.GetNumStr(friend_data.nTotalArmyForce8);
        int last_login_time = (int)friend_data.nLastLoginTime7;
        int one_day = 86400;
        int seven_day = 604800;
        int one_month = 2592000;
        // Buckets: up to one day uses tip 181's neighbour 180; more than 1 and up to 7 days uses
        // 181 with a day count; up to 30 days uses 182; beyond that uses 183.
        if(last_login_time <= one_day)
        {
            login_label.text = U3dCmn.GetWarnErrTipFromMB(180);
        }
        else if(last_login_time > one_day && last_login_time <= seven_day)
        {
            // Integer division rounds down, so 200000 seconds shows as 2 days.
            int time = (int)(last_login_time / 86400);
            login_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(181), time);
        }
        else if(last_login_time > seven_day && last_login_time <= one_month)
        {
            login_label.text = U3dCmn.GetWarnErrTipFromMB(182);
        }
        else if(last_login_time > one_month)
        {
            login_label.text = U3dCmn.GetWarnErrTipFromMB(183);
        }
    }

    public void OpenInfoWin()
    {
        GameObject temp = FriendMemberWin.OpenWindow();
        // Nothing is filled when OpenWindow returns null.
        if (temp != null)
        {
            temp.GetComponent<FriendMemberWin>().InitialData(now_unit);
        }
    }
}

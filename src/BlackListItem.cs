/*
 * Shows one blocked player's row. InitialData copies the level, decoded name and guild, and
 * formatted army force into the labels and keeps the unit, so DeleteBlackList can later pass that
 * unit's account ID to FriendManager.
 */
using UnityEngine;
using GAMECMD;

public class BlackListItem : MonoBehaviour
{
    public UILabel level_label;
    public UILabel name_label;
    public UILabel guild_label;
    public UILabel force_label;

    /// <summary>
    /// Set by InitialData and read by DeleteBlackList to know which account to remove.
    /// </summary>
    private BlackListUnit now_unit;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(BlackListUnit black_list_data)
    {
        now_unit = black_list_data;
        level_label.text = black_list_data.nLevel4.ToString();
        name_label.text = DataConvert.BytesToStr(black_list_data.szName3);
        guild_label.text = DataConvert.BytesToStr(black_list_data.szGuildName9);
        force_label.text = U3dCmn.GetNumStr(black_list_data.nTotalArmyForce7);
    }

    public void DeleteBlackList()
    {
        FriendManager.instance.DeleteBlackList(now_unit.nAccountID1);
    }
}

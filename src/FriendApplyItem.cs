/*
 * One row of a pending friend request. InitialData fills the head icon, name, level and army force
 * labels and stores the request. The accept and refuse handlers pass its account ID to
 * FriendManager, and the open-card handler passes it to PlayerInfoManager.
 */
using UnityEngine;
using GAMECMD;

public class FriendApplyItem : MonoBehaviour
{

    public FriendWin friend_win;
    public UISprite icon;
    public UILabel name_label;
    public UILabel level_label;
    public UILabel force_label;

    /// <summary>
    /// Holds the same value as now_apply_data.nAccountID1; it is the one OpenPlayerInfo checks.
    /// </summary>
    private ulong account_id;

    private FriendApplyUnit now_apply_data;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 待申好友
    /// </summary>
    /// <param name="apply_data"></param>
    public void InitialData(FriendApplyUnit apply_data)
    {
        account_id = apply_data.nAccountID1;
        icon.spriteName = U3dCmn.GetCharSmpIconName((int)apply_data.nHeadID5);
        now_apply_data = apply_data;
        name_label.text = DataConvert.BytesToStr(apply_data.szName3);
        level_label.text = apply_data.nLevel4.ToString();
        force_label.text = U3dCmn.GetNumStr(apply_data.nTotalArmyForce6);
    }

    void AgreeApply()
    {
        FriendManager.instance.AgreeFriend(now_apply_data.nAccountID1);
    }

    void RefuseApply()
    {
        FriendManager.instance.RefuseFriend(now_apply_data.nAccountID1);
    }

    void OpenPlayerInfo()
    {
        // account_id stays 0 until InitialData runs, so before that no card is opened.
        if (account_id > 0)
        {
            PlayerInfoManager.instance.OpenPlayerCardWin(account_id, true);
        }
    }
}

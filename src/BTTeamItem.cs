/*
 * Shows one open team in the team list: the leader's name, the team force and its player count. It
 * also sets the join button's sprite by status. JoinTeam joins only when the team status was 0,
 * and otherwise shows a warning; ShowTeamInfo opens the member preview for the team's instance id.
 */
using UnityEngine;

public class BTTeamItem : MonoBehaviour {
    
    public UILabel captain_label;
    public UILabel force_label;
    public UILabel member_label;
    
    public UISprite operate_label;
    
    private GAMECMD.BuriedTreasureList now_data;

    private bool can_join = true;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialData(GAMECMD.BuriedTreasureList data)
    {
        now_data = data;
        captain_label.text = DataConvert.BytesToStr(data.szLeaderName6);
        force_label.text = U3dCmn.GetNumStr(data.nTeamArmyForce4);
        // The member count reads as current/maximum, for example "3/5" when BT_Cfg.MaxPlayerNum is
        // 5.
        member_label.text = data.nPlayerNum2 + "/" + CommonMB.BT_Cfg.MaxPlayerNum;

        // Only status 0 can be joined; any other value shows the in-battle sprite and makes
        // JoinTeam show tip 308.
        if (data.nStatus3 == 0) {
            operate_label.spriteName = "join_btn";
            can_join = true;
        }
        else {
            operate_label.spriteName = "inbattle_btn";
            can_join = false;
        }
    }

    public void JoinTeam()
    {
        if (can_join) {
            BTManager.instance.JoinTeam(now_data.nInstanceID1);
        }
        else {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(308));
        }
    }

    public void ShowTeamInfo() {
        GameObject obj = BTTeamInfoWin.OpenWindow();
        if (obj != null) {
            obj.GetComponent<BTTeamInfoWin>().ReqMemberData(now_data.nInstanceID1);
        }
    }
}

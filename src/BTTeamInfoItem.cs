/*
 * Fills one row of the team-preview list with a member's name, alliance and force. It marks the
 * team creator with a captain icon, and opens that member's player card on request. The row keeps
 * its record so ShowPlayerInfo can use the account id later.
 */
using UnityEngine;

public class BTTeamInfoItem : MonoBehaviour {

    public UISprite info_icon;
    public UILabel name_label;
    public UILabel alliance_label;
    public UILabel force_label;
    
    private GAMECMD.BuriedTreasureTeam now_data;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void InitialData(GAMECMD.BuriedTreasureTeam data){
        now_data = data;
        name_label.text = DataConvert.BytesToStr(data.szName3);       
        alliance_label.text = DataConvert.BytesToStr(data.szGuildName10);
        force_label.text = U3dCmn.GetNumStr(data.nArmyForce7);

        // Only the creator is marked here; unlike the room row, the local player gets no separate
        // icon.
        if (data.nAccountID1 == BTManager.instance.bt_status.nCreatorID10) {
            info_icon.spriteName = "captain_icon";
        }
        else {
            info_icon.spriteName = "info_icon";
        }
    }
    
    public void ShowPlayerInfo(){
        PlayerInfoManager.instance.OpenPlayerCardWin(now_data.nAccountID1,true);
    }
}

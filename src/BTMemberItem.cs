/*
 * Fills one row of the treasure-room member list from a team record and wires its buttons to that
 * member. InitialData sets the rank sprite, the name, alliance and force labels, and then picks
 * the operate button's sprite from the member's status and from whether the row is the local
 * player. It picks the info icon from whether the row is the local player, the team creator or
 * someone else. The record is kept so that DeployTroops and ShowMemberInfo act on the same account
 * later, so InitialData must run before either button is used.
 */
using UnityEngine;

public class BTMemberItem : MonoBehaviour {
    
    public UILabel name_label;
    public UILabel alliance_label;
    public UILabel force_label;
    
    public UISprite rank_icon;
    public UISprite info_btn;
    public UISprite operate_btn;
    
    /// <summary>
    /// Kept from InitialData so the button handlers can read nAccountID1 for this row.
    /// </summary>
    private GAMECMD.BuriedTreasureTeam now_data;

    void Start() {
    }

    void Update() {
    }

    public void InitialData(int index, GAMECMD.BuriedTreasureTeam data)
    {
        now_data = data;
        // The rank sprite is 1-based: row index 0 gives "font_1", and index 4 gives "font_5".
        rank_icon.spriteName = "font_" + (index + 1);
        name_label.text = DataConvert.BytesToStr(data.szName3);       
        alliance_label.text = DataConvert.BytesToStr(data.szGuildName10);
        force_label.text = U3dCmn.GetNumStr(data.nArmyForce7);

        // Status 0 and 1 give the local player's own row a deploy button. Other rows get a
        // transparent sprite at status 0 and a ready sprite at status 1, and every row gets the
        // ready sprite at status 2. Any other status leaves the button as the last InitialData
        // call set it.
        if (data.nStatus6 == 0) {

            if (data.nAccountID1 == CommonData.player_online_info.AccountID) {
                operate_btn.gameObject.SetActive(true);
                operate_btn.GetComponent<Collider>().enabled = true;
                operate_btn.spriteName = "deploy_btn";
            }
            else
            {     
                operate_btn.GetComponent<Collider>().enabled = true;
                operate_btn.spriteName = "transparent";
            }

        } else if (data.nStatus6 == 1)
        {
            if (data.nAccountID1 == CommonData.player_online_info.AccountID) {
                operate_btn.gameObject.SetActive(true);
                operate_btn.GetComponent<Collider>().enabled = true;
                operate_btn.spriteName = "deploy_btn";
            }
            else
            {  
                operate_btn.gameObject.SetActive(true);
                operate_btn.GetComponent<Collider>().enabled = true;
                operate_btn.spriteName = "ready_btn";
            }
        }
        else if (data.nStatus6 == 2) {
            operate_btn.gameObject.SetActive(true);
            operate_btn.GetComponent<Collider>().enabled = true;
            operate_btn.spriteName = "ready_btn";
        }
	

        // Self is checked before creator, so a creator viewing their own row sees the me icon. The
        // me and captain icons are scaled to 20 and the plain info button to 18.
        if (data.nAccountID1 == CommonData.player_online_info.AccountID) {
            info_btn.spriteName = "me_icon";
            info_btn.transform.localScale = new UnityEngine.Vector3(20, 20, 1);
            
        }
        else if (data.nAccountID1 == BTManager.instance.bt_status.nCreatorID10) {
			info_btn.transform.localScale = new UnityEngine.Vector3(20, 20, 1);
            info_btn.spriteName = "captain_icon";
        }
        else {
			info_btn.transform.localScale = new UnityEngine.Vector3(18, 18, 1);
            info_btn.spriteName = "player_info_btn";
        }
    }
    
    /// <summary>
    /// Sends false and this row's account id to BTManager.ReqArmyInfo.
    /// </summary>
    public void DeployTroops(){		
		BTManager.instance.ReqArmyInfo(false,now_data.nAccountID1);
    }
    
    public void ShowMemberInfo(){
        PlayerInfoManager.instance.OpenPlayerCardWin(now_data.nAccountID1,true);
    }
}

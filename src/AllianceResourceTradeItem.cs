/*
 * Fills one row of the alliance resource-request list from a GuildMarketResourceDeal_Browse record
 * and handles that row's buttons. InitialData stores the record in now_data and picks one of two
 * layouts: a request posted by the player gets a cancel button, and anyone else's gets an accept
 * button that is enabled only when the player's idle caravans can carry the amount. AcceptDeal and
 * the cancel confirmation both send now_data's event ID to MarketManager, so InitialData has to
 * run before either button is used.
 */
using UnityEngine;
using GAMECMD;
using GAMEDATA;
using P31;
using EventType = GAMECMD.EventType;

public class AllianceResourceTradeItem : MonoBehaviour 
{
    public UILabel name_label;
    public UISprite res_icon;
    public UILabel res_label;
    public UILabel time_label;
    public UILabel term_label;
    public UIImageButton accept_btn;
    public UIImageButton cancel_btn;

    private GuildMarketResourceDeal_Browse now_data = new GuildMarketResourceDeal_Browse();

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    public void InitialData(GuildMarketResourceDeal_Browse data)
    {
        now_data = data;
        name_label.text = DataConvert.BytesToStr(data.szName7);
        res_icon.spriteName = U3dCmn.GetResIconName(data.nRequireResType3);
        res_label.text = U3dCmn.GetNumStr(data.nRequireResNum4).ToString();
        // A request posted by the logged-in account shows no trade time and only the required
        // amount, gets the cancel button, and hides the accept button.
        if (data.nCharID2 == CommonData.player_online_info.AccountID)
        {
            time_label.text = "------";
            term_label.text = U3dCmn.GetNumStr(data.nRequireResNum4);
            accept_btn.gameObject.SetActive(false);
            cancel_btn.gameObject.SetActive(true); 
        }
        else
        {
            time_label.text = U3dCmn.GetTimeStrFromSec((int)data.nTradeTime5);
            // Free carrying capacity is idle caravans times per-caravan capacity. For example, 3
            // caravans × 10000 gives 30000, so a request for 40000 exceeds it: the amount is
            // wrapped in colour markup and the accept collider is turned off, so the button cannot
            // be pressed.
            uint left_resource_num = MarketManager.Instance.left_caravan_num * MarketManager.Instance.now_market_info.Capacity;
            if (data.nRequireResNum4 > left_resource_num)
            {
                term_label.text = "[FF0000]" + U3dCmn.GetNumStr(data.nRequireResNum4) + "[-]/" + U3dCmn.GetNumStr(left_resource_num);
                accept_btn.GetComponent<Collider>().enabled = false;
                accept_btn.target.spriteName = "button7_active";
            }
            else
            {
                term_label.text = U3dCmn.GetNumStr(data.nRequireResNum4) + "/" + U3dCmn.GetNumStr(left_resource_num);
                accept_btn.GetComponent<Collider>().enabled = true;
                accept_btn.target.spriteName = "button7";
            }

            accept_btn.gameObject.SetActive(true);
            cancel_btn.gameObject.SetActive(false); 
        }
    }

    private void AcceptDeal()
    {
        // Type codes 1 to 4 are checked against the player's iron, oil, silicon and gold, and a
        // shortfall shows a warning that names the resource.
        if (now_data.nRequireResType3 == 1)
        {
            if (CommonData.player_online_info.Iron < now_data.nRequireResNum4)
            {
                U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType3)));
            }
        }
        else if (now_data.nRequireResType3 == 2)
        {
            if (CommonData.player_online_info.Oil < now_data.nRequireResNum4)
            {
                U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType3)));
            }
        }
        else if (now_data.nRequireResType3 == 3)
        {
            if (CommonData.player_online_info.Silicon < now_data.nRequireResNum4)
            {
                U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType3)));
            }
        }
        else if (now_data.nRequireResType3 == 4)
        {
            if (CommonData.player_online_info.Gold < now_data.nRequireResNum4)
            {
                U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType3)));
            }
        }

        MarketManager.Instance.TradeAllianceResRequest(now_data.nEventID1);
    }

    private void CancelDeal()
    {
        string tip = U3dCmn.GetWarnErrTipFromMB(454);
        // Cancelling goes through a confirmation popup, and only SureCancelDeal, called back from
        // it, sends the cancel request for this row's event.
        PopConfirmWin.instance.ShowPopWin(tip, SureCancelDeal);
    }

    private void SureCancelDeal(GameObject obj)
    {
        MarketManager.Instance.CancelAllianceTrade(now_data.nEventID1);
    }
}

/*
 * Shows one row of the public resource market and handles accepting or cancelling it. InitialData
 * chooses between two layouts. The player's own deal shows no timer and only a cancel button.
 * Anyone else's deal shows the time left and an accept button, which is disabled when the required
 * amount exceeds the caravan capacity still free. AcceptDeal checks the player's stock before
 * sending the trade. CancelDeal asks for confirmation before MarketManager cancels the deal.
 */
using UnityEngine;
using GAMECMD;

public class ResourceTradeItem : MonoBehaviour {
	public UILabel benefit_label;
	public UISprite from_res_icon;
	public UILabel from_res_label;
	public UISprite to_res_icon;
	public UILabel to_res_label;
	public UILabel time_label;
	public UILabel term_label;
	public UIImageButton accept_btn;
	public UIImageButton cancel_btn;

	private MarketResourceDeal_Browse now_data;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitialData(MarketResourceDeal_Browse data)
	{
		now_data = data;
		benefit_label.text = U3dCmn.GetFloatStr(data.fBenefit8, 1);
		from_res_icon.spriteName = U3dCmn.GetResIconName(data.nResType4);
		from_res_label.text = U3dCmn.GetNumStr(data.nResNum5).ToString();
		to_res_icon.spriteName = U3dCmn.GetResIconName(data.nRequireResType6);
		to_res_label.text = U3dCmn.GetNumStr(data.nRequireResNum7).ToString();

		// The row belongs to the player when its account ID matches the player's own.
		if(data.nAccountID2 == CommonData.player_online_info.AccountID)
		{
			time_label.text = "------";
			term_label.text = U3dCmn.GetNumStr(data.nRequireResNum7);
			accept_btn.gameObject.SetActive(false);
			cancel_btn.gameObject.SetActive(true);
		}
		else
		{
			time_label.text = U3dCmn.GetTimeStrFromSec((int)data.nTradeTime9);
			// Free capacity is remaining caravans × capacity. For example, a requirement of 2000
			// against 3 × 500 = 1500 shows the requirement in red and turns off the button's
			// collider, so it can't be clicked.
			uint unit_num = MarketManager.Instance.left_caravan_num * MarketManager.Instance.now_market_info.Capacity;
			if(data.nRequireResNum7 > unit_num)
			{
				term_label.text = "[FF0000]" + U3dCmn.GetNumStr(data.nRequireResNum7) + "[-]/" + U3dCmn.GetNumStr(unit_num);
				accept_btn.GetComponent<Collider>().enabled = false;
				accept_btn.target.spriteName = "button7_active";
			}
			else
			{
				term_label.text = U3dCmn.GetNumStr(data.nRequireResNum7) + "/" + U3dCmn.GetNumStr(unit_num);
				accept_btn.GetComponent<Collider>().enabled = true;
				accept_btn.target.spriteName = "button7";
			}
			accept_btn.gameObject.SetActive(true);
			cancel_btn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Compares the player's stock with the required amount: type 1 is checked against Iron, 2
	/// against Oil, 3 against Silicon and 4 against Gold. If the stock is short, it warns and
	/// stops. Any other type is sent without a check.
	/// </summary>
	private void AcceptDeal()
	{
		if(now_data.nRequireResType6 == 1)
		{
			if(CommonData.player_online_info.Iron < now_data.nRequireResNum7)
			{
				U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType6)));
				return;
			}
		}
		else if(now_data.nRequireResType6 == 2)
		{
			if(CommonData.player_online_info.Oil < now_data.nRequireResNum7)
			{
				U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType6)));
				return;
			}
		}
		else if(now_data.nRequireResType6 == 3)
		{
			if(CommonData.player_online_info.Silicon < now_data.nRequireResNum7)
			{
				U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType6)));
				return;
			}
		}
		else if(now_data.nRequireResType6 == 4)
		{
			if(CommonData.player_online_info.Gold < now_data.nRequireResNum7)
			{
				U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(391), U3dCmn.GetResName(now_data.nRequireResType6)));
				return;
			}
		}
		MarketManager.Instance.TradeResource(now_data.nEventID1);
	}

	/// <summary>
	/// The deal is cancelled only through SureCancelDeal, once the player confirms the popup.
	/// </summary>
	private void CancelDeal()
	{
		string AlertMsgBox = U3dCmn.GetWarnErrTipFromMB(389);
		PopConfirmWin.instance.ShowPopWin(AlertMsgBox, SureCancelDeal);
	}
	
	private void SureCancelDeal(GameObject obj)
	{
		MarketManager.Instance.CancelResourceDeal(now_data.nEventID1);
	}
}

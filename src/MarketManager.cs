/*
 * Runs the client side of the resource market: each request method fills a command struct, sends
 * it through TcpMsger and registers the command id with LoadingManager, and each matching Rst
 * method decodes the reply buffer the caller hands it. Replies start with a fixed header whose
 * nRst1 is 0 on success; list replies then carry a run of records starting right after the header.
 * Decoded results are kept in public fields on the shared Instance, and the "Market/MarketWin"
 * object is told by message to refresh, re-fetch or switch panels. Windows such as MarketOfferWin
 * read those fields, like left_caravan_num.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAME;
using GAMECMD;
using CMNCMD;

public class MarketManager : MonoBehaviour {

	/// <summary>
	/// Sets up the one shared instance before Instance is first read; the private constructor below
	/// keeps other code from creating more.
	/// </summary>
	static MarketManager()
	{
		_instance = new MarketManager();
	}
	
	private MarketManager()
	{
	}

	#region Variable

	private static MarketManager _instance;
	/// <summary>
	/// Total deal count reported by the server across all pages, while resource_deal_list holds
	/// only the records of the page last fetched.
	/// </summary>
	public uint ressource_deal_total_num;
	public List<MarketResourceDeal_Browse> resource_deal_list = new List<MarketResourceDeal_Browse>();
	public uint alliance_deal_total_num;
	public List<GuildMarketResourceDeal_Browse> guild_resource_deal_list = new List<GuildMarketResourceDeal_Browse>();
	/// <summary>
	/// Set by both browse replies and read by MarketOfferWin to cap how much can be offered (market
	/// capacity times this count).
	/// </summary>
	public uint left_caravan_num;
	/// <summary>
	/// Sum of the reply's nCurDealNum3 and nTradedNum4, refreshed on each alliance browse reply.
	/// </summary>
	public uint finish_requst_num;

	/// <summary>
	/// Market config for the current market building level, looked up again on every successful
	/// browse reply.
	/// </summary>
	public MarketInfo now_market_info = null;
	/// <summary>
	/// Maps a transaction id to one merged ResourceTradingData, so both sides of a trade share a
	/// single entry.
	/// </summary>
	public Hashtable resource_trading_map = new Hashtable();

	public List<GuildMarketResourceTrade> alliance_resource_trading_list = new List<GuildMarketResourceTrade>();

	#endregion

	#region static Property
	public static MarketManager Instance
    {
    	get
    	{
    		return _instance;
    	}
    }
	
    #endregion
	// Use this for initialization
	void Start () {
	}

	#region Private Methods

	#endregion

	#region Public Methods

	// Update is called once per frame
	void Update () 
	{
	}

	#region 交易大厅资源信息

	/// <summary>
	/// Asks for one page of market deals filtered by offered and required resource type; my_offer
	/// is passed through as the bSelf7 flag.
	/// </summary>
	public void GetTradeResourceData(uint from_type, uint to_type, uint page, uint page_num, byte my_offer)
	{

		CTS_GAMECMD_MARKET_RESOURCE_BROWSE_T param;

		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

		param.nGameCmd2 = (ushort)GAMECMD._GAME_CMD.GAMECMD_MARKET_RESOURCE_BROWSE;

		param.nOfferResType3 = from_type;

		param.nRequireResType4 = to_type;

		param.nPage5 = page;
		param.nPageSize6 = page_num;
		param.bSelf7 = my_offer;

		TcpMsger.SendLogicData<CTS_GAMECMD_MARKET_RESOURCE_BROWSE_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_BROWSE);
	}

	public void GetTradeResourceDataRst(byte[] buff)
	{
		STC_GAMECMD_MARKET_RESOURCE_BROWSE_T result = DataConvert.ByteToStruct<STC_GAMECMD_MARKET_RESOURCE_BROWSE_T>(buff);

		// On a non-zero result nothing here changes, so the previous page and counts stay as they
		// were.
		if(result.nRst1 == 0)
		{
			now_market_info = U3dCmn.GetMarketInfo(BuildingManager.MarketLevel);

			left_caravan_num = result.nLeftToolNum2;

			// The records follow the header, so the header size is the offset where the array
			// starts; for a header of H bytes and nNum4 = 3, three records are read starting at
			// byte H.
			int header_size=U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_MARKET_RESOURCE_BROWSE_T>();

			MarketResourceDeal_Browse[] info_list=DataConvert.ByteToStructArrayByOffset<MarketResourceDeal_Browse>(buff,(int)result.nNum4,header_size);

			ressource_deal_total_num = result.nTotalNum3;

			// Cleared before refilling so the list holds only the page just received, never a mix
			// with the previous page.
			resource_deal_list.Clear();
			for(int i=0;i<result.nNum4;i++)
			{
				resource_deal_list.Add(info_list[i]);
			}

			U3dCmn.SendMessage("Market/MarketWin","RefreshData",null);
		}
	}

	#endregion

	#region 交易大厅盟友资源信息

	/// <summary>
	/// Alliance variant of the browse request: filters by required resource type only.
	/// </summary>
	public void GetAllianceTradeResourceData(uint req_type,uint page, uint page_num, byte my_offer)
	{
		CTS_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T param;
        param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;
		param.nGameCmd2 = (ushort)GAMECMD._GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_BROWSE;

		param.nRequireResType3 = req_type;
		param.nPage4 = page;
		param.nPageSize5 = page_num;
		param.bSelf6 = my_offer;

		TcpMsger.SendLogicData<CTS_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T>(param);

		LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_BROWSE);
	}
	
	/// <summary>
	/// Same decode pattern as GetTradeResourceDataRst, but the record count is nNum6 and the total
	/// is nTotalNum5.
	/// </summary>
	public void GetAllianceTradeResourceDataRst(byte[] buff)
	{
		STC_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T result = DataConvert.ByteToStruct<STC_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T>(buff);
		
		if(result.nRst1 == 0)
		{
			now_market_info = U3dCmn.GetMarketInfo(BuildingManager.MarketLevel);
			left_caravan_num = result.nLeftToolNum2;

			int header_size=U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GUILD_MARKET_RESOURCE_BROWSE_T>();

			GuildMarketResourceDeal_Browse[] info_list=DataConvert.ByteToStructArrayByOffset<GuildMarketResourceDeal_Browse>(buff,(int)result.nNum6,header_size);

			alliance_deal_total_num = result.nTotalNum5;
			finish_requst_num = result.nCurDealNum3 + result.nTradedNum4;

			guild_resource_deal_list.Clear();
			for(int i=0;i<result.nNum6;i++)
			{
				guild_resource_deal_list.Add(info_list[i]);
			}

			U3dCmn.SendMessage("Market/MarketWin","RefreshData",null);
		}
	}

	#endregion

	#region 交易面板显示

	/// <summary>
	/// Requests the list of the player's ongoing trades; the reply is handled by
	/// GetResourceTradingDataRst.
	/// </summary>
	public void GetResourceTradingData()
	{
		CTS_GAMECMD_MARKET_RESOURCE_GET_TRADE_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_GET_TRADE;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_MARKET_RESOURCE_GET_TRADE_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_GET_TRADE);
	}
	
	/// <summary>
	/// Each trade can arrive as two records sharing a transaction id, one per account; they are
	/// merged into one map entry.
	/// </summary>
	public void GetResourceTradingDataRst(byte[] buff)
	{
		STC_GAMECMD_MARKET_RESOURCE_GET_TRADE_T result = DataConvert.ByteToStruct<STC_GAMECMD_MARKET_RESOURCE_GET_TRADE_T>(buff);

		if(result.nRst1 == 0)
		{
			int header_size=U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_MARKET_RESOURCE_GET_TRADE_T>();

			MarketResourceTrade[] info_list=DataConvert.ByteToStructArrayByOffset<MarketResourceTrade>(buff,(int)result.nNum2,header_size);

			// Rebuilt from scratch on each reply, so trades no longer reported are dropped.
			resource_trading_map.Clear();
			for(int i=0;i<result.nNum2;i++)
			{
				MarketResourceTrade info = info_list[i];
				// The second record of a transaction fills in the other side of the entry the
				// first record created.
				if(resource_trading_map.Contains(info.nTransactionID2))	//已经有了该交易条目
				{
					ResourceTradingData data = (ResourceTradingData)resource_trading_map[info.nTransactionID2];
					ConvertTradingData(info, ref data);
					// Writes the updated value back under the same key, so the change is kept even
					// if ResourceTradingData is a value type and the cast produced a copy.
					resource_trading_map[info.nTransactionID2] = data;
				}
				else
				{
					ResourceTradingData data = new ResourceTradingData();
					ConvertTradingData(info, ref data);
					resource_trading_map.Add(data.TransactionID, data);

				}
			}

			U3dCmn.SendMessage("Market/MarketWin","RefreshData",null);
		}
	}

	/// <summary>
	/// Orients a record from the player's point of view: the player's own record fills the From
	/// side and the other account's record fills the To side. For example, if the player offers
	/// resource type A for type B, the player's record gives FromResType A, and the partner's
	/// record (whose nObjResType12 is A) also maps A to FromResType, so both records agree.
	/// </summary>
	private void ConvertTradingData(MarketResourceTrade data, ref ResourceTradingData trading_data)
	{
		if(data.nAccountID3 == CommonData.player_online_info.AccountID)
		{
			trading_data.FromEventID = data.nEventID1;
			trading_data.TransactionID = data.nTransactionID2;
			
			trading_data.FromAccountID = data.nAccountID3;
			trading_data.FromMarchType = data.nMarchType4;
			
			trading_data.FromToolNum = data.nToolNum5;
			trading_data.ToToolNum = data.nObjToolNum14;

			trading_data.FromResType = data.nResType6;
			trading_data.ToResType = data.nObjResType12;

			trading_data.FromResNum = data.nResNum7;
			trading_data.ToResNum = data.nObjResNum13;
			
			// Converts the remaining time into an end time by adding the current time as returned
			// by DataConvert.DateTimeToInt; for example, a left time of 300 read at time T gives
			// an end time of T + 300.
			trading_data.FromEndTime = (int)data.nLeftTime8 + DataConvert.DateTimeToInt(System.DateTime.Now);
			trading_data.FromTotalTime = data.nTotalTime9;
			
			trading_data.FromHeadID = data.nHeadID10;
			trading_data.ToHeadID = data.nObjHeadID11;
		}
		else
		{
			// Mirror of the branch above: here the record's own fields describe the To side and
			// its Obj fields describe the From side.
			trading_data.ToEventID = data.nEventID1;
			trading_data.TransactionID = data.nTransactionID2;
			
			trading_data.ToAccountID = data.nAccountID3;
			trading_data.ToMarchType = data.nMarchType4;
			
			trading_data.FromToolNum = data.nObjToolNum14;
			trading_data.ToToolNum = data.nToolNum5;
			
			trading_data.FromResType = data.nObjResType12;
			trading_data.ToResType = data.nResType6;
			
			trading_data.FromResNum = data.nObjResNum13;
			trading_data.ToResNum = data.nResNum7;
			
			trading_data.ToEndTime = (int)data.nLeftTime8 + DataConvert.DateTimeToInt(System.DateTime.Now);
			trading_data.ToTotalTime = data.nTotalTime9;
			
			trading_data.FromHeadID = data.nObjHeadID11;
			trading_data.ToHeadID = data.nHeadID10;
		}
	}

	#endregion

	#region

	/// <summary>
	/// Posts a new offer: from_res_num of from_res_type in exchange for to_res_num of to_res_type.
	/// It is called by MarketOfferWin.ReqMakeOffer.
	/// </summary>
	public void AddResourceDeal(uint from_res_type, uint from_res_num, uint to_res_type, uint to_res_num)
	{
		CTS_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_ADD_DEAL;

        param.nResType3 = from_res_type;
		param.nResNum4 = from_res_num;
        param.nRequireResType5 = to_res_type;
		param.nRequireResNum6 = to_res_num;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_ADD_DEAL);
	}
	
	/// <summary>
	/// The offer window is dismissed on both outcomes; only success asks MarketWin to re-fetch the
	/// deal list, and failure shows warning tip 390 instead.
	/// </summary>
	public void AddResourceDealRst(byte[] buff)
	{
		STC_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T result = DataConvert.ByteToStruct<STC_GAMECMD_MARKET_RESOURCE_ADD_DEAL_T>(buff);
		
		if(result.nRst1 == 0)
		{
			U3dCmn.SendMessage("Market/MarketWin","GetResourceDealData",null);
			U3dCmn.SendMessage("Market/MarketOfferWin","DismissPanel",null);
		}
		else
		{
			U3dCmn.SendMessage("Market/MarketOfferWin","DismissPanel",null);
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(390));
		}
	}

	public void CancelResourceDeal(ulong event_id)
	{
		CTS_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_CANCEL_DEAL;

        param.nEventID3 = event_id;
	
		TcpMsger.SendLogicData<CTS_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_CANCEL_DEAL);
	}
	
	/// <summary>
	/// Both outcomes re-fetch the deal list, so the window reflects the server's state whether or
	/// not the cancel went through.
	/// </summary>
	public void CancelResourceDealRst(byte[] buff)
	{
		STC_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T result = DataConvert.ByteToStruct<STC_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T>(buff);
		
		if(result.nRst1 == 0)
		{
			U3dCmn.SendMessage("Market/MarketWin","GetResourceDealData",null);
		}
		else
		{
			U3dCmn.SendMessage("Market/MarketWin","GetResourceDealData",null);
		}
	}

	/// <summary>
	/// The buffer is not decoded; receiving the message is enough to trigger a re-fetch of the deal
	/// list.
	/// </summary>
	public void SystemCancelResourceDeal(byte[] buff)
	{
		U3dCmn.SendMessage("Market/MarketWin","GetResourceDealData",null);
	}

	public void TradeResource(ulong event_id)
	{
		CTS_GAMECMD_MARKET_RESOURCE_TRADE_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_TRADE;

        param.nEventID3 = event_id;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_MARKET_RESOURCE_TRADE_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_MARKET_RESOURCE_TRADE);
	}
	
	/// <summary>
	/// Only success is acted on, by switching MarketWin to its trading panel; a failed trade leaves
	/// the UI unchanged.
	/// </summary>
	public void TradeResourceRst(byte[] buff)
	{
		STC_GAMECMD_MARKET_RESOURCE_TRADE_T result = DataConvert.ByteToStruct<STC_GAMECMD_MARKET_RESOURCE_TRADE_T>(buff);
		
		if(result.nRst1 == 0)
		{
			U3dCmn.SendMessage("Market/MarketWin","ChangeTradingPanel",null);
		}
	}

	#endregion

	#region 盟友资源请求

	/// <summary>
	/// Posts an alliance request asking for res_num of res_type; nothing is offered in return in
	/// this command.
	/// </summary>
	public void RequestAllianceTrade(uint res_type, uint res_num)
	{
		CTS_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;
        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL;
		
		param.nRequireResType3 = res_type;
		param.nRequireResNum4 = res_num;

		TcpMsger.SendLogicData<CTS_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T>(param);

		LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL);
	}

	public void RequestAllianceTradeRst(byte[] buff)
	{
		STC_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T result = DataConvert.ByteToStruct<STC_GAMECMD_GUILD_MARKET_RESOURCE_ADD_DEAL_T>(buff);
		
		if(result.nRst1 == 0)
		{
			U3dCmn.SendMessage("Market/MarketWin","GetAllianceResourceDealData",null);
			U3dCmn.SendMessage("Market/MarketAllianceRequestWin","DismissPanel",null);
		}
		else
		{
			// Result -1 shows tip 457 and leaves the request window open; any other error closes
			// it and shows tip 390.
			if(result.nRst1 == -1)
			{
				U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(457));
			}
			else
			{
				U3dCmn.SendMessage("Market/MarketAllianceRequestWin","DismissPanel",null);
				U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(390));
			}
		}
	}

    public void CancelAllianceTrade(ulong event_id)
    {
        CTS_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T param;

        param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL;

        param.nEventID3 = event_id;

        TcpMsger.SendLogicData<CTS_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL);
    }

    /// <summary>
    /// Both outcomes re-fetch the alliance deal list.
    /// </summary>
    public void CancelAllianceTradeRst(byte[] buff)
    {
        STC_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T result = DataConvert.ByteToStruct<STC_GAMECMD_GUILD_MARKET_RESOURCE_CANCEL_DEAL_T>(buff);

        if (result.nRst1 == 0)
        {
            U3dCmn.SendMessage("Market/MarketWin", "GetAllianceResourceDealData", null);
        }
        else
        {
            U3dCmn.SendMessage("Market/MarketWin", "GetAllianceResourceDealData", null);
        }
    }

    public void TradeAllianceResRequest(ulong event_id)
    {
        CTS_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T param;

        param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;

        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_TRADE;

        param.nEventID3 = event_id;

        TcpMsger.SendLogicData<CTS_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T>(param);

        LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_TRADE);
    }

    /// <summary>
    /// On success it switches to the trading panel; on failure it re-fetches the alliance list so
    /// stale entries are replaced.
    /// </summary>
    public void TradeAllianceResRequestRst(byte[] buff)
    {
        STC_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T result = DataConvert.ByteToStruct<STC_GAMECMD_GUILD_MARKET_RESOURCE_TRADE_T>(buff);

        if (result.nRst1 == 0)
        {
            U3dCmn.SendMessage("Market/MarketWin", "ChangeTradingPanel", null);
        }
        else
        {
            U3dCmn.SendMessage("Market/MarketWin", "GetAllianceResourceDealData", null);
        }
    }

	public void GetAllianceResourceTradingData()
	{
		CTS_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T param;
		
		param.nCmd1 = (byte)GAME_PROTOCAL.GAME_CMD;
        param.nGameCmd2 = (ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T>(param);

		LoadingManager.instance.AddLoadingCmd((ushort)_GAME_CMD.GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE);
	}
	
	/// <summary>
	/// Rebuilds alliance_resource_trading_list from the reply's nNum2 records placed after the
	/// header.
	/// </summary>
	public void GetAllianceResourceTradingDataRst(byte[] buff)
	{
		STC_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T result = DataConvert.ByteToStruct<STC_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T>(buff);
		
		if(result.nRst1 == 0)
		{
			int header_size=U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GUILD_MARKET_RESOURCE_GET_TRADE_T>();
			GuildMarketResourceTrade[] info_list=DataConvert.ByteToStructArrayByOffset<GuildMarketResourceTrade>(buff,(int)result.nNum2,header_size);
            alliance_resource_trading_list.Clear();
			for(int i=0;i<result.nNum2;i++)
			{
				GuildMarketResourceTrade info = info_list[i];
				 
				// After this line nLeftTime8 holds an absolute end time (remaining time plus now),
				// not a remaining time, so readers of the list must treat it that way.
				info.nLeftTime8 = info.nLeftTime8 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);

				alliance_resource_trading_list.Add(info);
			}
			U3dCmn.SendMessage("Market/MarketWin","RefreshData",null);
		}
	}

    #endregion

    #endregion
}

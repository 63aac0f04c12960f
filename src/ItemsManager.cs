/*
 * Keeps the client-side copy of the player's items and equipment and sends the network requests
 * that change them. Two static hashtables hold the state: item stacks keyed by Excel ID and
 * individual equipment keyed by equipment ID. Each action has a pair of methods. A request method
 * fills a GAMECMD struct and sends it through TcpMsger. A matching ...Rst method takes the raw
 * reply bytes, converts them back to a struct and, only on a zero result code, updates the tables,
 * diamonds and open windows. List replies carry a fixed header followed by a packed array of unit
 * records, which is split off and decoded before the tables are filled.
 */
using System.Collections;
using UnityEngine;

public class ItemsManager : MonoBehaviour {
	/// <summary>
	/// Cached singleton reference; filled lazily by the instance getter.
	/// </summary>
	private static ItemsManager mInst = null;

	/// <summary>
	/// Returns the existing component, searching the scene the first time; if none exists, it
	/// creates a GameObject that survives scene loads and attaches a new ItemsManager to it.
	/// </summary>
	public static ItemsManager instance {
		get {
			if(mInst == null)
			{
				//retrieve the ItemsManager reference in current scene
				mInst = FindObjectOfType(typeof(ItemsManager)) as ItemsManager;
				
				if(mInst == null)
				{
					//create a new game object named ItemsManager, for add ItemsManager as component
					GameObject go = new GameObject("ItemsManager");
					
					//mark as dontdestroy when new scene loaded
					DontDestroyOnLoad(go);
				
					mInst = go.AddComponent<ItemsManager>();
				}
			}
			return mInst;
		}
	}

	/// <summary>
	/// Keyed by the boxed uint Excel ID, with an ItemUnit holding the count as the value. Lookups
	/// must pass a uint, because a boxed int of the same value is not equal to it in a Hashtable.
	/// Being static, the table is shared by every instance and outlives scene changes.
	/// </summary>
	public static Hashtable ItemMap = new Hashtable();	
	/// <summary>
	/// Keyed by each equipment unit's nEquipID1, so two pieces with the same Excel ID are stored as
	/// separate entries.
	/// </summary>
	public static Hashtable EquipMap = new Hashtable();	

	/// <summary>
	/// Asks for both full lists at startup; the tables stay empty until ReqItemDataRst and
	/// ReqEquipDataRst process the replies.
	/// </summary>
	void Start () {
		ReqItemData();
		ReqEquipData();
	}
	
	void Update () {
	}

	/// <summary>
	/// Every request in this class uses nCmd1 6 with a different nGameCmd2 code; this one asks for
	/// the whole item list.
	/// </summary>
	public void ReqItemData()
	{
		GAMECMD.CTS_GAMECMD_GET_ITEM_T cmd = new GAMECMD.CTS_GAMECMD_GET_ITEM_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5001;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_ITEM_T>(cmd);
	}

	/// <summary>
	/// Rebuilds ItemMap from a full list reply; on a non-zero result the existing table is left
	/// untouched.
	/// </summary>
	public void ReqItemDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_ITEM_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ITEM_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			// The reply is a fixed-size header followed by nNum2 ItemUnit records. For example,
			// with a 12-byte header and a 52-byte buffer, the 40 bytes after the header are copied
			// out and decoded as the array.
			int simple_struct_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ITEM_T>();
			int source_len = buff.Length - simple_struct_len;
			byte[] source = new byte[source_len];
			System.Array.Copy(buff, simple_struct_len, source, 0, source_len);
			GAMECMD.ItemUnit[] item_array = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(source, (int)msg_rst.nNum2);
			// The table is cleared only after the array is decoded, so the reply replaces the list
			// rather than adding to it. AddItem still merges any repeated IDs within the reply and
			// runs CheckEvent for each entry.
			ItemMap.Clear();
			for(int i=0,max=item_array.Length;i<max;i++)
			{
				AddItem(item_array[i].nExcelID1,item_array[i].nNum2);
			}
		}
	}

	/// <summary>
	/// Asks for the whole equipment list with code 6003.
	/// </summary>
	public void ReqEquipData()
	{
		GAMECMD.CTS_GAMECMD_GET_EQUIPMENT_T cmd = new GAMECMD.CTS_GAMECMD_GET_EQUIPMENT_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 6003;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_EQUIPMENT_T>(cmd);
	}
	
	/// <summary>
	/// Replaces EquipMap with the reply's array using the same header-and-records split as
	/// ReqItemDataRst.
	/// </summary>
	public void ReqEquipDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_EQUIPMENT_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_EQUIPMENT_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			int simple_struct_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_EQUIPMENT_T>();
			int source_len = buff.Length - simple_struct_len;
			byte[] source = new byte[source_len];
			System.Array.Copy(buff, simple_struct_len, source, 0, source_len);
			GAMECMD.EquipUnit[] equip_array = DataConvert.ByteToStructArray<GAMECMD.EquipUnit>(source, (int)msg_rst.nNum2);
			EquipMap.Clear();
			for(int i=0,max=equip_array.Length;i<max;i++)
			{
				// Hashtable.Add requires a new key, so two records with the same nEquipID1 in one
				// reply would raise an exception.
				EquipMap.Add(equip_array[i].nEquipID1,equip_array[i]);
			}
			// Runs only after the table is fully rebuilt, so PlayerInfoManager sees the new
			// equipment set.
			PlayerInfoManager.instance.CheckEquip();
		}
	}

	/// <summary>
	/// Buys num of an item; the command code is passed to LoadingManager right after sending.
	/// </summary>
	public void BuyItem(uint excel_id,uint num)
	{
		GAMECMD.CTS_GAMECMD_BUY_ITEM_T cmd = new GAMECMD.CTS_GAMECMD_BUY_ITEM_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5003;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_BUY_ITEM_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	/// <summary>
	/// On success the item count and diamonds are changed locally using the amounts the server
	/// returned.
	/// </summary>
	public void BuyItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_BUY_ITEM_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BUY_ITEM_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			// Subtracts the server-reported cost straight from the cached diamond total before the
			// UI refresh that follows.
			CommonData.player_online_info.Diamond -= msg_rst.nDiamond4;
			PlayerInfoManager.instance.RefreshPlayerDataUI();
			AddItem(msg_rst.nExcelID2,msg_rst.nNum3);
			U3dCmn.SendMessage("Items/ItemsWin","InitialData", null);
			U3dCmn.SendMessage("Items/BuyEquipMaterialWin","DismissPanel", null);
			// The medal purchase window is dismissed only for the medal item, while the general
			// material window is dismissed for every purchase.
			if(msg_rst.nExcelID2 == (uint)CMNCMD.ItemExcelID.MEDAL)
			{
				U3dCmn.SendMessage("Items/BuyMedalWin","DismissPanel", null);
			}
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(81)));
		}
		else if(msg_rst.nRst1 == -10)
		{
			// Result -10 opens the recharge prompt instead of an error tip.
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	/// <summary>
	/// Dispatches on the item's UseType: some types send a use request with a count of 1, while
	/// others only open a window where the player finishes the action. A UseType not listed here
	/// does nothing.
	/// </summary>
	public void UseItem(ItemInfo now_item_info,byte buyfirst)
	{
		if(now_item_info.UseType == 1)
		{
			// The three protection items are refused while any PvP, siege or rescue march is
			// counted, and the checks run in that order. Only the first matching warning is shown,
			// and no request is sent.
			if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.PROTECT_8_HOURS || now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.PROTECT_1_DAY || now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.PROTECT_3_DAY)
			{
				if(MarchManager.instance.GetPVPStatusNum()>0)
				{
					U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(330));
					return;
				}	
				if(MarchManager.instance.GetSiegeStatusNum()>0)
				{
					U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(432));
					return;
				}
				if(MarchManager.instance.GetRescueStatusNum()>0)
				{
					U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(433));
					return;
				}
			}
			// The buyfirst flag is passed only to status, resource and experience items; the chest
			// and move paths send without it.
			UseStatusItem(now_item_info.ExcelID,1,buyfirst);
		}
		else if(now_item_info.UseType == 2)
		{
			UseResourceItem(now_item_info.ExcelID,1,buyfirst);
		}
		else if(now_item_info.UseType == 4)
		{
			UseChestItem(now_item_info.ExcelID,1);
		}
		else if(now_item_info.UseType == 5)
		{
			UseRandomMoveItem(now_item_info.ExcelID);
		}
		else if(now_item_info.UseType == 6)
		{
			// Type 6 only opens the move-city window; the move itself is sent later through
			// UseLocateMoveItem.
			GameObject obj = MoveCityWin.OpenWindow();
		}
		else if(now_item_info.UseType == 9)
		{
			UseRandomChestItem(now_item_info.ExcelID,1);
		}
		else if(now_item_info.UseType == 10)
		{
			UseArmyChestItem(now_item_info.ExcelID,1);
		}
		else if(now_item_info.UseType == 7)
		{
			// Type 7 opens the same rename window and prepares it for either the character name or
			// the guild name, depending on the item.
			if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.MODIFY_CHAR_NAME)
			{
				GameObject obj = ChangeNameWin.OpenWindow();
				if(obj != null)
				{
					obj.GetComponent<ChangeNameWin>().InitialCharData();
				}
			}
			else if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.MODIFY_GUILD_NAME)
			{
				GameObject obj = ChangeNameWin.OpenWindow();
				if(obj != null)
				{
					obj.GetComponent<ChangeNameWin>().InitialGuildData();
				}
			}
		}
		else if(now_item_info.UseType == 8)
		{
			// Type 8 items open reset or add windows owned by other managers, and the item is not
			// consumed here.
			if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.VP_RESET)
			{
				VPManager.Instance.OpenResetTryNumWin();
			}
			else if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.BT_RESET)
			{
				BTManager.instance.OpenResetTryNumWin();
			}
			else if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.ADD_COM)
			{
				SkillManager.instance.OpenAddComWin();
			}

		}
		else if(now_item_info.UseType == 11)
		{
			UseExpItem(now_item_info.ExcelID,1,buyfirst);
		}
		else if(now_item_info.UseType == 13)
		{
			ChangeHeadWin.OpenWindow();
		}
		else if(now_item_info.UseType == 14)
		{
			GameObject obj = UseDragonEggWin.OpenWindow();
			if(obj != null)
			{
				obj.GetComponent<UseDragonEggWin>().InitialData(now_item_info);
			}
		}
	}

	/// <summary>
	/// Shared success step for the use replies: it refreshes the item and kingdom-status windows
	/// and shows a tip built from the item's name. Callers pass a result that is already known to
	/// be 0.
	/// </summary>
	public void UseItemRst(uint excel_id,int rst)
	{
		if(rst == 0)
		{
			U3dCmn.SendMessage("Items/ItemsWin","InitialData", null);
			U3dCmn.SendMessage("KingdomStatus/KingdomStatusWin","InitialData",null);
			string item_name = U3dCmn.GetItemInfo(excel_id).Name;
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(80),item_name));
		}
	}

	/// <summary>
	/// Sends a use request for a status item; the reply is handled by UseStatusItemRst.
	/// </summary>
	public void UseStatusItem(uint excel_id,uint num,byte buyfirst)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_STATUS_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_STATUS_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5100;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		cmd.bBuyFirst5 = buyfirst;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_STATUS_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	/// <summary>
	/// On success it deducts the reported diamonds, removes the used count and re-requests status
	/// information. It then shows the shared success tip, re-reads the collect situation and runs
	/// the newbie and protection checks.
	/// </summary>
	public void UseStatusItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_STATUS_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_STATUS_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			// The diamond amount is deducted whatever the buy-first flag was, so the server is
			// relied on to report 0 when nothing was bought.
			PlayerInfoManager.instance.SubDiamonds((uint)msg_rst.nDiamond5);
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			KingdomStatusManager.Instance.ReqStatusInfo();
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
			MarchManager.instance.GetCollectSituation();
			NewBieFinishUseItem(msg_rst.nExcelID2);
			//如果使用保护道具成功，刷新GPS可以看到的所有玩家城市
			CheckProtectItem(msg_rst.nExcelID2);
		}
		else if(msg_rst.nRst1 == -20)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	/// <summary>
	/// Resource-item counterpart of UseStatusItem with code 5101.
	/// </summary>
	public void UseResourceItem(uint excel_id,uint num,byte buyfirst)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_RESOURCE_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_RESOURCE_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5101;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		cmd.bBuyFirst5 = buyfirst;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_RESOURCE_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	/// <summary>
	/// Same success path as status items, but without the status re-request or the protection
	/// check.
	/// </summary>
	public void UseResourceItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_RESOURCE_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_RESOURCE_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds((uint)msg_rst.nDiamond5);
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
			NewBieFinishUseItem(msg_rst.nExcelID2);
		}
		else if(msg_rst.nRst1 == -20)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	/// <summary>
	/// Chest items are sent without a buy-first flag.
	/// </summary>
	public void UseChestItem(uint excel_id,uint num)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5103;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	/// <summary>
	/// On success only the item count and the shared success tip are updated; failures show
	/// nothing.
	/// </summary>
	public void UseChestItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_BOX_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_BOX_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
		}
	}

	/// <summary>
	/// Experience-item request; the buy argument is sent as the buy-first flag.
	/// </summary>
	public void UseExpItem(uint excel_id,uint num,byte buy)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_EXP_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_EXP_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5109;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		cmd.bBuyFirst5 = buy;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_EXP_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	public void UseExpItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_EXP_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_EXP_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			// Unlike the status and resource replies, diamonds are deducted here only when the
			// reply says the item was bought first.
			if(msg_rst.bBuyFirst4 == 1)
			{
				PlayerInfoManager.instance.SubDiamonds((uint)msg_rst.nDiamond5);
			}
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
		}
	}

	/// <summary>
	/// Sends code 5108 for army chest items.
	/// </summary>
	public void UseArmyChestItem(uint excel_id,uint num)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_ARMY_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_ARMY_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5108;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_ARMY_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	public void UseArmyChestItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_ARMY_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_ARMY_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
			// Runs after the item is consumed, so the army data is updated once the count is
			// already reduced.
			SoldierManager.instance.UploadArmyShadow();
		}
	}

	/// <summary>
	/// Random chest request with code 5107; its reply is handled like a plain chest.
	/// </summary>
	public void UseRandomChestItem(uint excel_id,uint num)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_RAND_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_RAND_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5107;
		cmd.nExcelID3 = excel_id;
		cmd.nNum4 = num;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_BOX_RAND_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	public void UseRandomChestItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_BOX_RAND_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_BOX_RAND_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			UseItemRst(msg_rst.nExcelID2,msg_rst.nRst1);
		}
	}

	/// <summary>
	/// Handles a pushed list of newly gained items. No result code is checked, and counts are added
	/// to existing stacks rather than replacing them.
	/// </summary>
	public void NewItem(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_NEW_ITEM_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_ITEM_T>(buff);
		int simple_struct_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_ITEM_T>();
		int source_len = buff.Length - simple_struct_len;
		byte[] source = new byte[source_len];
		System.Array.Copy(buff, simple_struct_len, source, 0, source_len);
		// The header's count field here is nNum1, not nNum2 as in the full list reply.
		GAMECMD.ItemUnit[] item_array = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(source,(int)msg_rst.nNum1);
		for(int i=0,max=item_array.Length;i<max;i++)
		{
			AddItem(item_array[i].nExcelID1, item_array[i].nNum2);
		}
		U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
	}

	/// <summary>
	/// Handles pushed new equipment, added with Hashtable.Add, so each nEquipID1 must not already
	/// be in the table.
	/// </summary>
	public void NewEquip(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_NEW_EQUIPMENT_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_EQUIPMENT_T>(buff);
		int simple_struct_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_EQUIPMENT_T>();
		int source_len = buff.Length - simple_struct_len;
		byte[] source = new byte[source_len];
		System.Array.Copy(buff, simple_struct_len, source, 0, source_len);
		GAMECMD.EquipUnit[] equip_array = DataConvert.ByteToStructArray<GAMECMD.EquipUnit>(source,(int)msg_rst.nNum1);
		for(int i=0,max=equip_array.Length;i<max;i++)
		{
			EquipMap.Add(equip_array[i].nEquipID1,equip_array[i]);
		}
		// Clearing the flag before RefreshEquipWarn makes the warning state be recalculated for
		// the new equipment; AddEquip follows the same order.
		PlayerInfoManager.instance.show_equip_warn = false;
		PlayerInfoManager.instance.RefreshEquipWarn();
		U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
	}

	/// <summary>
	/// Random relocation request; no count or buy-first flag is sent.
	/// </summary>
	public void UseRandomMoveItem(uint excel_id)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_RAND_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_RAND_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5105;
		cmd.nExcelID3 = excel_id;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_RAND_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}
	
	/// <summary>
	/// On success one item is removed and the cached position is overwritten with the server's
	/// coordinates. The view is then re-centred and the defense list is cleared before its warning
	/// is refreshed.
	/// </summary>
	public void UseRandomMoveItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_RAND_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_RAND_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,1);
			U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
			CommonData.player_online_info.PosX = msg_rst.nPosX3;
			CommonData.player_online_info.PosY = msg_rst.nPosY4;
			SceneManager.instance.LocateMe();
			U3dCmn.ShowPromptWindow(false,string.Format(U3dCmn.GetWarnErrTipFromMB(249),msg_rst.nPosX3,msg_rst.nPosY4));
			MarchManager.instance.DefList.Clear();
			MarchManager.instance.RefreshDefenseWarn();
		} 
		else if(msg_rst.nRst1 == -99)
		{
			// Result -99 opens the siege warning window instead of a normal warning.
			PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(430));
		}
	}

	/// <summary>
	/// Moves to the chosen coordinates; with buy_first set the server is expected to charge
	/// diamonds instead of consuming an item.
	/// </summary>
	public void UseLocateMoveItem(uint excel_id,uint posx,uint posy,byte buy_first)
	{
		GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5104;
		cmd.nExcelID3 = excel_id;
		cmd.nPosX4 = posx;
		cmd.nPosY5 = posy;
		cmd.bBuyFirst6 = buy_first;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_MOVE_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}
	
	public void UseLocateMoveItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			// Exactly one of the two costs is applied: diamonds when the item was bought first,
			// otherwise one item from the stack.
			if(msg_rst.bBuyFirst5 == 1)
			{
				PlayerInfoManager.instance.SubDiamonds((uint)msg_rst.nDiamond6);
			}
			else
			{
				SubItem(msg_rst.nExcelID2,1);
			}
			U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
			// Closes the move-city window that UseItem opened for UseType 6.
			U3dCmn.SendMessage("WorldMap/MoveCityWin","DismissPanel",null);
			CommonData.player_online_info.PosX = msg_rst.nPosX3;
			CommonData.player_online_info.PosY = msg_rst.nPosY4;
			SceneManager.instance.LocateMe();
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(250),msg_rst.nPosX3,msg_rst.nPosY4));
			MarchManager.instance.DefList.Clear();
			MarchManager.instance.RefreshDefenseWarn();
		}
		else if(msg_rst.nRst1 == -3)
		{
			// Result -3 and -99 show different warnings; any other failure shows nothing.
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(252));
		}
		else if(msg_rst.nRst1 == -99)
		{
			PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(430));
		}
	}

	/// <summary>
	/// The type is 1 for the character name and 2 for the guild name, as handled in
	/// UseModifyNameItemRst; the string is converted to bytes before sending.
	/// </summary>
	public void UseModifyNameItem(uint type,string name)
	{
		GAMECMD.CTS_GAMECMD_CHANGE_NAME_T cmd = new GAMECMD.CTS_GAMECMD_CHANGE_NAME_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5106;
		cmd.nType3 = type;
		cmd.szName5 = DataConvert.StrToBytes(name);
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHANGE_NAME_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}

	/// <summary>
	/// On success one rename item is used and the new name is written to the cached character or
	/// guild name, depending on nType2.
	/// </summary>
	public void UseModifyNameItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHANGE_NAME_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHANGE_NAME_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nItemExcelID5,1);
			U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
			if(msg_rst.nType2 == 1)
			{
				CommonData.player_online_info.CharName = DataConvert.BytesToStr(msg_rst.szName4);
				U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(255)));
			}
			else if(msg_rst.nType2 == 2)
			{
				CommonData.player_online_info.AllianceName = DataConvert.BytesToStr(msg_rst.szName4);
				// The guild name is stored twice: once as a string in the player info and once as
				// the raw bytes in the guild info.
				GuildManager.instance.my_guild_info.szGuildName3 = msg_rst.szName4;
				U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(256)));
			}

			U3dCmn.SendMessage("Items/ChangeNameWin","DismissPanel",null);
		}
		else if(msg_rst.nRst1 == -10)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(5));
		}
		else if(msg_rst.nRst1 == -21)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(176));
		}
		else if(msg_rst.nRst1 == -20)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(257));
		}
		else if(msg_rst.nRst1 == -1000)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(113));
		}
	}

	/// <summary>
	/// Returns a copy of the stored unit, or a default unit with nExcelID1 0 and count 0 when the
	/// item is not held; callers test nExcelID1 != 0 to tell the two apart.
	/// </summary>
	public GAMECMD.ItemUnit GetItem(uint excel_id)
	{
		GAMECMD.ItemUnit item;
		item = new GAMECMD.ItemUnit();
		if(ItemMap.Contains(excel_id))
		{
			item = (GAMECMD.ItemUnit)ItemMap[excel_id];
		}
		return item;
	}

	/// <summary>
	/// Sorts every UseType 3 item from the static item table into two lists. Items the player holds
	/// go to have_items with their count. Items not held go to not_have_items, but only if they are
	/// listed in the shop table. The lists are appended to, not cleared, and their order follows
	/// Hashtable enumeration.
	/// </summary>
	public void GetItemBySort(uint item_type,ref System.Collections.Generic.List<GAMECMD.ItemUnit> have_items,ref System.Collections.Generic.List<ItemInfo> not_have_items)
	{
		foreach(DictionaryEntry key in CommonMB.ItemInfo_Map)
		{
			ItemInfo item_info = (ItemInfo)key.Value;
			if(item_info.UseType == 3)
			{
				GAMECMD.ItemUnit unit = GetItem(item_info.ExcelID);
				if(unit.nExcelID1 != 0)
				{
					have_items.Add(unit);
				}
				else
				{
					if(CommonMB.ShopInfo_Map.Contains(item_info.ExcelID))
					{
						not_have_items.Add(item_info);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the stored equipment unit, or a default unit when the ID is absent.
	/// </summary>
	public GAMECMD.EquipUnit GetEquip(ulong equip_id)
	{
		GAMECMD.EquipUnit unit;
		unit = new GAMECMD.EquipUnit();
		if(EquipMap.Contains(equip_id))
		{
			unit = (GAMECMD.EquipUnit)EquipMap[equip_id];
		}
		return unit;
	}

	/// <summary>
	/// Removes the equipment and returns what was stored. An unknown ID returns a default unit, and
	/// Hashtable.Remove on a missing key does nothing.
	/// </summary>
	public GAMECMD.EquipUnit SubEquip(ulong equip_id)
	{
		GAMECMD.EquipUnit unit = GetEquip(equip_id);
		EquipMap.Remove(equip_id);
		return unit;
	}

	/// <summary>
	/// Ignores an ID already present, so the warning refresh runs only when the table actually
	/// grows.
	/// </summary>
	public void AddEquip(GAMECMD.EquipUnit equip_unit)
	{
		if(!EquipMap.Contains(equip_unit.nEquipID1))
		{
			EquipMap.Add(equip_unit.nEquipID1,equip_unit);
			PlayerInfoManager.instance.show_equip_warn = false;
			PlayerInfoManager.instance.RefreshEquipWarn();
		}
	}

	/// <summary>
	/// Returns true as soon as any held piece maps to the slot in the equipment info table; an
	/// empty table returns false.
	/// </summary>
	public bool CheckEquipInSlot(uint slot)
	{
		foreach(DictionaryEntry key in EquipMap)
		{
			GAMECMD.EquipUnit unit = (GAMECMD.EquipUnit)key.Value;
			if(U3dCmn.GetEquipInfo(unit.nExcelID2,(uint)unit.nLevel3).Slot == slot)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the highest-quality piece for a slot and reports that quality through the ref
	/// argument. For example, pieces of quality 2, 4 and 4 return the first 4 met in enumeration
	/// order. Because the comparison is strict and starts from 0, a slot with only quality-0
	/// pieces, or no pieces, returns a default unit with quality 0.
	/// </summary>
	public GAMECMD.EquipUnit GetTopEquip(uint slot,ref uint quality)
	{
		GAMECMD.EquipUnit unit;
		unit = new GAMECMD.EquipUnit();
		quality = 0;
		foreach(DictionaryEntry key in EquipMap)
		{
			GAMECMD.EquipUnit equip = (GAMECMD.EquipUnit)key.Value;
			EquipInfo equip_info = U3dCmn.GetEquipInfo(equip.nExcelID2,(uint)equip.nLevel3);
			if(equip_info.Slot == slot && equip_info.Quality > quality)
			{
				quality = equip_info.Quality;
				unit = equip;
			}
		}
		return unit;
	}

	/// <summary>
	/// Counts equipment entries sharing one Excel ID; for example, three separate pieces of the
	/// same type give 3.
	/// </summary>
	public uint GetEquipNum(uint excel_id)
	{
		uint num = 0;
		foreach(DictionaryEntry key in EquipMap)
		{
			if(((GAMECMD.EquipUnit)key.Value).nExcelID2 == excel_id)
			{
				num ++;
			}
		}
		return num;
	}

	/// <summary>
	/// Adds to an existing stack or creates a new one. The updated unit is stored back under the
	/// same key, and CheckEvent runs in both cases.
	/// </summary>
	public void AddItem(uint excel_id,uint num)
	{
		if(ItemMap.Contains(excel_id))
		{
			GAMECMD.ItemUnit item = (GAMECMD.ItemUnit)ItemMap[excel_id];
			item.nNum2 += num;
			ItemMap[excel_id] = item;
		}
		else
		{
			GAMECMD.ItemUnit unit;
			unit = new GAMECMD.ItemUnit();
			unit.nExcelID1 = excel_id;
			unit.nNum2 = num;
			ItemMap[excel_id] = unit;
		} 
		CheckEvent(excel_id);
	}

	/// <summary>
	/// Adds each entry through the singleton; the tables are static, so the result is the same as
	/// calling AddItem directly.
	/// </summary>
	public void AddItemArray(GAMECMD.ItemUnit[] item_array)
	{
		for(int i=0,max=item_array.Length;i<max;i++)
		{
			instance.AddItem(item_array[i].nExcelID1,item_array[i].nNum2);
		}
	}

	public void CheckEvent(uint excel_id)
	{
		// 绘制卡特定碎片数
		if(excel_id == (uint)CMNCMD.ItemExcelID.DRAW_POINT)
		{
			// Triggers the draw animation once the draw-point count reaches the threshold from
			// lottery entry 1. With a threshold of 10, counts of 10 or more trigger it and 9 does
			// not.
			uint nun = GetItem((uint)CMNCMD.ItemExcelID.DRAW_POINT).nNum2;
			uint pt_num = U3dCmn.GetLotteryInfo(1).DrawPointNum;
			if(nun >= pt_num)
			{
				BuildingManager.instance.ShowDrawAnim();
			}
		}
	}

	/// <summary>
	/// Lowers a stack by num. A stack that would reach zero or less is removed instead: 3 minus 2
	/// leaves 1, while 3 minus 3 or 3 minus 5 removes the entry. Unknown IDs are ignored.
	/// </summary>
	public void SubItem(uint excel_id,uint num)
	{
		if(ItemMap.Contains(excel_id))
		{
			GAMECMD.ItemUnit item = (GAMECMD.ItemUnit)ItemMap[excel_id];
			if(item.nNum2 > num)
			{
				item.nNum2 -= num;
				ItemMap[excel_id] = item;
			}
			else
			{
				ItemMap.Remove(excel_id);
			}
		}
	}
	
	//如果是新手并且道具为：矿物查看仪，进攻令$$,$$,$$，避难所紧急放行器时，检查并完成新手任务
	public void NewBieFinishUseItem(uint excel_id)
	{
		// Runs only while the newbie flow is unfinished and the item is one of the ore items
		// listed. It then hides the guide arrow, completes the ore-item quest, re-checks the
		// current quest and closes the status window, in that order.
		if(!NewbieQuestManager.finish_newbie)
		{
			if(excel_id == (uint)CMNCMD.ItemExcelID.ORE_RATE_1DAY || excel_id == (uint)CMNCMD.ItemExcelID.ORE_RATE_WEEK || excel_id == (uint)CMNCMD.ItemExcelID.ORE_ITEM_10K || 			
			   excel_id == (uint)CMNCMD.ItemExcelID.ORE_ITEM_30K || excel_id == (uint)CMNCMD.ItemExcelID.ORE_ITEM_150K || excel_id == (uint)CMNCMD.ItemExcelID.ORE_ITEM_2000K || excel_id == (uint)CMNCMD.ItemExcelID.ORE_ITEM_6000K )
			{
				NewbieQuestManager.Instance.HideUIPromptArrow();
				NewbieQuestManager.Instance.FinishNewbieQuest(NewbieQuestManager.use_ore_item);
				NewbieQuestManager.Instance.WhetherCompleteNowQuest();
				NewbieQuestManager.Instance.GuideCloseStatusWin();
			}
		}
	}

	//如果保护罩 使用成功，则规划所有保护罩变化
	public void CheckProtectItem(uint excel_id)
	{
		// Matches the same three protection items that UseItem checks before sending.
		if(excel_id == (uint)CMNCMD.ItemExcelID.PROTECT_8_HOURS || excel_id == (uint)CMNCMD.ItemExcelID.PROTECT_1_DAY || excel_id == (uint)CMNCMD.ItemExcelID.PROTECT_3_DAY)
		{
			TiledStorgeCacheData.instance.GPSRefreshAllUnit();
		}
	}

	/// <summary>
	/// The Excel ID is fixed to the head-icon item and the buy-first flag is always sent as 0.
	/// </summary>
	public void UseChangeHeadItem(uint head_id)
	{
		GAMECMD.CTS_GAMECMD_CHANGE_HEAD_ID_T cmd = new GAMECMD.CTS_GAMECMD_CHANGE_HEAD_ID_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5111;
		cmd.nExcelID3 = (uint)CMNCMD.ItemExcelID.MODIFY_HEAD_ICON;
		cmd.nHeadID4 = head_id;
		cmd.bBuyFirst5 = 0;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHANGE_HEAD_ID_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}
	
	/// <summary>
	/// On success one head-icon item is used, the cached head ID is set and the icon is refreshed.
	/// Result -11 shows its own tip, and every other failure shows a general tip.
	/// </summary>
	public void UseChangeHeadItemRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHANGE_HEAD_ID_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHANGE_HEAD_ID_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			SubItem(msg_rst.nExcelID2,1);
			CommonData.player_online_info.nHeadID = msg_rst.nHeadID5;
			PlayerInfoManager.instance.RefreshHeadIcon();
			U3dCmn.SendMessage("Items/ChangeHeadWin","DismissPanel",null);
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(361)));
		} 
		else if(msg_rst.nRst1 == -11)
		{
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(362)));
		}
		else
		{
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(363)));
		}
	}

	//精力药水
	public void AddEnergy(uint num,byte buyfirst)
	{
		// Sends code 5113 with the Excel ID fixed to the energy item.
		GAMECMD.CTS_GAMECMD_USE_ITEM_ENERGY_T cmd = new GAMECMD.CTS_GAMECMD_USE_ITEM_ENERGY_T();
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 5113;
		cmd.nExcelID3 = (uint)CMNCMD.ItemExcelID.ADD_ENERGY;
		cmd.nNum4 = num;
		cmd.bBuyFirst5 = buyfirst;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_ENERGY_T>(cmd);
		LoadingManager.instance.AddLoadingCmd((int)cmd.nGameCmd2);
	}
	
	/// <summary>
	/// On success it deducts the reported diamonds, removes the used count and reloads the energy
	/// view in the use-item window; result -20 opens the recharge prompt.
	/// </summary>
	public void AddEnergyRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_USE_ITEM_ENERGY_T msg_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_ENERGY_T>(buff);
		if(msg_rst.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds((uint)msg_rst.nDiamond5);
			SubItem(msg_rst.nExcelID2,msg_rst.nNum3);
			U3dCmn.ShowPromptWindow(true,U3dCmn.GetWarnErrTipFromMB(461));
			U3dCmn.SendMessage("Items/UseItemWin","InitialEnergyData",null);
		}
		else if(msg_rst.nRst1 == -20)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}
}

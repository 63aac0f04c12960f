/*
 * Keeps the client's view of three workshop production lines (items, equipment and gems) in step
 * with the server. Each line follows one pattern: a Get…Event method requests the current queue at
 * Start, a Req… method sends a build order, and the matching …Rst or Finish… method parses the
 * reply buffer, updates shared state and refreshes the workshop window. Item builds are held in
 * two static hashtables, one for running jobs and one for a waiting queue, while equipment and
 * gems each hold at most one running job in a static struct. Remaining times from the server
 * become absolute end stamps by adding the current time, and CheckMakeItemPrompt is re-run after
 * most changes to pick the icon the workshop building shows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class WorkshopManager : MonoBehaviour
{
    /// <summary>
    /// Cached component returned by instance; filled on first access.
    /// </summary>
    private static WorkshopManager mInst = null;

    /// <summary>
    /// Returns the cached manager, otherwise the first WorkshopManager found in the scene,
    /// otherwise a new GameObject that carries a freshly added one.
    /// </summary>
    public static WorkshopManager instance
    {
        get
        {
            if (mInst == null)
            {
                mInst = FindObjectOfType(typeof(WorkshopManager)) as WorkshopManager;

                if (mInst == null)
                {
                    GameObject obj = new GameObject("WorkshopManager");
                    // The created object is kept across scene loads, so its component and the
                    // state it points to outlive the scene that first asked for it.
                    DontDestroyOnLoad(obj);
                    mInst = obj.AddComponent<WorkshopManager>();
                }
            }
            return mInst;
        }
    }

    /// <summary>
    /// Running item builds, keyed by nEventID1, each value a boxed TEMakeItemUnit whose nLeftTime4
    /// holds an absolute end stamp. The field is static, so every WorkshopManager shares it.
    /// </summary>
    public static Hashtable MakingPropsMap = new Hashtable();
    /// <summary>
    /// Item builds waiting for a slot, keyed by nQueueID1, each value a boxed
    /// MakeItemWaitQueueUnit. Entries move into MakingPropsMap when a finish or cancel reply
    /// promotes them.
    /// </summary>
    public static Hashtable MakingWaitPropsMap = new Hashtable();
    /// <summary>
    /// The single running equipment build. A default value, whose nEventID1 is 0, means no build,
    /// and CheckMakeItemPrompt reads it that way.
    /// </summary>
    public static GAMECMD.TEMakeEquipUnit MakingEquipsEvent;
    /// <summary>
    /// The single running gem build. As with equipment, nEventID1 of 0 means no build.
    /// </summary>
    public static GAMECMD.TEMakeDiamondUnit MakingGemEvent;
    /// <summary>
    /// Filled from CommonMB.EquipMakeInfo_Map by InitialEquipSortData; each Star value maps to a
    /// List of every entry with that Star.
    /// </summary>
    public Hashtable EquipSortMap = new Hashtable();       // key = Star, value = List<EquipMakeInfo>

    // Use this for initialization
    void Start()
    {
        // Grouping comes first because it needs only local table data. The three calls below send
        // requests, and the state they describe is filled in later when the matching …Rst methods
        // parse the replies.
        InitialEquipSortData();

        GetMakePropsEvent();
        GetMakeEquipEvent();
        GetMakeGemEvent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 道具打造

    /// <summary>
    /// Requests both item queues; GetMakePropsEventRst parses the answer.
    /// </summary>
    public void GetMakePropsEvent()
    {
        GAMECMD.CTS_GAMECMD_GET_MAKE_ITEM_QUEUE_T rst = new GAMECMD.CTS_GAMECMD_GET_MAKE_ITEM_QUEUE_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.GET_MAKE_ITEM_QUEUE_ID_VALUE;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_MAKE_ITEM_QUEUE_T>(rst);
    }

    public void GetMakePropsEventRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_MAKE_ITEM_QUEUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAKE_ITEM_QUEUE_T>(buff);
        if (rst.nRst1 == 0)
        {
            // Both maps are cleared before the size check, so a reply whose body does not match
            // the counts leaves them empty.
            MakingPropsMap.Clear();
            MakingWaitPropsMap.Clear();
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAKE_ITEM_QUEUE_T>();
            int iBodySize = buff.Length - iHeadSize;

            // The body must be nTEUnitNum2 running records followed by nWaitUnitNum3 waiting
            // records. For example, with a 16-byte header, 24-byte running records and 12-byte
            // waiting records, 2 running and 1 waiting give a 60-byte body, and the waiting block
            // starts at offset 64.
            int iTEMakeItemUnitSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.TEMakeItemUnit>() * (int)rst.nTEUnitNum2;
            int iMakeItemWaitQueueUnitSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.MakeItemWaitQueueUnit>() * (int)rst.nWaitUnitNum3;

            if (iTEMakeItemUnitSize + iMakeItemWaitQueueUnitSize == iBodySize)
            {
                byte[] TEMakeItemUnitBuff = new byte[iTEMakeItemUnitSize];
                Array.Copy(buff, iHeadSize, TEMakeItemUnitBuff, 0, iTEMakeItemUnitSize);
                GAMECMD.TEMakeItemUnit[] TEMakeItemUnitArray = DataConvert.ByteToStructArray<GAMECMD.TEMakeItemUnit>(TEMakeItemUnitBuff, (int)rst.nTEUnitNum2);
                for (int i = 0; i < TEMakeItemUnitArray.Length; i++)
                {
                    // The remaining time sent by the server becomes an end stamp: with 300
                    // remaining and a current value of 1000, 1300 is stored.
                    TEMakeItemUnitArray[i].nLeftTime4 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);

                    // Hashtable.Add throws on a key that is already present, so each event ID may
                    // appear only once in the reply.
                    MakingPropsMap.Add(TEMakeItemUnitArray[i].nEventID1, TEMakeItemUnitArray[i]);
                }

                byte[] MakeItemWaitQueueUnitBuff = new byte[iMakeItemWaitQueueUnitSize];
                Array.Copy(buff, iHeadSize + iTEMakeItemUnitSize, MakeItemWaitQueueUnitBuff, 0, iMakeItemWaitQueueUnitSize);
                GAMECMD.MakeItemWaitQueueUnit[] MakeItemWaitQueueUnitArray = DataConvert.ByteToStructArray<GAMECMD.MakeItemWaitQueueUnit>(MakeItemWaitQueueUnitBuff, (int)rst.nWaitUnitNum3);
                for (int i = 0; i < MakeItemWaitQueueUnitArray.Length; i++)
                {
                    MakingWaitPropsMap.Add(MakeItemWaitQueueUnitArray[i].nQueueID1, MakeItemWaitQueueUnitArray[i]);
                }
            }
            // Runs whether or not the records were parsed, so the building icon follows whatever
            // the maps now hold.
            CheckMakeItemPrompt();
        }
    }

    /// <summary>
    /// Sends an item build order and registers its command ID with LoadingManager; the outcome is
    /// handled in ReqMakePropsRst.
    /// </summary>
    public void ReqMakeProps(uint excel_id, uint num)
    {
        GAMECMD.CTS_GAMECMD_MAKE_ITEM_T rst = new GAMECMD.CTS_GAMECMD_MAKE_ITEM_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.MAKE_ITEM_ID_VALUE;
        rst.nExcelID3 = excel_id;
        rst.nNum4 = num;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_MAKE_ITEM_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.MAKE_ITEM_ID_VALUE);
    }

    public void ReqMakePropsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MAKE_ITEM_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MAKE_ITEM_T>(buff);
        if (rst.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_MAKE_ITEM_T>();
            int iBodySize = buff.Length - iHeadSize;

            // Everything after the header is read as nCostItemUnitNum11 ItemUnit records, the
            // items the server charged for this order.
            byte[] ItemUnitBuff = new byte[iBodySize];
            Array.Copy(buff, iHeadSize, ItemUnitBuff, 0, iBodySize);
            GAMECMD.ItemUnit[] ItemUnitArray = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(ItemUnitBuff, (int)rst.nCostItemUnitNum11);
            for (int i = 0, iLength = ItemUnitArray.Length; i < iLength; ++i)
            {
                ItemsManager.instance.SubItem(ItemUnitArray[i].nExcelID1, ItemUnitArray[i].nNum2); // 道具扣除
            }
            // Resource costs come from the reply, so local totals drop by exactly what the server
            // reports.
            CommonData.player_online_info.Iron -= rst.nIron7;
            CommonData.player_online_info.Oil -= rst.nOil8;
            CommonData.player_online_info.Silicon -= rst.nSilicon9;
            CommonData.player_online_info.Gold -= rst.nGold10;

            PlayerInfoManager.instance.RefreshPlayerDataUI();

            // A nonzero event ID means the job started at once. Otherwise the order went to the
            // waiting queue under nQueueID5 and has no end stamp yet.
            if (rst.nEventID4 > 0)
            {
                GAMECMD.TEMakeItemUnit _TEMakeItemUnit = new GAMECMD.TEMakeItemUnit();
                _TEMakeItemUnit.nEventID1 = rst.nEventID4;
                _TEMakeItemUnit.nExcelID2 = rst.nExcelID2;
                _TEMakeItemUnit.nNum3 = rst.nNum3;
                _TEMakeItemUnit.nLeftTime4 = rst.nTime6 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                _TEMakeItemUnit.nTotalTime5 = rst.nTime6;
                // Contains keeps Add from throwing if this event ID is already in the map.
                if (!MakingPropsMap.Contains(_TEMakeItemUnit.nEventID1))
                {
                    MakingPropsMap.Add(_TEMakeItemUnit.nEventID1, _TEMakeItemUnit);
                }
            }
            else
            {
                GAMECMD.MakeItemWaitQueueUnit _MakeItemWaitQueueUnit = new GAMECMD.MakeItemWaitQueueUnit();
                _MakeItemWaitQueueUnit.nQueueID1 = rst.nQueueID5;
                _MakeItemWaitQueueUnit.nExcelID2 = rst.nExcelID2;
                _MakeItemWaitQueueUnit.nNum3 = rst.nNum3;
                if (!MakingWaitPropsMap.Contains(_MakeItemWaitQueueUnit.nQueueID1))
                {
                    MakingWaitPropsMap.Add(_MakeItemWaitQueueUnit.nQueueID1, _MakeItemWaitQueueUnit);
                }
            }

            U3dCmn.SendMessage("Workshop/WorkshopWin", "ShowMakingPanel", null);
            CheckMakeItemPrompt();
        }
        else if (rst.nRst1 == -2) // VIP等级不足
        {
            // A -2 result opens the VIP window with message 258's text; any other nonzero result
            // gets no response here.
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(258));
        }
    }

    // 完成制作消息
    public void FinishMakeProps(byte[] buff)
    {
        // Handles a finished item build. The finished event is removed, and when both new IDs are
        // nonzero the waiting entry nNewQueueID4 is promoted into the running map as event
        // nNewEventID7 with a fresh end stamp.
        GAMECMD.STC_GAMECMD_TE_MAKE_ITEM_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_TE_MAKE_ITEM_T>(buff);

        MakingPropsMap.Remove(rst.nEventID1);
        if (rst.nNewEventID7 > 0 && rst.nNewQueueID4 > 0)
        {
            GAMECMD.TEMakeItemUnit promoted_unit = new GAMECMD.TEMakeItemUnit();
            promoted_unit.nEventID1 = rst.nNewEventID7;
            promoted_unit.nLeftTime4 = rst.nNewTime8 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
            promoted_unit.nTotalTime5 = rst.nNewTime8;
            promoted_unit.nExcelID2 = rst.nNewExcelID5;
            promoted_unit.nNum3 = rst.nNewNum6;
            MakingPropsMap.Add(promoted_unit.nEventID1, promoted_unit);
            MakingWaitPropsMap.Remove(rst.nNewQueueID4);
        }

        // The finished items are added to the local inventory before the window refresh and
        // prompt.
        ItemsManager.instance.AddItem(rst.nExcelID2, rst.nNum3);

        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);

        string propsName = U3dCmn.GetItemInfo(rst.nExcelID2).Name;

        // Message 241 is used as a format string with the item's name as its argument.
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(241), propsName));
        CheckMakeItemPrompt();
    }

    /// <summary>
    /// Asks the server to cancel a running item build; CancelMakePropsRst applies the result.
    /// </summary>
    public void CancelMakeProps(ulong event_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_ITEM_T rst = new GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_ITEM_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_ITEM_ID_VALUE;
        rst.nEventID3 = event_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_ITEM_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_ITEM_ID_VALUE);
    }

    /// <summary>
    /// On success removes the cancelled event and promotes a waiting entry the same way
    /// FinishMakeProps does, but adds no items.
    /// </summary>
    public void CancelMakePropsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_ITEM_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_ITEM_T>(buff);
        if (rst.nRst1 == 0)
        {
            MakingPropsMap.Remove(rst.nEventID2);
            if (rst.nNewEventID3 > 0 && rst.nNewQueueID4 > 0)
            {
                GAMECMD.TEMakeItemUnit promoted_unit = new GAMECMD.TEMakeItemUnit();
                promoted_unit.nEventID1 = rst.nNewEventID3;
                promoted_unit.nLeftTime4 = rst.nNewTime5 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                promoted_unit.nTotalTime5 = rst.nNewTime5;
                promoted_unit.nExcelID2 = rst.nNewExcelID6;
                promoted_unit.nNum3 = rst.nNewNum7;
                MakingPropsMap.Add(promoted_unit.nEventID1, promoted_unit);
                MakingWaitPropsMap.Remove(rst.nNewQueueID4);
            }

            U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
            CheckMakeItemPrompt();
        }
    }

    /// <summary>
    /// Asks the server to drop an entry from the item waiting queue; CancelWaitMakePropsRst applies
    /// it.
    /// </summary>
    public void CancelWaitMakeProps(uint queue_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T rst = new GAMECMD.CTS_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_MAKE_ITEM_WAIT_QUEUE_ID_VALUE;
        rst.nQueueID3 = queue_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_MAKE_ITEM_WAIT_QUEUE_ID_VALUE);
    }

    /// <summary>
    /// Removes the waiting entry on success. CheckMakeItemPrompt reads only running jobs, so it is
    /// not re-run here.
    /// </summary>
    public void CancelWaitMakePropsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_MAKE_ITEM_WAIT_QUEUE_T>(buff);
        if (rst.nRst1 == 0)
        {
            MakingWaitPropsMap.Remove(rst.nQueueID2);

            U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
        }
    }

    #endregion

    #region 装备打造

    /// <summary>
    /// Requests the running equipment build; GetMakeEquipEventRst parses it.
    /// </summary>
    public void GetMakeEquipEvent()
    {
        GAMECMD.CTS_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T rst = new GAMECMD.CTS_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.GET_MAKE_EQUIPMENT_QUEUE_ID_VALUE;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T>(rst);
    }

    public void GetMakeEquipEventRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T>(buff);
        // Reset before the result check, so a failed reply leaves no running equipment job.
        MakingEquipsEvent = new GAMECMD.TEMakeEquipUnit();
        if (rst.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAKE_EQUIPMENT_QUEUE_T>();

            int iSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.TEMakeEquipUnit>();
            byte[] _Buff = new byte[iSize];
            // Exactly one TEMakeEquipUnit is read right after the header.
            Array.Copy(buff, iHeadSize, _Buff, 0, iSize);
            MakingEquipsEvent = DataConvert.ByteToStruct<GAMECMD.TEMakeEquipUnit>(_Buff);
            // Same end-stamp conversion as for items. A zeroed record keeps nEventID1 at 0, so the
            // slot still counts as empty.
            MakingEquipsEvent.nLeftTime4 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);

            CheckMakeItemPrompt();
        }
    }

    /// <summary>
    /// Sends an equipment build order and registers its command ID with LoadingManager.
    /// </summary>
    public void ReqMakeEquip(uint excel_id, uint num)
    {
        GAMECMD.CTS_GAMECMD_MAKE_EQUIPMENT_T rst = new GAMECMD.CTS_GAMECMD_MAKE_EQUIPMENT_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.MAKE_EQUIPMENT_ID_VALUE;
        rst.nExcelID3 = excel_id;
        rst.nNum4 = num;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_MAKE_EQUIPMENT_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.MAKE_EQUIPMENT_ID_VALUE);
    }

    /// <summary>
    /// Works like ReqMakePropsRst, except that equipment has one slot and no waiting queue. When
    /// nEventID4 is 0, the slot is left as it was.
    /// </summary>
    public void ReqMakeEquipRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MAKE_EQUIPMENT_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MAKE_EQUIPMENT_T>(buff);
        if (rst.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_MAKE_EQUIPMENT_T>();
            int iBodySize = buff.Length - iHeadSize;

            byte[] ItemUnitBuff = new byte[iBodySize];
            Array.Copy(buff, iHeadSize, ItemUnitBuff, 0, iBodySize);
            // The cost item count for equipment is nCostItemUnitNum10.
            GAMECMD.ItemUnit[] ItemUnitArray = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(ItemUnitBuff, (int)rst.nCostItemUnitNum10);
            for (int i = 0, iLength = ItemUnitArray.Length; i < iLength; ++i)
            {
                ItemsManager.instance.SubItem(ItemUnitArray[i].nExcelID1, ItemUnitArray[i].nNum2); // 道具扣除
            }
            CommonData.player_online_info.Iron -= rst.nIron5;
            CommonData.player_online_info.Oil -= rst.nOil6;
            CommonData.player_online_info.Silicon -= rst.nSilicon7;
            CommonData.player_online_info.Gold -= rst.nGold8;

            PlayerInfoManager.instance.RefreshPlayerDataUI();

            if (rst.nEventID4 > 0)
            {
                GAMECMD.TEMakeEquipUnit _TEMakeEquipUnit = new GAMECMD.TEMakeEquipUnit();
                _TEMakeEquipUnit.nEventID1 = rst.nEventID4;
                _TEMakeEquipUnit.nExcelID2 = rst.nExcelID2;
                _TEMakeEquipUnit.nNum3 = rst.nNum3;
                _TEMakeEquipUnit.nLeftTime4 = rst.nTime9 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                _TEMakeEquipUnit.nTotalTime5 = rst.nTime9;

                // Replaces whatever the single slot held.
                MakingEquipsEvent = _TEMakeEquipUnit;
            }

            U3dCmn.SendMessage("Workshop/WorkshopWin", "ShowMakingPanel", null);
            CheckMakeItemPrompt();
        }
        else if (rst.nRst1 == -2)
        {
            // A -2 result shows message 329 in a warning window.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(329));
        }
    }

    /// <summary>
    /// Asks the server to cancel the running equipment build.
    /// </summary>
    public void CancelMakeEquip(ulong event_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T rst = new GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_EQUIPMENT_ID_VALUE;
        rst.nEventID3 = event_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_EQUIPMENT_ID_VALUE);
    }

    public void CancelMakeEquipRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_EQUIPMENT_T>(buff);

        if (rst.nRst1 == 0)
        {
            // Clearing to the default value is what marks the slot empty.
            MakingEquipsEvent = new GAMECMD.TEMakeEquipUnit();

            U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
            CheckMakeItemPrompt();
        }
    }

    // 装备打造完成通知
    public void FinishMakeEquip(byte[] buff)
    {
        // Clears the slot and announces the equipment name taken from U3dCmn.GetEquipDesc. Unlike
        // items, nothing is added through ItemsManager here.
        GAMECMD.STC_GAMECMD_TE_MAKE_EQUIPMENT_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_TE_MAKE_EQUIPMENT_T>(buff);

        MakingEquipsEvent = new GAMECMD.TEMakeEquipUnit();

        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);

        string name = U3dCmn.GetEquipDesc(rst.nExcelID2).Name;

        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(241), name));
        CheckMakeItemPrompt();
    }

    #endregion

    #region 魔石制作

    /// <summary>
    /// Requests the running gem build; GetMakeGemEventRst parses it.
    /// </summary>
    public void GetMakeGemEvent()
    {
        GAMECMD.CTS_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T rst = new GAMECMD.CTS_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.GET_MAKE_DIAMOND_QUEUE_ID_VALUE;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T>(rst);
    }

    public void GetMakeGemEventRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T>(buff);
        // Reset before the result check, as for equipment.
        MakingGemEvent = new GAMECMD.TEMakeDiamondUnit();
        if (rst.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAKE_DIAMOND_QUEUE_T>();

            int iSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.TEMakeDiamondUnit>();
            byte[] _Buff = new byte[iSize];
            Array.Copy(buff, iHeadSize, _Buff, 0, iSize);
            MakingGemEvent = DataConvert.ByteToStruct<GAMECMD.TEMakeDiamondUnit>(_Buff);
            // Gem units keep their end stamp in nLeftTime3, not nLeftTime4.
            MakingGemEvent.nLeftTime3 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);

            CheckMakeItemPrompt();
        }
    }

    /// <summary>
    /// Gem orders carry only a count, no Excel ID.
    /// </summary>
    public void ReqMakeGem(uint num)
    {
        GAMECMD.CTS_GAMECMD_MAKE_DIAMOND_T rst = new GAMECMD.CTS_GAMECMD_MAKE_DIAMOND_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.MAKE_DIAMOND_ID_VALUE;
        rst.nNum3 = num;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_MAKE_DIAMOND_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.MAKE_DIAMOND_ID_VALUE);
    }

    /// <summary>
    /// Gem orders charge only items: no resource totals change, though the player UI is still
    /// refreshed.
    /// </summary>
    public void ReqMakeGemRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MAKE_DIAMOND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MAKE_DIAMOND_T>(buff);
        if (rst.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_MAKE_DIAMOND_T>();
            int iBodySize = buff.Length - iHeadSize;

            byte[] ItemUnitBuff = new byte[iBodySize];
            Array.Copy(buff, iHeadSize, ItemUnitBuff, 0, iBodySize);
            GAMECMD.ItemUnit[] ItemUnitArray = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(ItemUnitBuff, (int)rst.nCostItemUnitNum5);
            for (int i = 0, iLength = ItemUnitArray.Length; i < iLength; ++i)
            {
                ItemsManager.instance.SubItem(ItemUnitArray[i].nExcelID1, ItemUnitArray[i].nNum2); // 道具扣除
            }

            PlayerInfoManager.instance.RefreshPlayerDataUI();

            if (rst.nEventID3 > 0)
            {
                GAMECMD.TEMakeDiamondUnit _TEMakeDiamondUnit = new GAMECMD.TEMakeDiamondUnit();
                _TEMakeDiamondUnit.nEventID1 = rst.nEventID3;
                _TEMakeDiamondUnit.nNum2 = rst.nNum2;
                // With nTime4 of 600 and a current value of 1000, the slot ends at 1600 and keeps
                // 600 as its total.
                _TEMakeDiamondUnit.nLeftTime3 = rst.nTime4 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                _TEMakeDiamondUnit.nTotalTime4 = rst.nTime4;

                MakingGemEvent = _TEMakeDiamondUnit;
            }

            U3dCmn.SendMessage("Workshop/WorkshopWin", "ShowMakingPanel", null);
            CheckMakeItemPrompt();
        }
        else if (rst.nRst1 == -2)
        {
            // A -2 result shows message 377 in a warning window.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(377));
        }
    }

    /// <summary>
    /// Asks the server to cancel the running gem build.
    /// </summary>
    public void CancelMakeGem(ulong event_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T rst = new GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T();
        rst.nCmd1 = (byte)CommonCmd.GAME;
        rst.nGameCmd2 = (ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_DIAMOND_ID_VALUE;
        rst.nEventID3 = event_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T>(rst);

        LoadingManager.instance.AddLoadingCmd((ushort)GAMECMD.EN_GAMECMD_ID.CANCEL_TE_MAKE_DIAMOND_ID_VALUE);
    }

    public void CancelMakeGemRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_MAKE_DIAMOND_T>(buff);

        if (rst.nRst1 == 0)
        {
            MakingGemEvent = new GAMECMD.TEMakeDiamondUnit();

            U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
            CheckMakeItemPrompt();
        }
    }

    // 魔石制作完成通知
    public void FinishMakeGem(byte[] buff)
    {
        // Clears the gem slot. The product name shown is message 29's text, passed through
        // string.Format with no arguments and placed into message 241.
        GAMECMD.STC_GAMECMD_TE_MAKE_DIAMOND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_TE_MAKE_DIAMOND_T>(buff);

        MakingGemEvent = new GAMECMD.TEMakeDiamondUnit();

        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);

        string propsName = string.Format(U3dCmn.GetWarnErrTipFromMB(29));
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(241), propsName));
        CheckMakeItemPrompt();
    }

    #endregion

    /// <summary>
    /// Picks one icon for the workshop building by priority: a running equipment build first, then
    /// a running gem build, then any running item build. If none of these is running, it passes 0
    /// and false.
    /// </summary>
    public void CheckMakeItemPrompt()
    {
        if(MakingEquipsEvent.nEventID1 > 0)
        {
            BuildingManager.instance.WorkShopObj.GetComponent<CityBuilding>().ShowMakeEquipIcon(MakingEquipsEvent.nExcelID2);
        }
        else if(MakingGemEvent.nEventID1 > 0)
        {
            BuildingManager.instance.WorkShopObj.GetComponent<CityBuilding>().ShowMakeGemIcon();
        }
        else if(MakingPropsMap.Count > 0)
        {
           // Hashtable enumeration order is unspecified, so the item shown need not be the
           // earliest started; the loop stops after the first entry.
           foreach(DictionaryEntry _data in MakingPropsMap)
            {
                GAMECMD.TEMakeItemUnit _TEMakeItemUnit = (GAMECMD.TEMakeItemUnit)_data.Value;
                BuildingManager.instance.WorkShopObj.GetComponent<CityBuilding>().ShowMakeItemIcon(_TEMakeItemUnit.nExcelID2, true);
                break;
            }
        }
        else
        {
            BuildingManager.instance.WorkShopObj.GetComponent<CityBuilding>().ShowMakeItemIcon(0, false);
        }
    }

    /// <summary>
    /// Rebuilds EquipSortMap from scratch by grouping every EquipMakeInfo by its Star. Clearing
    /// first keeps a repeated call from adding entries twice.
    /// </summary>
    public void InitialEquipSortData()
    {
        EquipSortMap.Clear();
        foreach (DictionaryEntry _data in CommonMB.EquipMakeInfo_Map)
        {
            EquipMakeInfo _EquipMakeInfo = (EquipMakeInfo)_data.Value;
            if(EquipSortMap.Contains(_EquipMakeInfo.Star))
            {
                List<EquipMakeInfo> _EquipMakeInfoList = (List<EquipMakeInfo>)EquipSortMap[_EquipMakeInfo.Star];
                _EquipMakeInfoList.Add(_EquipMakeInfo);
                EquipSortMap[_EquipMakeInfo.Star] = _EquipMakeInfoList;
            }
            else
            {
                List<EquipMakeInfo> _EquipMakeInfoList = new List<EquipMakeInfo>();
                _EquipMakeInfoList.Add(_EquipMakeInfo);
                EquipSortMap.Add(_EquipMakeInfo.Star, _EquipMakeInfoList);
            }
        }
    }

    /// <summary>
    /// Shortens the equipment build by sub_time, clamped at zero. With an end stamp of 1300, a
    /// current value of 1000 and sub_time 120: left_time is 300, 180 remains, and the new end is
    /// 1180. With sub_time 400, 0 remains and the end becomes 1000.
    /// </summary>
    public void AccEquipCDRst(uint sub_time)
    {
        int left_time = (int)MakingEquipsEvent.nLeftTime4 - DataConvert.DateTimeToInt(System.DateTime.Now);
        uint _left_time = 0;
        // An int compared with a uint is compared as long, so a negative left_time (end already
        // past) stays negative here and falls to 0.
        if (left_time > sub_time)
        {
            _left_time = (uint)(left_time - sub_time);
        }
        else
        {
            _left_time = 0;
        }

        // MakingEquipsEvent is a static field of struct type, so assigning its member changes the
        // stored value in place.
        MakingEquipsEvent.nLeftTime4 = (uint)DataConvert.DateTimeToInt(System.DateTime.Now) + _left_time;
        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
    }
    
    /// <summary>
    /// Same clamped shortening as AccEquipCDRst, applied to the gem slot's nLeftTime3.
    /// </summary>
    public void AccGemCDRst(uint sub_time)
    {
        int left_time = (int)MakingGemEvent.nLeftTime3 - DataConvert.DateTimeToInt(System.DateTime.Now);
        uint _left_time = 0;
        if (left_time > sub_time)
        {
            _left_time = (uint)(left_time - sub_time);
        }
        else
        {
            _left_time = 0;
        }
        
        MakingGemEvent.nLeftTime3 = (uint)DataConvert.DateTimeToInt(System.DateTime.Now) + _left_time;
        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
    }   

    /// <summary>
    /// Sets the equipment end stamp to 0. That is earlier than any current time value, so the
    /// end-minus-now reckoning used in AccEquipCDRst finds no time left.
    /// </summary>
    public void InstanceEquipAcc()
    {
        MakingEquipsEvent.nLeftTime4 = 0;
        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
    }

    /// <summary>
    /// Sets the gem end stamp to 0, with the same effect on remaining time as InstanceEquipAcc.
    /// </summary>
    public void InstanceGemAcc()
    {
        MakingGemEvent.nLeftTime3 = 0;
        U3dCmn.SendMessage("Workshop/WorkshopWin", "RefreshData", null);
    }
}

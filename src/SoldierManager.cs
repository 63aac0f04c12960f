/*
 * Keeps the client's copy of the player's army and drives the city view of it. Send methods build
 * a request struct and pass it to TcpMsger. The matching Rst methods take the reply buffer and
 * update SoldierMap, HurtSoldierMap, TrainList and WaitTrainList. Every change to SoldierMap goes
 * through AddSoldier, SubSoldier or a full reload, and each of these calls RefreshTroopObj. That
 * way the troop GameObjects registered in Awake always match the counts held. The MaxForce family
 * does not change stored state: it reads the same maps, fills up to six deploy slots greedily, and
 * ArmyUnitToDeploy turns that result into the row/column structs used for deployment.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene component that is also reached through the static instance property. The
/// Inspector-assigned roots must be set before Awake runs, or no troop objects get registered.
/// </summary>
public class SoldierManager : MonoBehaviour
{
	/// <summary>
	/// Cached singleton. It is filled lazily by the instance getter.
	/// </summary>
	private static SoldierManager mInst; 
	
	public static int MaxTroopNum = 6;

	
	public uint max_force = 0;   							// 最大战力
    public uint total_force = 0;   							// 总战力

    /// <summary>
    /// Parent searched in Awake for children named "Troop{type}_{level}". When it is null, the
    /// first search loop in Awake registers nothing.
    /// </summary>
    public GameObject troop_root = null;
    public GameObject defense_troop_root = null;

    /// <summary>
    /// Keys use the same "type_level" format as SoldierMap, so ShowTroopsAnim can use one key to
    /// find both the GameObject and its soldier count.
    /// </summary>
    public Hashtable TroopObjMap = new Hashtable();          // string key, obj value
    /// <summary>
    /// Keys are "row_col" for rows 1–2 and columns 1–3. Each value remembers the object's starting
    /// local position so RefreshDefenseTroopObj can reset it before adding per-type offsets.
    /// </summary>
    public Hashtable DefenseTroopObjMap = new Hashtable();          // string key, DefenseObjUnit value
    /// <summary>
    /// Owned soldiers, keyed "excelID_level" (for example type 3 at level 5 is "3_5") with
    /// GAMECMD.ArmyUnit values whose nNum3 is the count. Entries can stay present with a count of
    /// zero after SubSoldier.
    /// </summary>
    public Hashtable SoldierMap = new Hashtable();
    /// <summary>
    /// Wounded soldiers, keyed "excelID_level" like SoldierMap with HurtArmyUnit values. It is
    /// filled by GetSoldierInfoRst and reduced by TreatSoldierRst.
    /// </summary>
    public Hashtable HurtSoldierMap = new Hashtable();
    /// <summary>
    /// Batches currently training. Unlike the raw server data, each nLeftTime3 here holds an
    /// absolute finish time (remaining seconds plus DataConvert.DateTimeToInt(DateTime.Now) when
    /// received), and AccTrainRst subtracts from that time.
    /// </summary>
    public List<GAMECMD.ArmyTrainingUnit> TrainList = new List<GAMECMD.ArmyTrainingUnit>();
    /// <summary>
    /// Batches queued behind a running one, identified by nID1. A batch moves to TrainList when a
    /// cancel or finish reply carries a new event and queue ID.
    /// </summary>
    public List<GAMECMD.ArmyWaitUnit> WaitTrainList = new List<GAMECMD.ArmyWaitUnit>();

    /// <summary>
    /// Parameters of a pending instant-train request. They are held here because the confirm
    /// callback SureInstantTrainSoldier only receives a GameObject, and a second
    /// InstantTrainSoldier call before confirming overwrites them.
    /// </summary>
    private uint now_soldier_type = 0;
    private uint now_auto_id = 0;
    private uint now_level = 0;
    private uint now_num = 0;

    /// <summary>
    /// Returns the cached component. If none is cached it first looks for one in the loaded scene,
    /// and only if that fails creates a new GameObject to host it.
    /// </summary>
    public static SoldierManager instance
    {
        // 检测是否有类的实例存在。如果不存在则增加类的一个实例到场景上。
        get
        {
            if (mInst == null)
            {
                mInst = GameObject.FindObjectOfType(typeof(SoldierManager)) as SoldierManager;
                if (mInst == null)
                {
                    GameObject obj = new GameObject("SoldierManager");
                    // A manager created here survives scene loads. Its troop roots are unassigned,
                    // so its Awake registers no city troop objects.
                    DontDestroyOnLoad(obj);
                    mInst = obj.AddComponent<SoldierManager>();
                }
            }
            return mInst;
        }
    }


	/// <summary>
	/// Builds the key-to-GameObject lookups once and hides every registered object. Later refreshes
	/// only toggle or reposition these cached objects and never search the hierarchy again.
	/// </summary>
	void Awake()
	{
        TroopObjMap.Clear();
        for (int i = 1; i < 5; ++i)
        {
            for (int j = 1; j < 6; ++j)
            {
                // The key leaves out the "Troop" prefix so it lines up with SoldierMap keys. For
                // example, child "Troop2_3" is stored under "2_3".
                string troop_key = i + "_" + j;
				string troop_name = "Troop" + i + "_" + j;
                if (troop_root != null)
                {
                    GameObject troop_obj = U3dCmn.GetChildObjByName(troop_root, troop_name);
                    if (troop_obj != null)
                    {
                        if (!TroopObjMap.Contains(troop_name))
                        {
                            TroopObjMap.Add(troop_key, troop_obj);
                        }
                        troop_obj.SetActive(false);
                    }
                }
            }

            // Levels 100 to 115 are registered for every type i, but RefreshTroopObj only ever
            // updates "4_105", "4_110" and "4_115".
            for (int j = 100; j <= 115; ++j)
            {
                string troop_key = i + "_" + j;
                string troop_name = "Troop" + i + "_" + j;
                GameObject troop_obj = U3dCmn.GetChildObjByName(troop_root, troop_name);
                if (troop_obj != null)
                {
                    if (!TroopObjMap.Contains(troop_name))
                    {
                        TroopObjMap.Add(troop_key, troop_obj);
                    }
                    troop_obj.SetActive(false);
                }
            }
        }

        DefenseTroopObjMap.Clear();
        for (int i = 1; i < 3; ++i)
        {
            for (int j = 1; j < 4; ++j)
            {
                string troop_key = i + "_" + j;
                string troop_name = "Troop" + i + "_" + j;
                GameObject troop_obj = U3dCmn.GetChildObjByName(defense_troop_root, troop_name);
                if (troop_obj != null)
                {
                    if (!DefenseTroopObjMap.Contains(troop_name))
                    {
                        // The position is captured before any offset is applied, so it serves as
                        // the base that RefreshDefenseTroopObj resets to on each refresh.
                        DefenseObjUnit troop = new DefenseObjUnit();
                        troop.PosX = troop_obj.transform.localPosition.x;
                        troop.PosY = troop_obj.transform.localPosition.y;
                        troop.TroopObj = troop_obj;
                        DefenseTroopObjMap.Add(troop_key, troop);
                    }
                    troop_obj.SetActive(false);
                }
            }
        }
	}

    // Use this for initialization
    void Start()
    {
        // Requests the army, training queues, mech training and defense data. These calls only
        // send; the maps fill when the replies are handed to the Rst methods.
        GetSoldierInfo();
        GetTrainSoldierTE();
        MechManager.Instance.GetTrainMechTE();

		DefenseManager.Instance.GetDefenseData(false);
    }
	
	/// <summary>
	/// 英雄部队带领数量
	/// </summary>
    public int GetBingYingCapacity()
    {
        return 0;
    }

    /// <summary>
    /// Adds nNum3 over every SoldierMap entry, including entries left at zero, casting each to int
    /// before summing. An empty map returns 0.
    /// </summary>
    public int GetSoldierNum()
    {
        int total = 0;
        foreach (DictionaryEntry de in SoldierMap)
        {
            GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)de.Value;
            total += (int)unit.nNum3;
        }
        return total;
    }
	
	
	
	//===================部队相关 begin======================

    /// <summary>
	/// 获取部队信息
	/// </summary>
    public void GetSoldierInfo()
    {
        // The request is a struct with fields set one by one. No state changes until
        // GetSoldierInfoRst processes the reply.
        GAMECMD.CTS_GAMECMD_GET_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = 3003;
        TcpMsger.SendLogicData(SendData);
    }

    /// <summary>
    /// Rebuilds SoldierMap and HurtSoldierMap from a reply laid out as a fixed header, followed by
    /// nNum2 ArmyUnit records, followed by nHurtNum3 HurtArmyUnit records. The map rebuild and the
    /// troop object refresh happen only when nRst1 is 0.
    /// </summary>
    public void GetSoldierInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ARMY_T>(buff);
        if (temp.nRst1 == 0)
        {
            // SoldierMap is emptied before the size check, so a body whose length does not match
            // leaves it empty while HurtSoldierMap keeps its previous entries.
            SoldierMap.Clear();

            // The header size is measured from the struct layout, so the record arrays start right
            // after it at offset head_size.
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ARMY_T>();
            int data_length = buff.Length - head_size;
            int soldier_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.ArmyUnit>() * temp.nNum2;
            int soldier_hurt_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.HurtArmyUnit>() * temp.nHurtNum3;
            // The body must hold exactly both arrays. For example, with two units and one hurt
            // unit, the body length must equal 2 × sizeof(ArmyUnit) + sizeof(HurtArmyUnit), or
            // nothing is parsed.
            if (soldier_size + soldier_hurt_size == data_length)
            {
                byte[] soldier_buff = new byte[soldier_size];
                Array.Copy(buff, head_size, soldier_buff, 0, soldier_size);
                GAMECMD.ArmyUnit[] soldier_array = DataConvert.ByteToStructArray<GAMECMD.ArmyUnit>(soldier_buff, temp.nNum2);
                SoldierMap.Clear();
                for (int i = 0; i < soldier_array.Length; ++i)
                {
                    // Hashtable.Add throws on a duplicate key, so this relies on each type/level
                    // pair appearing only once in the reply.
                    SoldierMap.Add(soldier_array[i].nExcelID1 + "_" + soldier_array[i].nLevel2, soldier_array[i]);
                }

                byte[] soldierhurt_buff = new byte[soldier_hurt_size];
                Array.Copy(buff, head_size + soldier_size, soldierhurt_buff, 0, soldier_hurt_size);
				GAMECMD.HurtArmyUnit[] soldierhurt_array = DataConvert.ByteToStructArray<GAMECMD.HurtArmyUnit>(soldierhurt_buff, temp.nHurtNum3);
                HurtSoldierMap.Clear();
                for (int i = 0; i < soldierhurt_array.Length; ++i)
                {
					HurtSoldierMap.Add(soldierhurt_array[i].nExcelID1 + "_" + soldierhurt_array[i].nLevel2, soldierhurt_array[i]);
                }
            }
			
			// March warnings and both troop displays are refreshed even when the size check
			// failed, so they reflect whatever the maps now hold.
			MarchManager.instance.RefreshMarchWarn();
			
            RefreshTroopObj();
            RefreshDefenseTroopObj();
			
        }
    }

    /// <summary>
    /// 训练部队
    /// </summary>
    public void TrainSoldier(uint soldier_type, uint auto_id, uint level, uint num)
    {
        // Sends a normal training request. The local lists and resources change only in
        // TrainSoldierRst.
        GAMECMD.CTS_GAMECMD_CONSCRIPT_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_CONSCRIPT_ARMY_C;
        SendData.nExcelID3 = soldier_type;
        SendData.nLevel4 = level;
        SendData.nNum5 = num;
		SendData.nAutoID6 = auto_id;
        TcpMsger.SendLogicData(SendData);
		
		// The command ID is registered with LoadingManager right after sending, under the same ID
		// used in the request.
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_CONSCRIPT_ARMY_C);
    }
	
    /// <summary>
    /// 训练部队返回
    /// </summary>
    public void TrainSoldierRst(byte[] buff)
    {
        // On success, the costs reported by the server are subtracted from the cached player
        // resources. The batch then goes either to the running list or to the wait queue.
        GAMECMD.STC_GAMECMD_CONSCRIPT_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CONSCRIPT_ARMY_T>(buff);
		print(temp.nRst1);
        if (temp.nRst1 == 0)
        {
		    //扣除资源
            CommonData.player_online_info.Gold -= temp.nGold11;
            CommonData.player_online_info.Iron -= temp.nIron8;
            CommonData.player_online_info.Oil -= temp.nOil9;
            CommonData.player_online_info.Silicon -= temp.nSilicon10;

            PlayerInfoManager.instance.RefreshPlayerDataUI();

            // A nonzero event ID means the batch started at once and has a timer. A zero ID means
            // it was queued under nQueueID6.
            if (temp.nEventID5 > 0)
            {
                GAMECMD.ArmyTrainingUnit train_unit = new GAMECMD.ArmyTrainingUnit();
                train_unit.nEventID1 = temp.nEventID5;
				train_unit.nExcelID5 = temp.nExcelID2;
                train_unit.nLevel6 = temp.nLevel3;
                train_unit.nNum7 = temp.nNum4;
				// Converts remaining seconds into an absolute finish time. For example, 120
				// seconds left at clock value 1000 stores 1120.
				train_unit.nLeftTime3 = temp.nUseTime7 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
                train_unit.nTotalTime4 = temp.nUseTime7;
				train_unit.nAutoID8 = temp.nAutoID12;
                // Any existing entry with the same event ID is removed first so a repeated reply
                // does not create a duplicate.
                DeleteFromTrainList(train_unit.nEventID1);
                TrainList.Add(train_unit);
            }
            else
            {
                GAMECMD.ArmyWaitUnit wait_unit = new GAMECMD.ArmyWaitUnit();
                wait_unit.nID1 = temp.nQueueID6;
                wait_unit.nExcelID3 = temp.nExcelID2;
                wait_unit.nLevel4 = temp.nLevel3;
                wait_unit.nNum5 = temp.nNum4;
                wait_unit.nAutoID6 = temp.nAutoID12;
                DeleteFromWaitList(wait_unit.nID1);
                WaitTrainList.Add(wait_unit);
            }
            // The barrack window, building icons and newbie quest progress are updated only after
            // the lists are current, since they read TrainList.
            U3dCmn.SendMessage("Army/BarrackWin", "ShowTrainingPanel", null);
            CheckTrainSoldierPrompt();
		    NewbieQuestManager.Instance.FinishNewbieQuest(NewbieQuestManager.train_soldier_key);
            NewbieQuestManager.Instance.WhetherCompleteNowQuest();
            NewbieQuestManager.Instance.GuideCloseBarrack();
        }
	    else if(temp.nRst1 == -4)
        {
            // A result of -4 shows the tip text with ID 155 through ShowLackVipWin. Other nonzero
            // results are ignored.
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(155));
        }
    }

    /// <summary>
    /// 直接招募部队
    /// </summary>
    public void InstantTrainSoldier(uint soldier_type, uint auto_id, uint level, uint num)
    {
        // Nothing is sent yet. The request goes out only when the user confirms the popup, which
        // calls SureInstantTrainSoldier.
        now_soldier_type = soldier_type;
        now_auto_id = auto_id;
        now_level = level;
        now_num = num;

        string msg = U3dCmn.GetWarnErrTipFromMB(477);
        PopConfirmWin.instance.ShowPopWin(msg, SureInstantTrainSoldier);
    }

    /// <summary>
    /// Sends the instant-train request using the parameters stored by the most recent
    /// InstantTrainSoldier call.
    /// </summary>
    public void SureInstantTrainSoldier(GameObject obj)
    {
        GAMECMD.CTS_GAMECMD_DIRECT_CONSCRIPT_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_DIRECT_CONSCRIPT_ARMY_C;
        SendData.nExcelID3 = now_soldier_type;
        SendData.nLevel4 = now_level;
        SendData.nNum5 = now_num;
        SendData.nAutoID6 = now_auto_id;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_DIRECT_CONSCRIPT_ARMY_C);
    }
	
    /// <summary>
    /// 直接招募部队返回
    /// </summary>
    public void InstantTrainSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DIRECT_CONSCRIPT_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DIRECT_CONSCRIPT_ARMY_T>(buff);
        if (temp.nRst1 == 0)
        {
			NewbieQuestManager.Instance.FinishNewbieQuest(NewbieQuestManager.train_soldier_key);
            NewbieQuestManager.Instance.WhetherCompleteNowQuest();
            NewbieQuestManager.Instance.GuideCloseBarrack();
            
            // Instant training costs diamonds and skips the queues. The soldiers go straight into
            // SoldierMap through AddSoldier.
            CommonData.player_online_info.Diamond -= temp.nDiamond2;
			PlayerInfoManager.instance.RefreshPlayerDataUI();

            AddSoldier(temp.nExcelID3, temp.nLevel4, temp.nNum5);
            U3dCmn.SendMessage("Army/BarrackWin", "RefreshTrainSoldierPanel", null);
            
            string type_name = U3dCmn.GetSoldierDescFromMb((int)temp.nExcelID3, (int)temp.nLevel4).Name;
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(50), temp.nNum5,type_name));
			
			// After the soldier count changes, the upload is requested; its reply updates
			// max_force and total_force.
			SoldierManager.instance.UploadArmyShadow();
        }
        else if (temp.nRst1 == -10)
        {
            U3dCmn.ShowRechargePromptWindow();
        }
    }

    /// <summary>
    /// 取消训练部队
    /// </summary>
    public void CancelTrainSoldier(ulong event_id)
    {
        // Cancels a running batch by event ID. Queued batches use CancelWaitTrainSoldier instead.
        GAMECMD.CTS_GAMECMD_CANCEL_TE_TRAIN_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_CANCEL_TE_TRAIN_ARMY_C;
        SendData.nEventID3 = event_id;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_CANCEL_TE_TRAIN_ARMY_C);
    }

    /// <summary>
    /// 取消训练部队返回
    /// </summary>
    public void CancelTrainSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_TE_TRAIN_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_TRAIN_ARMY_T>(buff);

		
        if (temp.nRst1 == 0)
        {
            // The cancelled batch always leaves TrainList. If the server started the next queued
            // batch, that batch is moved from WaitTrainList into TrainList.
            DeleteFromTrainList(temp.nEventID2);
            // Both IDs must be nonzero for the move. If only one is set, the wait queue stays
            // untouched.
            if (temp.nNewEventID7 > 0 && temp.nNewQueueID8 > 0)
            {
                GAMECMD.ArmyTrainingUnit train_unit = new GAMECMD.ArmyTrainingUnit();
                train_unit.nEventID1 = temp.nNewEventID7;
                train_unit.nLeftTime3 = temp.nNewTime10 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
                train_unit.nTotalTime4 = temp.nNewTime10;
				train_unit.nExcelID5 = temp.nNewExcelID11;
				train_unit.nLevel6 = temp.nNewLevel12;
				train_unit.nNum7 = temp.nNewNum13;
				train_unit.nAutoID8 = temp.nAutoID14;
                TrainList.Add(train_unit);
                DeleteFromWaitList(temp.nNewQueueID8);
            }
			
			// Soldiers from the cancelled batch are added back to SoldierMap only when nType3 is
			// 2. Any other value leaves SoldierMap unchanged.
			if(temp.nType3 == 2)
			{
            	AddSoldier(temp.nExcelID4, temp.nLevel5, temp.nNum6);
			}

            U3dCmn.SendMessage("Army/BarrackWin", "RefreshData", null);
            CheckTrainSoldierPrompt();
        }
    }

    /// <summary>
    /// 取消队列部队
    /// </summary>
    public void CancelWaitTrainSoldier(uint auto_id, uint queue_id)
    {
        // The queue entry is addressed by both its queue ID and the auto ID it belongs to.
        GAMECMD.CTS_GAMECMD_CANCEL_ARMY_WAIT_QUEUE_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_CANCEL_ARMY_WAIT_QUEUE_C;
        SendData.nQueueID3 = queue_id;
        SendData.nAutoID4 = auto_id;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_CANCEL_ARMY_WAIT_QUEUE_C);
    }

    /// <summary>
    /// 取消等待队列返回
    /// </summary>
    public void CancelWaitTrainSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_ARMY_WAIT_QUEUE_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_ARMY_WAIT_QUEUE_T>(buff);
        if (temp.nRst1 == 0)
        {
			// As with running batches, soldiers are credited back only when nType3 is 2. The queue
			// entry is removed in every successful case.
			if(temp.nType3 == 2)
			{
            	AddSoldier(temp.nExcelID4, temp.nLevel5, temp.nNum6);
			}
            DeleteFromWaitList(temp.nQueueID2);
            U3dCmn.SendMessage("Army/BarrackWin", "RefreshData", null);
        }
    }

    /// <summary>
    /// 获取正在训练的士兵
    /// </summary>
    public void GetTrainSoldierTE()
    {
        // Asks for both the running and the waiting training lists. The reply fully replaces the
        // local lists.
        GAMECMD.CTS_GAMECMD_GET_TRAIN_ARMY_TE_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = 3004;
        TcpMsger.SendLogicData(SendData);
    }

    /// <summary>
    /// Parses a header followed by nTrainingNum2 ArmyTrainingUnit records and then nWaitNum3
    /// ArmyWaitUnit records. Both lists are replaced only when the body length matches exactly;
    /// otherwise the old lists are kept but the barrack icons are still refreshed.
    /// </summary>
    public void GetTrainSoldierTERst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_TRAIN_ARMY_TE_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_TRAIN_ARMY_TE_T>(buff);
        if (temp.nRst1 == 0)
        {
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_TRAIN_ARMY_TE_T>();
            int data_length = buff.Length - head_size;
            int trainsoldier_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.ArmyTrainingUnit>() * temp.nTrainingNum2;
            int waitsoldier_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.ArmyWaitUnit>() * temp.nWaitNum3;
            if (trainsoldier_size + waitsoldier_size == data_length)
            {
                byte[] train_buff = new byte[trainsoldier_size];
                Array.Copy(buff, head_size, train_buff, 0, trainsoldier_size);
                GAMECMD.ArmyTrainingUnit[] train_array = DataConvert.ByteToStructArray<GAMECMD.ArmyTrainingUnit>(train_buff, temp.nTrainingNum2);
                TrainList.Clear();
                for (int i = 0; i < train_array.Length; ++i)
                {
                    // The server sends remaining seconds. Adding the current clock value turns
                    // this into the absolute finish time that the rest of this class expects in
                    // nLeftTime3.
                    train_array[i].nLeftTime3 = train_array[i].nLeftTime3 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
					
                    TrainList.Add(train_array[i]);
                }

                byte[] waittrain_buff = new byte[waitsoldier_size];
                Array.Copy(buff, head_size + trainsoldier_size, waittrain_buff, 0, waitsoldier_size);
                GAMECMD.ArmyWaitUnit[] waittrain_array = DataConvert.ByteToStructArray<GAMECMD.ArmyWaitUnit>(waittrain_buff, temp.nWaitNum3);
                WaitTrainList.Clear();
                for (int i = 0; i < waittrain_array.Length; ++i)
                {
                    WaitTrainList.Add(waittrain_array[i]);
                }
            }
            CheckTrainSoldierPrompt();
        }
    }

    /// <summary>
    /// 训练士兵(由软件时钟完成)推
    /// </summary>
    public void FinishTrainSoldier(byte[] buff)
    {
        // Handles a completion pushed by the server, with no request from this class. It removes
        // the finished batch, moves the next queued batch into training when both new IDs are
        // nonzero, and then credits the soldiers.
        GAMECMD.STC_GAMECMD_TRAIN_ARMY_TE_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_TRAIN_ARMY_TE_T>(buff);
        DeleteFromTrainList(temp.nEventID1);
        if (temp.nNewEventID10 > 0 && temp.nNewQueueID5 > 0)
        {
            GAMECMD.ArmyTrainingUnit train_unit = new GAMECMD.ArmyTrainingUnit();
            train_unit.nEventID1 = temp.nNewEventID10;
            train_unit.nLeftTime3 = temp.nNewTime11 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
            train_unit.nTotalTime4 = temp.nNewTime11;
			train_unit.nExcelID5 = temp.nNewExcelID7;
			train_unit.nLevel6 = temp.nNewLevel8;
			train_unit.nNum7 = temp.nNewNum9;
			train_unit.nAutoID8 = temp.nAutoID12;
            TrainList.Add(train_unit);
            DeleteFromWaitList(temp.nNewQueueID5);
        }
        // The finished soldiers are credited after the list changes, so the troop display and the
        // prompt show the new count.
        AddSoldier(temp.nExcelID2, temp.nLevel3, temp.nNum4);
        U3dCmn.SendMessage("Army/BarrackWin", "RefreshData", null);
		
		string soldier_name = U3dCmn.GetSoldierDescFromMb((int)temp.nExcelID2, (int)temp.nLevel3).Name;
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(242), soldier_name));
        CheckTrainSoldierPrompt();
		SoldierManager.instance.UploadArmyShadow();
    }
	

    /// <summary>
    /// 士兵升级
    /// </summary>
    public void UpgradeSoldier(uint soldier_type, uint auto_id, uint from_level, uint to_level, uint num)
    {
        // Upgrading names the source and target levels. The reply deducts soldiers at from_level
        // now and schedules or queues them at the target level.
        GAMECMD.CTS_GAMECMD_UPGRADE_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_UPGRADE_ARMY_C;
        SendData.nExcelID3 = soldier_type;
        SendData.nFromLevel4 = from_level;
        SendData.nToLevel5 = to_level;
        SendData.nNum6 = num;
		SendData.nAutoID7 = auto_id;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_UPGRADE_ARMY_C);
    }

    /// <summary>
    /// 士兵升级返回
    /// </summary>
    public void UpgradeSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_UPGRADE_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_UPGRADE_ARMY_T>(buff);
        if (temp.nRst1 == 0)
        {
            // Four resource costs are deducted through SubRes, each passed with its own type code.
            PlayerInfoManager.instance.SubRes(4u, temp.nGold12);
            PlayerInfoManager.instance.SubRes(1u, temp.nIron9);
            PlayerInfoManager.instance.SubRes(2u, temp.nOil10);
            PlayerInfoManager.instance.SubRes(3u, temp.nSilicon11);

            // The soldiers being upgraded leave the source level at once. They reappear at
            // nToLevel4 only when the upgrade batch completes through FinishTrainSoldier.
            SubSoldier(temp.nExcelID2, temp.nFromLevel3, temp.nNum5);

            // As in TrainSoldierRst, a nonzero event ID means the batch started and goes to
            // TrainList; otherwise it goes to WaitTrainList under nQueueID7.
            if (temp.nEventID6 > 0)
            {
                GAMECMD.ArmyTrainingUnit train_unit = new GAMECMD.ArmyTrainingUnit();
                train_unit.nEventID1 = temp.nEventID6;
                train_unit.nExcelID5 = temp.nExcelID2;
                train_unit.nLevel6 = temp.nToLevel4;
                train_unit.nNum7 = temp.nNum5;
                train_unit.nLeftTime3 = temp.nUseTime8 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
                train_unit.nTotalTime4 = temp.nUseTime8;
				train_unit.nAutoID8 = temp.nAutoID13;
                DeleteFromTrainList(train_unit.nEventID1);
                TrainList.Add(train_unit);
            }
            else
            {
                GAMECMD.ArmyWaitUnit wait_unit = new GAMECMD.ArmyWaitUnit();
                wait_unit.nID1 = temp.nQueueID7;
                wait_unit.nExcelID3 = temp.nExcelID2;
                wait_unit.nLevel4 = temp.nToLevel4;
                wait_unit.nNum5 = temp.nNum5;
                wait_unit.nAutoID6 = temp.nAutoID13;
                DeleteFromWaitList(wait_unit.nID1);
                WaitTrainList.Add(wait_unit);
            }
            U3dCmn.SendMessage("Army/UpgradeSoldierWin", "DismissPanel", null);
            U3dCmn.SendMessage("Army/BarrackWin", "ShowTrainingPanel", null);
            CheckTrainSoldierPrompt();
        }
        else if (temp.nRst1 == -4)
        {
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(155));
        }
    }
	
    /// <summary>
    /// 直接升级部队
    /// </summary>
    public void InstantUpgradeSoldier(uint excel_id, uint auto_id, uint level, uint num)
    {
        GAMECMD.CTS_GAMECMD_DIRECT_UPGRADE_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_DIRECT_UPGRADE_ARMY_C;
        SendData.nExcelID3 = excel_id;
        SendData.nLevel4 = level;
        SendData.nNum5 = num;
		SendData.nAutoID6 = auto_id;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_DIRECT_UPGRADE_ARMY_C);
    }

    /// <summary>
    /// 直接升级部队返回
    /// </summary>
    public void InstantUpgradeSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DIRECT_UPGRADE_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DIRECT_UPGRADE_ARMY_T>(buff);
        if (temp.nRst1 == 0)
        { 
            PlayerInfoManager.instance.SubDiamonds(temp.nDiamond2);
			
			// The upgrade moves exactly one level. For example, 10 soldiers at "2_3" become 10
			// more at "2_4", with the source count clamped at zero by SubSoldier.
			SubSoldier(temp.nExcelID3, temp.nLevel4, temp.nNum5);
			AddSoldier(temp.nExcelID3, temp.nLevel4 + 1, temp.nNum5);

            U3dCmn.SendMessage("Army/BarrackWin", "RefreshTrainSoldierPanel", null);
            U3dCmn.SendMessage("Army/UpgradeSoldierWin", "DismissPanel", null);
            
            SoldierManager.instance.UploadArmyShadow();           
        }
    }

    /// <summary>
    /// 士兵疗伤
    /// </summary>
    public void TreatSoldier(uint soldier_type, uint level, uint num, byte use_diamond)
    {
        // use_diamond is passed as a byte flag in the request. The reply reports separate diamond
        // and gold costs.
        GAMECMD.CTS_GAMECMD_HEAL_ARMY_T SendData;
        SendData.nCmd1 = 6;
        SendData.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_HEAL_ARMY_C;
        SendData.nExcelID3 = soldier_type;
        SendData.nLevel4 = level;
        SendData.nNum5 = num;
        SendData.bUseDiamond6 = use_diamond;
        TcpMsger.SendLogicData(SendData);
		
		LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_HEAL_ARMY_C);
    }

    /// <summary>
    /// 士兵疗伤返回
    /// </summary>
    public void TreatSoldierRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_HEAL_ARMY_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_HEAL_ARMY_T>(buff);
        if (temp.nRst1 == 0)
        {
            // Uses the same "excelID_level" key format as SoldierMap.
            string key = temp.nExcelID2 + "_" + temp.nLevel3;
            if (HurtSoldierMap.Contains(key))
            {
				GAMECMD.HurtArmyUnit unit = (GAMECMD.HurtArmyUnit)HurtSoldierMap[key];
                // A healed count at or above the wounded count removes the entry. For example,
                // healing 4 of 10 leaves 6, while healing 10 or more removes the key.
                if (unit.nNum3 <= temp.nNum4)
                {
                    HurtSoldierMap.Remove(key);
                }
                else
                {
                    unit.nNum3 -= temp.nNum4;
                    HurtSoldierMap[key] = unit;
                }
                
				// Costs and window refreshes apply only when the wounded entry existed locally.
				// The healed soldiers are still added below in either case.
				PlayerInfoManager.instance.SubDiamonds(temp.nDiamond5);
				PlayerInfoManager.instance.SubRes(4u, temp.nGold6);
				U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData", null);
				U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData", null);
				
				MarchManager.instance.RefreshMarchWarn();
            }

            AddSoldier(temp.nExcelID2, temp.nLevel3, temp.nNum4);
			
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(248)));
			SoldierManager.instance.UploadArmyShadow();
        }
		else if(temp.nRst1 == -12)
		{
			// Result -12 shows the warning with tip ID 33, and -11 opens the recharge prompt.
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
		}
		else if(temp.nRst1 == -11)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
    }

    /// <summary>
    /// 查看部队信息
    /// </summary>
    public GAMECMD.ArmyUnit GetMySoldierInfo(uint soldier_type, uint level)
    {
        // Linear search by type and level. When nothing matches, it returns a new ArmyUnit, so
        // callers must check its fields rather than null.
        GAMECMD.ArmyUnit unit = new GAMECMD.ArmyUnit();
        foreach (DictionaryEntry de in SoldierMap)
        {
            GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)de.Value;
            if (temp.nExcelID1 == soldier_type && temp.nLevel2 == level)
            {
                return temp;
            }
        }
        return unit;
    }
	
	/// <summary>
    /// 查看部队信息
    /// </summary>
    public GAMECMD.ArmyUnit GetMyDefenseSoldierInfo(uint soldier_type, uint level)
    {
        // Same lookup as GetMySoldierInfo, but over DefenseManager's defense_soldier_map, whose
        // keys are slot indexes and not type/level strings.
        GAMECMD.ArmyUnit unit = new GAMECMD.ArmyUnit();
        foreach (DictionaryEntry de in DefenseManager.Instance.defense_soldier_map)
        {
            GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)de.Value;
            if (temp.nExcelID1 == soldier_type && temp.nLevel2 == level)
            {
                return temp;
            }
        }
        return unit;
    }

    /// <summary>
    /// Removes only the first entry with this event ID. It does nothing when the ID is not present.
    /// </summary>
    private void DeleteFromTrainList(ulong event_id)
    {
        int index = -1;
        for (int i = 0; i < TrainList.Count; ++i)
        {
            if (event_id == TrainList[i].nEventID1)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            TrainList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Removes only the first wait entry whose nID1 matches. A missing ID is ignored.
    /// </summary>
    private void DeleteFromWaitList(uint queue_id)
    {
        int index = -1;
        for (int i = 0; i < WaitTrainList.Count; ++i)
        {
            if (queue_id == WaitTrainList[i].nID1)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            WaitTrainList.RemoveAt(index);
        }
    }
	
	/// <summary>
	/// 增加士兵
	/// </summary>
    public void AddSoldier(uint soldier_type, uint soldier_level, uint soldier_num)
    {
        // Adds to an existing type/level stack or creates one, then refreshes the city troop
        // objects so a stack that grows from zero becomes visible.
        string key = soldier_type + "_" + soldier_level;
        if (SoldierMap.Contains(key))
        {
            GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierMap[key];
            unit.nNum3 += soldier_num;
            SoldierMap[key] = unit;
        }
        else
        {
            GAMECMD.ArmyUnit unit = new GAMECMD.ArmyUnit();
            unit.nExcelID1 = soldier_type;
            unit.nLevel2 = soldier_level;
            unit.nNum3 = soldier_num;
            SoldierMap.Add(key, unit);
        }
        RefreshTroopObj();
    }
	
    /// <summary>
	/// 减少士兵
	/// </summary>
    public void SubSoldier(uint soldier_type, uint soldier_level, uint soldier_num)
    {
        // Deducts from one stack and clamps at zero, so asking for 15 from a stack of 10 leaves 0.
        // The key stays in the map, and an unknown key changes nothing apart from the refresh.
        string key = soldier_type + "_" + soldier_level;
        if (SoldierMap.Contains(key))
        {
            GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierMap[key];
            if (unit.nNum3 < soldier_num)
            {
                unit.nNum3 = 0;
            }
            else
            {
                unit.nNum3 -= soldier_num;
            }
            SoldierMap[key] = unit;
        }
		
		RefreshTroopObj();
    }

    /// <summary>
    /// Deducts each deployed stack from SoldierMap by its type and level. Deploy entries with no
    /// matching key are skipped, and the city troops are refreshed once at the end.
    /// </summary>
    public void SubSoldier(GAMECMD.ArmyDeploy[] army_array)
    {
        for (int i = 0, j = army_array.Length; i < j; ++i)
        {
            string key = army_array[i].nExcelID3 + "_" + army_array[i].nLevel4;
            if (SoldierMap.Contains(key))
            {
                GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierMap[key];
                unit.nNum3 -= army_array[i].nNum5;
                SoldierMap[key] = unit;
            }
        }
		RefreshTroopObj();
    }
	
	//===================部队相关  end======================
	
	/// <summary>
    ///  加速完成返回
    /// </summary>
    public void AccTrainRst(ulong event_id, uint time)
    {
        int index = -1;
        // Finds the batch by event ID and pulls its absolute finish time earlier by time seconds.
        // For example, a finish time of 1120 sped up by 60 becomes 1060.
        for (int i = 0; i < TrainList.Count; ++i)
        {
            if (event_id == TrainList[i].nEventID1)
            {
                GAMECMD.ArmyTrainingUnit train_unit = TrainList[i];
                train_unit.nLeftTime3 -= time;
                TrainList[i] = train_unit;
                break;
            }
        }
        U3dCmn.SendMessage("Army/BarrackWin", "RefreshData", null);
    }

	
	/// <summary>
    /// 计算最大可出战单位
    /// </summary>
    public Hashtable MaxForce()
    {
        // Fills up to six slots, keyed 0 to 5, by repeatedly taking the strongest stack that fits
        // one slot. It returns fewer entries when soldiers run out.
        Hashtable deploy_map = new Hashtable();
        // Removals and count reductions are written to this clone and not to SoldierMap.
        // Hashtable.Clone is shallow: the clone has its own entries but shares the stored values.
        Hashtable temp_soldier_map = (Hashtable)SoldierMap.Clone();
        for (int j = 0; j < 6; ++j)
        {
            GAMECMD.ArmyUnit unit = GetMaxUnit(temp_soldier_map);
            // GetMaxUnit returns a unit with nExcelID1 zero when nothing yields positive force,
            // which ends the filling early.
            if (unit.nExcelID1 == 0) break;

            string key = unit.nExcelID1 + "_" + unit.nLevel2;
            // What a slot took is subtracted from the working copy. For example, with a cap of 100
            // and a stack of 250, slot 0 takes 100, 150 remain, and the next pick may take another
            // 100 from that stack.
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                if (temp.nNum3 > unit.nNum3)
                {
                    temp.nNum3 -= unit.nNum3;
                    temp_soldier_map[key] = temp;
                }
                else
                {
                    temp_soldier_map.Remove(key);
                }
            }
            deploy_map.Add(j, unit);
        }
        return deploy_map;
    }
	
	
	/// <summary>
    /// 计算最大可防御单位(防御时调用)
    /// </summary>
	public Hashtable MaxForceForDefense()
    {
        // Same greedy filling as MaxForce, but the pool also includes soldiers currently held in
        // DefenseManager's defense slots, merged by type and level.
        Hashtable deploy_map = new Hashtable();
        Hashtable temp_soldier_map = (Hashtable)SoldierMap.Clone(); 
		
		/// 增加防御部队中的士兵数据
		foreach (DictionaryEntry de in DefenseManager.Instance.defense_soldier_map) 
		{
			// Each defense slot's stack is added to the matching owned stack, or inserted as a new
			// key when the player holds none of that type and level.
			GAMECMD.ArmyUnit defense_unit = (GAMECMD.ArmyUnit)de.Value;
			
            string key = defense_unit.nExcelID1 + "_" + defense_unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                temp.nNum3 += defense_unit.nNum3;
                temp_soldier_map[key] = temp;
            }
            else
            {
                temp_soldier_map.Add(key, defense_unit);
            }
		}
		
        // From here the six-slot filling is the same as in MaxForce.
        for (int j = 0; j < 6; ++j)
        {
            GAMECMD.ArmyUnit unit = GetMaxUnit(temp_soldier_map);
            if (unit.nExcelID1 == 0) break;

            string key = unit.nExcelID1 + "_" + unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                if (temp.nNum3 > unit.nNum3)
                {
                    temp.nNum3 -= unit.nNum3;
                    temp_soldier_map[key] = temp;
                }
                else
                {
                    temp_soldier_map.Remove(key);
                }
            }
            deploy_map.Add(j, unit);
        }
        return deploy_map;
    }		
	
	
	/// <summary>
    /// 计算最大可防御单位(黑土副本防御或找回时调用)
    /// </summary>
	public Hashtable MaxForceBTDefense()
    {
        Hashtable deploy_map = new Hashtable();
        // Same as MaxForceForDefense, except the extra soldiers come from BTManager's deploy
        // array.
        Hashtable temp_soldier_map = (Hashtable)SoldierMap.Clone(); 
		
		/// 增加黑土副本防御部队中的士兵数据
		for (int i = 0; i < BTManager.instance.my_deploy_array.Length; ++i) 
		{
			// The deploy struct is converted into an ArmyUnit so it can share the type/level
			// keying used by SoldierMap.
			GAMECMD.ArmyUnit defense_unit = new GAMECMD.ArmyUnit();
			defense_unit.nExcelID1 = BTManager.instance.my_deploy_array[i].nExcelID3;
			defense_unit.nLevel2 = BTManager.instance.my_deploy_array[i].nLevel4;
			defense_unit.nNum3 = BTManager.instance.my_deploy_array[i].nNum5;
			
            string key = defense_unit.nExcelID1 + "_" + defense_unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                temp.nNum3 += defense_unit.nNum3;
                temp_soldier_map[key] = temp;
            }
            else
            {
                temp_soldier_map.Add(key, defense_unit);
            }
		}
		
        for (int j = 0; j < 6; ++j)
        {
            GAMECMD.ArmyUnit unit = GetMaxUnit(temp_soldier_map);
            if (unit.nExcelID1 == 0) break;

            string key = unit.nExcelID1 + "_" + unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                if (temp.nNum3 > unit.nNum3)
                {
                    temp.nNum3 -= unit.nNum3;
                    temp_soldier_map[key] = temp;
                }
                else
                {
                    temp_soldier_map.Remove(key);
                }
            }
            deploy_map.Add(j, unit);
        }
        return deploy_map;
    }
	
	/// <summary>
    /// 计算最大可防御单位(联盟矿晶防御或找回时调用)
    /// </summary>
	public Hashtable MaxForceAllianceCrystal()
    {
        Hashtable deploy_map = new Hashtable();
        // Same as MaxForceBTDefense, with the extra soldiers taken from AllianceCrystalManager's
        // deploy array.
        Hashtable temp_soldier_map = (Hashtable)SoldierMap.Clone(); 
		
		/// 增加联盟矿晶防御部队中的士兵数据
		for (int i = 0; i < AllianceCrystalManager.Instance.my_deploy_array.Length; ++i) 
		{
			GAMECMD.ArmyUnit defense_unit = new GAMECMD.ArmyUnit();
			defense_unit.nExcelID1 = AllianceCrystalManager.Instance.my_deploy_array[i].nExcelID3;
			defense_unit.nLevel2 = AllianceCrystalManager.Instance.my_deploy_array[i].nLevel4;
			defense_unit.nNum3 = AllianceCrystalManager.Instance.my_deploy_array[i].nNum5;
			
            string key = defense_unit.nExcelID1 + "_" + defense_unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                temp.nNum3 += defense_unit.nNum3;
                temp_soldier_map[key] = temp;
            }
            else
            {
                temp_soldier_map.Add(key, defense_unit);
            }
		}
		
        for (int j = 0; j < 6; ++j)
        {
            GAMECMD.ArmyUnit unit = GetMaxUnit(temp_soldier_map);
            if (unit.nExcelID1 == 0) break;

            string key = unit.nExcelID1 + "_" + unit.nLevel2;
            if (temp_soldier_map.Contains(key))
            {
                GAMECMD.ArmyUnit temp = (GAMECMD.ArmyUnit)temp_soldier_map[key];
                if (temp.nNum3 > unit.nNum3)
                {
                    temp.nNum3 -= unit.nNum3;
                    temp_soldier_map[key] = temp;
                }
                else
                {
                    temp_soldier_map.Remove(key);
                }
            }
            deploy_map.Add(j, unit);
        }
        return deploy_map;
    }	

    /// <summary>
    /// Chooses the stack whose count, capped to one slot, gives the highest CalcBaseForce. On a tie
    /// the first stack found wins, because the comparison is strict. It returns a new ArmyUnit when
    /// the map is empty or every force is zero.
    /// </summary>
    private GAMECMD.ArmyUnit GetMaxUnit(Hashtable own_soldier_map)
    {
        //每个格子最大带兵量
        uint max_soldier = U3dCmn.GetComOfChar() + U3dCmn.GetAddCom();

        GAMECMD.ArmyUnit result = new GAMECMD.ArmyUnit();
        uint force_max = 0;

        foreach (DictionaryEntry de in own_soldier_map)
        {
            GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)de.Value;

            // No slot can hold more than max_soldier. A stack of 250 with a cap of 100 is scored
            // and returned as 100.
            uint temp_num = (unit.nNum3 > max_soldier) ? max_soldier : unit.nNum3;

            uint temp_force = U3dCmn.CalcBaseForce(unit.nExcelID1, unit.nLevel2, temp_num);
            if (temp_force > force_max)
            {
                force_max = temp_force;
                result = unit;
                // The returned unit carries the capped count, not the whole stack, so callers
                // subtract only what the slot used.
                result.nNum3 = temp_num;
            }
        }
        return result;
    }

    /// <summary>
    /// Converts a slot map, such as the one MaxForce returns, into deploy structs. Each key must be
    /// a boxed int slot index, and stacks with a count of zero are left out.
    /// </summary>
    public GAMECMD.ArmyDeploy[] ArmyUnitToDeploy(Hashtable select_soldier_map)
    {
        List<GAMECMD.ArmyDeploy> temp_list = new List<GAMECMD.ArmyDeploy>();
        int num = 0;
        foreach (DictionaryEntry de in select_soldier_map)
        {
            GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)de.Value;
            if (unit.nNum3 > 0)
            {
                GAMECMD.ArmyDeploy deploy;
                int key = (int)de.Key;
                // The slot index is split into grid coordinates. For example, if MAX_COLUMN were
                // 3, slot 4 would become row 1, column 1.
                deploy.nRow1 = (uint)(key / BattleLogicManager.MAX_COLUMN);
                deploy.nCol2 = (uint)(key % BattleLogicManager.MAX_COLUMN);
                deploy.nExcelID3 = unit.nExcelID1;
                deploy.nLevel4 = unit.nLevel2;
                deploy.nNum5 = unit.nNum3;

                temp_list.Add(deploy);
                num++;
            }
        }
        return temp_list.ToArray();
    }

    /// <summary>
    /// Updates the training icon on each barrack building. The running batch whose nAutoID8 is 4
    /// drives BarrackObj1, and the one whose nAutoID8 is 5 drives BarrackObj2.
    /// </summary>
    public void CheckTrainSoldierPrompt()
    {
        GAMECMD.ArmyTrainingUnit unit1 = GetTrainUnitByBarrack(4);
        GAMECMD.ArmyTrainingUnit unit2 = GetTrainUnitByBarrack(5);
        // GetTrainUnitByBarrack returns a unit with nAutoID8 of 0 when that barrack has no running
        // batch, which takes the branch that hides the icon.
        if (unit1.nAutoID8 > 0)
        {
            BuildingManager.instance.BarrackObj1.GetComponent<CityBuilding>().ShowTrainSoldierIcon(unit1.nExcelID5, unit1.nLevel6, true);
        }
        else
        {
            BuildingManager.instance.BarrackObj1.GetComponent<CityBuilding>().ShowTrainSoldierIcon(1, 1, false);
        }
        if (unit2.nAutoID8 > 0)
        {
            BuildingManager.instance.BarrackObj2.GetComponent<CityBuilding>().ShowTrainSoldierIcon(unit2.nExcelID5, unit2.nLevel6, true);
        }
        else
        {
            BuildingManager.instance.BarrackObj2.GetComponent<CityBuilding>().ShowTrainSoldierIcon(1, 1, false);
        }
    }

    /// <summary>
    /// Returns the first running batch for this auto ID, or a new ArmyTrainingUnit when none
    /// matches. Waiting batches are not searched.
    /// </summary>
    public GAMECMD.ArmyTrainingUnit GetTrainUnitByBarrack(uint auto_id)
    {
        GAMECMD.ArmyTrainingUnit train_unit = new GAMECMD.ArmyTrainingUnit();
        for (int i = 0, j = TrainList.Count; i < j; ++i)
        {
            if (TrainList[i].nAutoID8 == auto_id)
            {
                return TrainList[i];
            }
        }
        return train_unit;
    }
	
	/// <summary>
	/// 玩家阴影数据上传
	/// </summary>
    public void UploadArmyShadow()
    {
		// Carries only the command header. The reply reports the recomputed force values.
		GAMECMD.CTS_GAMECMD_UPLOAD_SHADOW_T send_data = new GAMECMD.CTS_GAMECMD_UPLOAD_SHADOW_T();
        send_data.nCmd1 = 6;
        send_data.nGameCmd2 = 19001;
        TcpMsger.SendLogicData(send_data);
    }
	
	/// <summary>
	/// 玩家阴影数据上传返回
	/// </summary>
    public void UploadArmyShadowRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_UPLOAD_SHADOW_T temp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_UPLOAD_SHADOW_T>(buff);
        if (temp.nRst1 == 0)
        {
			// These two fields are set only here, from a successful reply, and max_force is passed
			// on to the building display.
			max_force = temp.nNewForce2;
			total_force = temp.nNewTotalForce3;
			BuildingManager.instance.RefreshMaxForce(max_force);
        }
    }
	
	
    /// <summary>
    /// Updates troop objects for types 1 to 4 at levels 1 to 5, plus three fixed type-4 keys. Other
    /// registered keys from 100 to 115 keep the inactive state Awake gave them.
    /// </summary>
    public void RefreshTroopObj()
    {
        for (int i = 1; i < 5; ++i)
        {
            for (int j = 1; j < 6; ++j)
            {
                string troop_key = i + "_" + j;
				ShowTroopsAnim(troop_key);
            }
        }
		
		string king_key = "4_105";
		ShowTroopsAnim(king_key);
		king_key = "4_110";
		ShowTroopsAnim(king_key);
		king_key = "4_115";
		ShowTroopsAnim(king_key);
    }

    /// <summary>
    /// Shows the cached troop object only when SoldierMap holds a positive count under the same
    /// key. A missing key or a zero count hides it, and a key with no registered object is skipped.
    /// </summary>
    public void ShowTroopsAnim(string key)
    {
		if(TroopObjMap.Contains(key))
		{
			GameObject obj = (GameObject)TroopObjMap[key];

			if(SoldierMap.Contains(key))
			{
				GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)SoldierMap[key];
				if(unit.nNum3 > 0)
				{
					obj.SetActive(true);
    	            CityTroopItem item = obj.GetComponent<CityTroopItem>();
    	            if (item != null)
    	            {
    	                // The CityTroopItem component is optional on a troop object. When present,
    	                // it receives the current unit.
    	                item.InitialData(unit);
    	            }
				}
				else
				{
					obj.SetActive(false);
				}
			}
			else
			{
				obj.SetActive(false);
			}
		}
    }
	
	/// <summary>
	/// Places the six defense troop objects from DefenseManager's defense_soldier_map, whose keys
	/// are int slot indexes and not type/level strings.
	/// </summary>
	public void RefreshDefenseTroopObj()
	{
		for (int i = 1; i < 3; ++i) 
		{
			for (int j = 1; j < 4; ++j)
			{
				string troop_key = i + "_" + j;
				
				if(DefenseTroopObjMap.Contains(troop_key))
				{
					DefenseObjUnit troop = (DefenseObjUnit)DefenseTroopObjMap[troop_key];
					GameObject obj = troop.TroopObj;
					//先复位
					obj.transform.localPosition = new Vector3(troop.PosX, troop.PosY, obj.transform.localPosition.z);
					
					// Row-major slot index: "1_1" maps to 0, "1_3" to 2, and "2_1" to 3.
					int index = (i-1)*3 + (j-1);
					if(DefenseManager.Instance.defense_soldier_map.Contains(index))
					{
						// At most one position offset applies, chosen by type and level. Type 4 at
						// levels 100–110, for example, moves left 8 and up 16 from the saved base.
						GAMECMD.ArmyUnit unit = (GAMECMD.ArmyUnit)DefenseManager.Instance.defense_soldier_map[index];
						
						//铁骑动画偏移调整
						if(unit.nExcelID1 == 4 && unit.nLevel2 >= 100 && unit.nLevel2 <= 110)
						{
							obj.transform.localPosition += new Vector3(-8, 16, 0);
						}
						else if(unit.nExcelID1 == 4 && unit.nLevel2 > 110 && unit.nLevel2 <= 120)
						{
							obj.transform.localPosition += new Vector3(-12, 20, 0);
						}
						else if(unit.nExcelID1 == 4 && unit.nLevel2 == 5)
						{
							obj.transform.localPosition += new Vector3(2, 5, 0);
						}
						/// 剑士的动画调整
						else if(unit.nExcelID1 == 2 && unit.nLevel2 == 4)
						{
							obj.transform.localPosition += new Vector3(-11, 5, 0);
						}
						else if(unit.nExcelID1 == 2 && unit.nLevel2 == 5)
						{
							obj.transform.localPosition += new Vector3(-11, 0, 0);
						}
						/// 枪兵动画调整
						else if(unit.nExcelID1 == 3 && unit.nLevel2 == 5)
						{
							obj.transform.localPosition += new Vector3(8, 5, 0);
						}
						/// 弩兵动画调整
						else if(unit.nExcelID1 == 1 && unit.nLevel2 == 5)
						{
							obj.transform.localPosition += new Vector3(-2, 2, 0);
						}
						
						// The object is shown for any unit present in the slot, even one that
						// matched none of the offset cases.
						obj.SetActive(true);
						
						CityTroopItem item = obj.GetComponent<CityTroopItem>();
		                if (item != null)
		                {
		                	item.InitialDefenseData(unit);
		                }
					}
					else
					{
						obj.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the army window through ArmyInfoWin's static OpenWindow.
	/// </summary>
	public void OpenArmyWin()
	{
		ArmyInfoWin.OpenWindow();
	}
	
}

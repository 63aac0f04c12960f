/*
 * Keeps the client's copy of the mech training queue and turns each server reply about training,
 * upgrading, cancelling and finishing mechs into queue changes, soldier and item count updates and
 * UI messages. Each request method sends one logic command through TcpMsger, and most also
 * register that command with LoadingManager. The matching result method decodes the raw reply into
 * its fixed header struct and, where the reply carries a trailing array, reads that array from the
 * bytes after the header. Queue entries hold nLeftTime5 as an end time in
 * DataConvert.DateTimeToInt seconds, not as seconds left. Each method that changes the queue ends
 * with CheckProduceMechPrompt, so the building icon follows the first entry.
 */
using UnityEngine;

using GAMECMD;
using CMNCMD;

public class MechManager : MonoBehaviour {

    #region 单件
    /// <summary>
    /// The static constructor creates the shared instance before first access; Instance only
    /// returns it and never creates another.
    /// </summary>
    private static MechManager _instance;
    public static MechManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private MechManager() { }

    static MechManager()
    {
        _instance = new MechManager();
    }
    #endregion
    /// <summary>
    /// Training and upgrade events in arrival order, matched by nEventID1; MechPlantWin builds its
    /// in-progress rows from this list.
    /// </summary>
    public System.Collections.Generic.List<TEHatchArmyUnit> TrainList = new System.Collections.Generic.List<TEHatchArmyUnit>();
    // Use this for initialization
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
    	
    }
    //向服务器请求训练队列
    public void GetTrainMechTE()
    {
        CTS_GAMECMD_GET_HATCH_ARMY_QUEUE_T ctg;
        ctg.nCmd1 = (byte)GAME_CMD_CMD.GAME_CMD_CMD_LOGIC_CMD;
        ctg.nGameCmd2 = (uint)LOGIC_CMD.LOGIC_CMD_CTS_GET_HATCH_ARMY_QUEUE;
        TcpMsger.SendLogicData(ctg);
    }
    //服务器返回训练队列信息
    public void GetTrainMechTERst(byte[] buff)
    {
        STC_GAMECMD_GET_HATCH_ARMY_QUEUE_T stc =
            DataConvert.ByteToStruct<STC_GAMECMD_GET_HATCH_ARMY_QUEUE_T>(buff);

        print(stc.nRst1);

        // On any nonzero result the existing queue is kept unchanged.
        if (stc.nRst1 == 0)
        {
            // The unit array starts right after the fixed-size header, so the bytes from that
            // offset are copied out and nUnitNum2 units are read from them.
            int start = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_HATCH_ARMY_QUEUE_T>();
            int new_len = buff.Length - start;
            byte[] new_buff = new byte[new_len];
            System.Array.Copy(buff, start, new_buff, 0, new_len);

            TEHatchArmyUnit[] arr =
                DataConvert.ByteToStructArray<TEHatchArmyUnit>(new_buff, (int)stc.nUnitNum2);
            
            // The server list replaces the local one completely, so entries added locally before
            // the reload do not survive.
            TrainList.Clear();
            for (int i = 0; i < arr.Length; i++)
            {
                // The server sends seconds left; adding the current time turns that into an end
                // time. For example, 300 left at time 1000 is stored as 1300, which
                // MechTrainingItem.Countdown later counts down against.
                arr[i].nLeftTime5 = arr[i].nLeftTime5 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                TrainList.Add(arr[i]);
            }
            CheckProduceMechPrompt();
        }
    }
    //向服务器请求训练机甲
    public void TrainMech(uint mech_type, uint level, uint num)
    {
        CTS_GAMECMD_HATCH_ARMY_T cta;
        cta.nCmd1 = (byte)GAME_CMD_CMD.GAME_CMD_CMD_LOGIC_CMD;
        cta.nGameCmd2 = (uint)LOGIC_CMD.LOGIC_CMD_CTS_HATCH_ARMY;
        cta.nExcelID3 = mech_type;
        cta.nLevel4 = level;
        cta.nNum5 = num;
        TcpMsger.SendLogicData(cta);
        // The command id is also registered with LoadingManager; the reply is handled in
        // TrainMechRst.
        LoadingManager.instance.AddLoadingCmd((ulong)LOGIC_CMD.LOGIC_CMD_CTS_HATCH_ARMY);
    }
    //服务器返回训练机甲
    public void TrainMechRst(byte[] buff)
    {
        STC_GAMECMD_HATCH_ARMY_T stc =
            DataConvert.ByteToStruct<STC_GAMECMD_HATCH_ARMY_T>(buff);
        // A result of 0 applies the change, -2 opens the VIP window with tip 155, and any other
        // result is ignored without feedback.
        if (stc.nRst1 == 0)
        {
            //当生产时间大于0，将生产事件加入生产队列
            if (stc.nEventID5 > 0)
            {
                TEHatchArmyUnit unit = new TEHatchArmyUnit();
                unit.nEventID1 = stc.nEventID5;
                unit.nExcelID2 = stc.nExcelID2;
                unit.nLevel3 = stc.nLevel3;
                unit.nNum4 = stc.nNum4;
                // For a fresh entry nTime6 is both the total and the time left, so the end time is
                // now plus nTime6 and progress starts at zero.
                unit.nLeftTime5 = stc.nTime6 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                unit.nTotalTime6 = stc.nTime6;
                TrainList.Add(unit);
            }

            // Cost records follow the header as nCostItemUnitNum7 ItemUnit entries, and each one
            // is subtracted from the local item counts.
            int start = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_HATCH_ARMY_T>();
            int new_len = buff.Length - start;
            byte[] new_buff = new byte[new_len];
            System.Array.Copy(buff, start, new_buff, 0, new_len);
            ItemUnit[] arr = DataConvert.ByteToStructArray<ItemUnit>(new_buff, stc.nCostItemUnitNum7);
            //物品消耗
            for (int i = 0; i < arr.Length; i++)
            {
                ItemsManager.instance.SubItem(arr[i].nExcelID1, arr[i].nNum2);
            }
            // Switches the open plant window to its in-progress tab, reaching it by prefab path
            // and method name.
            U3dCmn.SendMessage("Mech/MechPlantWin", "ShowTrainingPanel", null);

            CheckProduceMechPrompt();
        }
        else if (stc.nRst1 == -2) //余额不足
        {
            //提示vip达到多少可以启用机械师
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(155));
        }
        else
        {
        }
    }
    //向服务器请求升级机甲
    public void UpgradeMech(uint mech_type, uint level, uint num)
    {
        CTS_GAMECMD_HATCH_ARMY_UPGRADE_T ctu;
        ctu.nCmd1 = (byte)GAME_CMD_CMD.GAME_CMD_CMD_LOGIC_CMD;
        ctu.nGameCmd2 = (uint)LOGIC_CMD.LOGIC_CMD_CTS_HATCH_ARMY_UPGRADE;
        ctu.nExcelID3 = mech_type;
        ctu.nToLevel4 = level;
        ctu.nNum5 = num;
        TcpMsger.SendLogicData(ctu);
        LoadingManager.instance.AddLoadingCmd((ulong)LOGIC_CMD.LOGIC_CMD_CTS_HATCH_ARMY_UPGRADE);
    }
    //服务器返回升级机甲
    public void UpgradeMechRst(byte[] buff)
    {
        STC_GAMECMD_HATCH_ARMY_UPGRADE_T stc =
            DataConvert.ByteToStruct<STC_GAMECMD_HATCH_ARMY_UPGRADE_T>(buff);
        // Result handling matches TrainMechRst. On success the units at nFromLevel4 are removed at
        // once, even when the reply creates no queue entry.
        if (stc.nRst1 == 0)
        {
            //当生产时间大于0，将生产事件加入生产队列
            if (stc.nEventID6 > 0)
            {
                TEHatchArmyUnit unit = new TEHatchArmyUnit();
                unit.nEventID1 = stc.nEventID6;
                unit.nExcelID2 = stc.nExcelID2;
                // The queued entry records the target level, which the in-progress row uses for
                // its icon and name.
                unit.nLevel3 = stc.nToLevel3;
                unit.nNum4 = stc.nNum5;
                unit.nLeftTime5 = stc.nTime7 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                unit.nTotalTime6 = stc.nTime7;
                TrainList.Add(unit);
            }
            //机甲升级后，旧的机甲消失，升级的数量减少
            SoldierManager.instance.SubSoldier(stc.nExcelID2, stc.nFromLevel4, stc.nNum5);
            // The cost records start after this reply's own header size and are read as
            // nCostItemUnitNum8 ItemUnit entries.
            int start = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_HATCH_ARMY_UPGRADE_T>();
            int new_len = buff.Length - start;
            byte[] new_buff = new byte[new_len];
            System.Array.Copy(buff, start, new_buff, 0, new_len);
            //物品消耗
            ItemUnit[] arr = DataConvert.ByteToStructArray<ItemUnit>(new_buff, (int)stc.nCostItemUnitNum8);
            //物品消耗
            for (int i = 0; i < arr.Length; i++)
            {
                ItemsManager.instance.SubItem(arr[i].nExcelID1, arr[i].nNum2);
            }
            // Closes the upgrade window before switching the plant window to its in-progress tab.
            U3dCmn.SendMessage("Mech/UpgradeMechWin", "DismissPanel", null);
            U3dCmn.SendMessage("Mech/MechPlantWin", "ShowTrainingPanel", null);

            CheckProduceMechPrompt();

        }
        else if (stc.nRst1 == -2) //余额不足
        {
            //提示vip达到多少可以启用机械师
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(155));
        }
        else
        {
        }
        
    }
    //向服务器请求取消训练
    public void CancelTrainMech(ulong event_id)
    {
        CTS_GAMECMD_CANCEL_TE_HATCH_ARMY_T ctc;
        ctc.nCmd1 = (byte)GAME_CMD_CMD.GAME_CMD_CMD_LOGIC_CMD;
        ctc.nGameCmd2 = (uint)LOGIC_CMD.LOGIC_CMD_CTS_CANCEL_TE_HATCH_ARMY;
        ctc.nEventID3 = event_id;
        TcpMsger.SendLogicData(ctc);
        // The reply is handled in CancelTrainMechRst, which removes the entry with the same event
        // id.
        LoadingManager.instance.AddLoadingCmd(( ulong)LOGIC_CMD.LOGIC_CMD_CTS_CANCEL_TE_HATCH_ARMY);
    }
    //服务器返回取消训练
    public void CancelTrainMechRst(byte[] buff)
    {
        STC_GAMECMD_CANCEL_TE_HATCH_ARMY_T stc =
            DataConvert.ByteToStruct<STC_GAMECMD_CANCEL_TE_HATCH_ARMY_T>(buff);
        if (stc.nRst1 == 0)
        {
            // An unknown event id leaves the list unchanged.
            DeleteFromTrainList(stc.nEventID2);
            // Only when nType3 is 2 are nNum6 units at nFromLevel5 given back to the soldier
            // counts; for other types only the queue entry is removed.
            if (stc.nType3 == 2)
            {
                SoldierManager.instance.AddSoldier(stc.nExcelID4, stc.nFromLevel5, stc.nNum6);
            }
            // The plant window rebuilds its rows from TrainList, so the removal above has to
            // happen first.
            U3dCmn.SendMessage("Mech/MechPlantWin", "RefreshData", null);

            CheckProduceMechPrompt();
        }
    }
    //服务器返回机甲完成训练
    public void FinishTrainMech(byte[] buff)
    {
        // No result code is checked; each completion notice removes its entry and adds nNum4 units
        // of the given type and level.
        STC_GAMECMD_TE_HATCH_ARMY_T stc =
            DataConvert.ByteToStruct<STC_GAMECMD_TE_HATCH_ARMY_T>(buff);
        
        DeleteFromTrainList(stc.nEventID1);

        SoldierManager.instance.AddSoldier(stc.nExcelID2, stc.nLevel3, stc.nNum4);
        U3dCmn.SendMessage("Mech/MechPlantWin", "RefreshData", null);

        //在聊天框弹出提示
        string mech_name = U3dCmn.GetSoldierDescFromMb((int)stc.nExcelID2, (int)stc.nLevel3).Name;
        // Tip 242 is a format string whose first argument is the mech name from the soldier table.
        U3dCmn.ShowPromptWindow(true,
            string.Format(U3dCmn.GetWarnErrTipFromMB(242),mech_name));
        
        CheckProduceMechPrompt();

        SoldierManager.instance.UploadArmyShadow();
    }

    //从训练队列中删除训练单位
    private void DeleteFromTrainList(ulong event_id)
    {
        // Removes at most the first entry with a matching event id; a missing id does nothing.
        int sel_idx = -1;
        for (int i = 0; i < TrainList.Count; i++)
        {
            if (event_id == TrainList[i].nEventID1)
            {
                sel_idx = i;
                break;
            }
        }
        if (sel_idx != -1)
        {
            TrainList.RemoveAt(sel_idx);
        }
    }
    //加急机甲训练完成
    public void AccTrainRst(ulong event_id, uint time)
    {
        // Subtracts the granted seconds from the stored end time; for example, an end time of 1300
        // with 120 seconds granted becomes 1180. An unknown event id changes nothing, but the
        // window is still refreshed.
        for (int i = 0; i < TrainList.Count; i++)
        {
            if (event_id == TrainList[i].nEventID1)
            {
                // The entry is copied out, changed and written back, because a struct element read
                // through the list indexer is a copy.
                TEHatchArmyUnit tmp = TrainList[i];
                tmp.nLeftTime5 -= time;
                //同步本地时间 需要此方法
                TrainList[i] = tmp;
                break;
            }
        }
        U3dCmn.SendMessage("Mech/MechPlantWin", "RefreshData", null);
    }
    //检测是否有机甲正在训练
    public void CheckProduceMechPrompt()
    {
        // The icon shows the type and level of the first queued entry only; with an empty queue it
        // is hidden, and 1 and 1 are passed with false.
        if (TrainList.Count > 0)
        {
            BuildingManager.instance.MechPlant.GetComponent<CityBuilding>().ShowProduceMechIcon(
            TrainList[0].nExcelID2, TrainList[0].nLevel3, true);
        }
        else
        {
            BuildingManager.instance.MechPlant.GetComponent<CityBuilding>().ShowProduceMechIcon(
            1, 1, false);
        }
    }
}

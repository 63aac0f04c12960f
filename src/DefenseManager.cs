/*
 * Holds the city wall garrison on the client and exchanges it with the server. Each request method
 * builds a command struct, sends it through TcpMsger and registers a loading entry; the matching
 * Rst method takes the raw reply bytes, decodes them and updates state. defense_soldier_map keeps
 * the garrison the server last confirmed, and select_soldier_map keeps the edited selection that
 * SaveDefense sends. A successful save copies the selection into the confirmed map. Flags set by
 * OpenDefenseWin and GetDefenseData tell the next wall reply which window to open.
 */
using System.Collections;
using UnityEngine;

public class DefenseManager : MonoBehaviour 
{
    /// <summary>
    /// Keyed by row * 3 + column, with an ArmyUnit for each slot.
    /// </summary>
    public Hashtable defense_soldier_map = new Hashtable();
    public Hashtable select_soldier_map = new Hashtable();

    /// <summary>
    /// Filled from the wall reply and from the auto-assist reply.
    /// </summary>
    public byte auto_accept_assist = 0;
    private bool open_defense_win = false;
    private bool show_march_ui = false;

    private static DefenseManager _instance;
    private DefenseManager() { }
    static DefenseManager()
    {
        // The single instance is made here with new, not found on a GameObject.
        _instance = new DefenseManager();
    }

    public static DefenseManager Instance
    {
        get { return _instance; }
    }

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    //打开防御界面
    public void OpenDefenseWin()
    {
        // Consumed by GetDefenseDataRst, which opens ArmyInfoWin once the data arrives. False here
        // means no march detail window.
        open_defense_win = true;
        GetDefenseData(false);
    }

    //发送打开驻防界面
    public void GetDefenseData(bool march_detail)
    {
        // The reply does not clear this flag, so it keeps its value until the next GetDefenseData
        // call.
        show_march_ui = march_detail;
        GAMECMD.CTS_GAMECMD_GET_WALL_T req = new GAMECMD.CTS_GAMECMD_GET_WALL_T();
        req.nCmd1 = 6;
        req.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_WALL;

        TcpMsger.SendLogicData(req);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_WALL);
    }

    //接收打开驻防信息
    public void GetDefenseDataRst(byte[] buff)
    {
        // The reply is a fixed header followed by nNum4 ArmyDeploy records. The header's size is
        // measured and the bytes after it are copied out for the array decode.
        GAMECMD.STC_GAMECMD_GET_WALL_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_WALL_T>(buff);

        if (data.nRst1 == TcpProto.EC_SUCCESS)
        {
            auto_accept_assist = data.bAutoUseAssist3;
            int strut_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_WALL_T>();
            int remain_size = buff.Length - strut_size;
            byte[] remain_buff = new byte[remain_size];

            System.Array.Copy(buff, strut_size, remain_buff, 0, remain_size);
            GAMECMD.ArmyDeploy[] arr_army_depoy = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(remain_buff, data.nNum4);
            // Both maps are rebuilt from the same units, so the selection starts equal to the
            // confirmed garrison.
            select_soldier_map.Clear();
            defense_soldier_map.Clear();

            for (int i = 0, max = arr_army_depoy.Length; i < max; i++)
            {
                GAMECMD.ArmyUnit unit;
                unit = new GAMECMD.ArmyUnit();

                unit.nExcelID1 = arr_army_depoy[i].nExcelID3;
                unit.nLevel2 = arr_army_depoy[i].nLevel4;
                unit.nNum3 = arr_army_depoy[i].nNum5;

                // For example, row 2 and column 1 give key 7. Hashtable.Add throws if two records
                // produce the same key.
                int index = (int)(arr_army_depoy[i].nRow1 * 3 + arr_army_depoy[i].nCol2);

                defense_soldier_map.Add(index, unit);
                select_soldier_map.Add(index, unit);
            }

            SoldierManager.instance.RefreshDefenseTroopObj();
        }

        // This runs whether or not the reply succeeded.
        if (open_defense_win)
        {
            ArmyInfoWin.OpenWindow();
            open_defense_win = false;
        }

        if (show_march_ui)
        {
            MarchDetailWin.combat_type = 200;
            // Built from defense_soldier_map, which still holds the previous data if the reply
            // failed.
            GAMECMD.ArmyDeploy[] arr_army_depoy = SoldierManager.instance.ArmyUnitToDeploy(Instance.defense_soldier_map);

            GameObject ui = MarchDetailWin.OpenWindow();
            if (ui != null)
            {
                ui.GetComponent<MarchDetailWin>().InitialData(arr_army_depoy);
            }
        }
    }

    //撤回防御
    public void RecallDefense()
    {
        // Recalling means saving an empty selection.
        select_soldier_map.Clear();
        SaveDefense();
    }

    //驻防队伍
    public void SaveDefense()
    {
        // The payload comes from the edited selection, not from the confirmed map.
        GAMECMD.ArmyDeploy[] arr_army_depoy = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);

        GAMECMD.CTS_GAMECMD_CONFIG_WALL_T req = new GAMECMD.CTS_GAMECMD_CONFIG_WALL_T();

        req.nCmd1 = 6;
        req.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_CONFIG_WALL;
        req.bAutoSupply3 = 0;

        byte[] buff = DataConvert.StructArrayToByte(arr_army_depoy);
        // nSize4 is the byte length of the serialized deploy array, not the record count.
        req.nSize4 = buff.Length;
        req.nArmyData5 = buff;

        TcpMsger.SendLogicData(req);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_CONFIG_WALL);
    }

    //驻防队伍回调
    public void SaveDefenseRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CONFIG_WALL_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CONFIG_WALL_T>(buff);

        if (data.nRst1 == TcpProto.EC_SUCCESS)
        {
            // Clone makes a new table with the same entries, so later edits that add or remove
            // selection keys leave the confirmed map unchanged.
            defense_soldier_map = (Hashtable)select_soldier_map.Clone();

            // Open windows are reached by path and re-initialised. Any window that is absent is
            // simply skipped by name.
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData", null);
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData", null);
            U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(460));
            SoldierManager.instance.RefreshDefenseTroopObj();
        }
        else if (data.nRst1 == -4)       //请求兵种已过期, 更新兵种
        {
            // The selection is not applied and the confirmed map stays as it was. Other failure
            // codes do nothing.
            SoldierManager.instance.GetSoldierInfo();
        }
    }

    //设置驻防协助自动响应
    public void SetAutoAcceptAssist(byte accept)
    {
        // The local auto_accept_assist value changes only when SetAutoAcceptAssistRst sees
        // success.
        GAMECMD.CTS_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T req = new GAMECMD.CTS_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T();

        req.nCmd1 = 6;
        req.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST;
        req.bAutoAssist3 = accept;

        TcpMsger.SendLogicData(req);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST);
    }

    //设置驻防协助自动响应回调
    public void SetAutoAcceptAssistRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T data =
            DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ASSIST_DEFENDER_SET_AUTO_ASSIST_T>(buff);

        if (data.nRst1 == TcpProto.EC_SUCCESS)
        {
            auto_accept_assist = data.bAutoAssist2;
            // Lets an open CityWallWin redraw with the new value.
            U3dCmn.SendMessage("CityWall/CityWallWin", "RefreshData", null);
        }
    }
}

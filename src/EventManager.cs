/*
 * Singleton that sends event requests to the server and handles their replies. Each reply starts
 * with a fixed-size header struct followed by an array of records. A handler copies the bytes
 * after the header and converts them using the count in the header. The status reply refills
 * EventStatusMap, keyed by excel ID. The start_game flag set by the request decides whether that
 * reply opens EventWin or refreshes one that is already open. The lookup methods scan the config
 * lists for rows of the selected server.
 */
using UnityEngine;
using System.Collections;

public class EventManager : MonoBehaviour {
    public enum SERVER_EVENT_TYPE { CHAMPIONSHIP = (int)CMNCMD.SERVER_EVENT_TYPE.CAMPAIGNSHIP }
    /// <summary>
    /// Maps nExcelID1 to ActivityStatus for the last successful status reply. The map is cleared
    /// and refilled on each such reply and read through GetEventStatus.
    /// </summary>
    public Hashtable EventStatusMap = new Hashtable();			// 单条数据
    private static EventManager _instance = null;

    //成就状态记录(用以显示的成就界面)
    public GAMECMD.ActivityChampion[] winner_array = null;
    /// <summary>
    /// Written by every GetEventStatusArray call and read when a reply arrives. A second request
    /// sent before the first reply changes how both replies are handled.
    /// </summary>
    public bool start_game = false;

    private EventManager()
    {}

    static EventManager()
    {
        _instance = new EventManager();
    }

    public static EventManager Instance
    {
        get
        {
            return _instance;
        }
    }

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}

    //--------------报文   start-------------
    // 领取首冲豪礼钻石及奖励
    public void FirstBuyRst(byte[] buff)
    {
        // The reply is a header followed by nItemUnitNum2 ItemUnit records. For example, with a
        // 12-byte header and a 36-byte buffer, bytes 12 to 35 are copied and converted.
        GAMECMD.STC_GAMECMD_FIRST_RECHARGE_AWARD_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FIRST_RECHARGE_AWARD_T>(buff);
        int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_FIRST_RECHARGE_AWARD_T>();
        int return_length = buff.Length - size;
        byte[] buff_copy = new byte[return_length];
        System.Array.Copy(buff, size, buff_copy, 0, return_length);
        GAMECMD.ItemUnit[] Items = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(buff_copy, (int)data.nItemUnitNum2);
        ItemsManager.instance.AddItemArray(Items);
        // The items go into the inventory before the reward window is shown, and the diamond
        // amount comes from the header.
        string reward_str = QuestManager.Instance.GetRewardDiamondStr(Items, (uint)data.nAwardDiamond1);
        QuestManager.Instance.ShowRewardWin(reward_str, false);
    }

    // 领取累计充值钻石及奖励
    public void TotalBuyRst(byte[] buff)
    {
        // Same layout as FirstBuyRst, but the count and diamonds are in nItemUnitNum3 and
        // nAwardDiamond2.
        GAMECMD.STC_GAMECMD_TOTAL_RECHARGE_AWARD_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_TOTAL_RECHARGE_AWARD_T>(buff);
        int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_TOTAL_RECHARGE_AWARD_T>();
        int return_length = buff.Length - size;
        byte[] buff_copy = new byte[return_length];
        System.Array.Copy(buff, size, buff_copy, 0, return_length);
        GAMECMD.ItemUnit[] Items = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(buff_copy, (int)data.nItemUnitNum3);
        ItemsManager.instance.AddItemArray(Items);
        string reward_str = QuestManager.Instance.GetRewardDiamondStr(Items, (uint)data.nAwardDiamond2);
        QuestManager.Instance.ShowRewardWin(reward_str, false);
    }

    //获取活动状态
    public void GetEventStatusArray(bool StartGame)
    {
        GAMECMD.CTS_GAMECMD_ACTIVITY_GET_STATUS_T data;
        data.nCmd1 = (byte)CMNCMD.CMD_ENUM.CMD_GAME;
        data.nGameCmd2 = (ushort)GAMECMD.GAME_CMD_TYPE.GC_ACTIVITY_GET_STATUS;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_ACTIVITY_GET_STATUS_T>(data);
        // Registers the command id with LoadingManager when the request is sent.
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_CMD_TYPE.GC_ACTIVITY_GET_STATUS);

        // Stored after sending and used by GetEventStatusArrayRst to choose between opening the
        // list and refreshing it.
        start_game = StartGame;
    }

    public void GetEventStatusArrayRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ACTIVITY_GET_STATUS_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ACTIVITY_GET_STATUS_T>(buff);
        // When nRst1 is nonzero, nothing is changed and the map keeps its previous entries.
        if (data.nRst1 == 0) {
            int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_ACTIVITY_GET_STATUS_T>();
            int return_length = buff.Length - size;
            byte[] buff_copy = new byte[return_length];
            System.Array.Copy(buff, size, buff_copy, 0, return_length);
            GAMECMD.ActivityStatus[] event_infos = DataConvert.ByteToStructArray<GAMECMD.ActivityStatus>(buff_copy, (int)data.nNum2);
            EventStatusMap.Clear();
            
            // At game start, the list opens only if at least one event has time left and its
            // client config has IsOpen equal to 1.
            if(start_game) {
                bool show_event = false;
                for (int i = 0, maxi = event_infos.Length; i < maxi; i++) {
                    // Hashtable.Add throws if one reply contains the same nExcelID1 twice.
                    EventStatusMap.Add(event_infos[i].nExcelID1, event_infos[i]);
                    if(event_infos[i].nLeftTime3 > 0) {
                        if(GetClientEventInfo(event_infos[i].nExcelID1).IsOpen == 1) {
                            show_event = true;
                        }
                    }
                }
                if(show_event) {
                    // Creates the window directly rather than through EventWin.OpenWindow, which
                    // would send another status request, and fills it from the map just built.
                    GameObject widget = U3dCmn.GetObjFromPrefab("Event/EventWin");
                    if (widget != null) {
                        widget.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
                        widget.GetComponent<EventWin>().InitialData();
                    }
                }
            }
            else {
                for (int i = 0, maxi = event_infos.Length; i < maxi; i++) {
                    EventStatusMap.Add(event_infos[i].nExcelID1, event_infos[i]);
                }
                // Sends InitialData by name to the EventWin path, so an open list rebuilds from
                // the refreshed map.
                U3dCmn.SendMessage("Event/EventWin", "InitialData", null);
            }
        }
    }

    // 获取胜利者数组

    //1<:excel_id>取得该ID事件前几名
    public void GetEventWinner(uint excel_id)
    {
        // Requests the leaders for one event. The reply is handled by GetEventWinnerRst.
        GAMECMD.CTS_GAMECMD_ACTIVITY_GET_CHAMPION_T data;
        data.nCmd1 = (byte)CMNCMD.CMD_ENUM.CMD_GAME;
        data.nGameCmd2 = (ushort)GAMECMD.GAME_CMD_TYPE.GC_ACTIVITY_GET_CHAMPION;
        data.nExcelID3 = excel_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_ACTIVITY_GET_CHAMPION_T>(data);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_CMD_TYPE.GC_ACTIVITY_GET_CHAMPION);
    }

    public void GetEventWinnerRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ACTIVITY_GET_CHAMPION_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ACTIVITY_GET_CHAMPION_T>(buff);
        if (data.nRst1 == 0) {
            int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_ACTIVITY_GET_CHAMPION_T>();
            int return_length = buff.Length - size;
            byte[] buff_copy = new byte[return_length];
            System.Array.Copy(buff, size, buff_copy, 0, return_length);
            // Replaces winner_array with nNum3 records and tells the achievement window to redraw.
            winner_array = DataConvert.ByteToStructArray<GAMECMD.ActivityChampion>(buff_copy, (int)data.nNum3);
            U3dCmn.SendMessage("Event/AchievementWin", "RefreshWinnerData", null);
        }
    }
    //--------------报文   end-------------

    public GAMECMD.ActivityStatus GetEventStatus(uint excel_id)
    {
        // Returns a default-constructed status when the ID is missing. EventWin treats a zero
        // nExcelID1 as missing, and a zero nLeftTime3 sorts as having no time left.
        GAMECMD.ActivityStatus temp = new GAMECMD.ActivityStatus();
        if (EventStatusMap.Contains(excel_id)) {
            temp = (GAMECMD.ActivityStatus)EventStatusMap[excel_id];
        }
        return temp;
    }

    /// <summary>
    /// Linear scan in which the first row matching both the selected server and the excel ID wins.
    /// If none matches, a new ServerEventInfo is returned, and UniversalEventWin checks its
    /// RewardStr for empty or null.
    /// </summary>
    public ServerEventInfo GetServerEventInfo(uint excel_id)
    {
        ServerEventInfo temp = new ServerEventInfo();
        for(int i = 0, maxi = CommonMB.ServerEventInfo_List.Count; i < maxi; i++) {
            ServerEventInfo event_info = CommonMB.ServerEventInfo_List[i];
            if(event_info.ServerID == CommonData.select_server.ServerID && event_info.ExcelID == excel_id) {
                temp = event_info;
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Same scan over the client list. If nothing matches, a new EventInfo is returned.
    /// </summary>
    public EventInfo GetClientEventInfo(uint excel_id)
    {
        EventInfo temp = new EventInfo();
        for(int i = 0, maxi = CommonMB.EventInfo_List.Count; i < maxi; i++) {
            EventInfo event_info = CommonMB.EventInfo_List[i];
            if(event_info.ServerID == CommonData.select_server.ServerID && event_info.ExcelID == excel_id) {
                temp = event_info;
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the first Eventtype 1 row for the selected server. EventWin.InitialData sorts this
    /// list in place, so that sort decides which row is first when several match.
    /// </summary>
    public EventInfo GetClientFirstRechargeEventInfo()
    {
        EventInfo temp = new EventInfo();
        for(int i = 0, maxi = CommonMB.EventInfo_List.Count; i < maxi; i++) {
            EventInfo event_info = CommonMB.EventInfo_List[i];
            if(event_info.ServerID == CommonData.select_server.ServerID && event_info.Eventtype == 1) {
                temp = event_info;
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Same as above, but for Eventtype 2.
    /// </summary>
    public EventInfo GetClientTotalRechargeEventInfo()
    {
        EventInfo temp = new EventInfo();
        for(int i = 0, maxi = CommonMB.EventInfo_List.Count; i < maxi; i++) {
            EventInfo event_info = CommonMB.EventInfo_List[i];
            if(event_info.ServerID == CommonData.select_server.ServerID && event_info.Eventtype == 2) {
                temp = event_info;
                break;
            }
        }
        return temp;
    }
}

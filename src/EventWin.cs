/*
 * Window listing the current events. OpenWindow creates it and requests statuses. The status reply
 * calls InitialData, which sorts the shared config list and filters it by server, open flag,
 * recharge state and server status. It then adds one EventItem row for each event that passes.
 * Countdowns in those rows later re-request statuses, which runs InitialData again.
 */
using UnityEngine;

public class EventWin : MonoBehaviour {
    public UIDraggablePanel event_panel;
    public UIGrid event_grid;
    public GameObject event_item;

    /// <summary>
    /// Scales the window for iPhone or iPad. Other devices keep the prefab scale.
    /// </summary>
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        } else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
    }

    // Use this for initialization
    void Start () {}

    public static GameObject OpenWindow()
    {
        GameObject widget = U3dCmn.GetObjFromPrefab("Event/EventWin");
        if (widget != null) {
            widget.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            // The list is not filled here. It fills when GetEventStatusArrayRst receives the
            // reply.
            EventManager.Instance.GetEventStatusArray(false);
        }
        return widget;
    }

    private void DismissPanel()
    {
        // Returns the depth taken through GetDepth, using the window's z position.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData()
    {
        // Old rows are removed first because InitialData runs again on each status refresh.
        U3dCmn.DeleteChildObj(event_grid.gameObject);
        int index = 0;
        // Sorts CommonMB.EventInfo_List in place, so the shared list keeps this order for every
        // other reader.
        CommonMB.EventInfo_List.Sort(SortEvent);
        for(int i = 0, maxi = CommonMB.EventInfo_List.Count; i < maxi; i++) {
            EventInfo event_info = CommonMB.EventInfo_List[i];
            if (CheckEventEnable(event_info)) {
                GAMECMD.ActivityStatus event_status = EventManager.Instance.GetEventStatus(event_info.ExcelID);
                // Rows with no server status are skipped, except those with ExcelID 0, which are
                // shown with a default status.
                if(event_status.nExcelID1 == 0 && event_info.ExcelID != 0) {
                    continue;
                }
                else {
                    // Events still waiting more than 24 hours (86400 s) are hidden. For example,
                    // nStatus2 2 with nLeftTime3 90000 is skipped. Ended events with over 48 hours
                    // (172800 s) left are hidden unless they are type 6.
                    if(event_status.nStatus2 == 2 && event_status.nLeftTime3 > 24 * 3600) {
                        continue;
                    }
                    else if(event_status.nStatus2 == 3 && event_info.Eventtype != 6 && event_status.nLeftTime3 > 48 * 3600) {
                        continue;
                    }

                    // These types stay listed after they end (nStatus2 3), and all other types are
                    // dropped once ended.
                    if(event_info.Eventtype == 6 || event_info.Eventtype == 3
                        || event_info.Eventtype == 8 || event_info.Eventtype == 4
                        || event_info.Eventtype == 11 || event_info.Eventtype == 12
                        || event_info.Eventtype == 9) {
                        // 成就，登塔、魔晶宝藏、远征、巨龙坠落、战灵归来、帝国崛起
                        GameObject child = NGUITools.AddChild(event_grid.gameObject, event_item);
                        // Zero-padded names (item00, item01 and so on) keep the list order when
                        // compared as text, up to item99.
                        child.name = string.Format("item{0:D2}", index);
                        child.GetComponent<EventItem>().InitialData(event_info, event_status);
                        index++;
                    }
                    else {
                        if(event_status.nStatus2 != 3) {
                            GameObject child = NGUITools.AddChild(event_grid.gameObject, event_item);
                            child.name = string.Format("item{0:D2}", index);
                            child.GetComponent<EventItem>().InitialData(event_info, event_status);
                            index++;
                        }
                    }
                }
            }
        }

        // Lays out the new children and then resets the scroll position.
        event_grid.Reposition();
        event_panel.ResetPosition();
    }

    /// <summary>
    /// Returns false for another server's rows or when IsOpen is not 1. First recharge (type 1)
    /// shows only while TotalDiamond is 0 or less. Total recharge (type 2) needs a positive
    /// TotalDiamond below the current tier's TotalGems. For example, 500 diamonds against a tier of
    /// 500 hides it, and against 1000 shows it.
    /// </summary>
    public bool CheckEventEnable(EventInfo event_info)
    {
        bool is_open = true;
        if (event_info.ServerID != CommonData.select_server.ServerID) {
            is_open = false;
            return is_open;
        }

        if (event_info.IsOpen != 1) {
            is_open = false;
            return is_open;
        }

        if (event_info.Eventtype == 1) {
            if (CommonData.player_online_info.TotalDiamond > 0) {
                is_open = false;
                return is_open;
            }
        }
        else if (event_info.Eventtype == 2) {
            if (CommonData.player_online_info.TotalDiamond <= 0) {
                is_open = false;
                return is_open;
            }
            else {
                TotalBuyReward total_buy_reward_info = U3dCmn.GetTotalBuyInfo((int)CommonData.player_online_info.TotalDiamond);
                if (total_buy_reward_info.TotalGems <= (long)CommonData.player_online_info.TotalDiamond) {
                    is_open = false;
                    return is_open;
                }
            }
        }

        return is_open;
    }

    /// <summary>
    /// Puts first and total recharge events ahead of all others. Next come events with time left
    /// ahead of those without. Among events with time left, status 1 comes first. Remaining ties go
    /// to the higher ID. Two recharge events fall through to the later rules, and equal IDs return
    /// 0.
    /// </summary>
    public int SortEvent(EventInfo info1, EventInfo info2)
    {
        int compare_value = 0;
        GAMECMD.ActivityStatus info1_status = EventManager.Instance.GetEventStatus(info1.ExcelID);
        GAMECMD.ActivityStatus info2_status = EventManager.Instance.GetEventStatus(info2.ExcelID);

        //优先新用户绑定排序
        if (info1.Eventtype == (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_FIRST_BUY
            || info1.Eventtype == (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_TOTAL_BUY) {
            if (info2.Eventtype != (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_FIRST_BUY
                && info2.Eventtype != (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_TOTAL_BUY) {
                compare_value = -1;
                return compare_value;
            }
        }
        if (info2.Eventtype == (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_FIRST_BUY
            || info2.Eventtype == (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_TOTAL_BUY) {
            if (info1.Eventtype != (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_FIRST_BUY
                && info1.Eventtype != (int)CMNCMD.EVENT_TYPE.EVENT_TYPE_TOTAL_BUY) {
                compare_value = 1;
                return compare_value;
            }
        }

        if (info1_status.nLeftTime3 > 0 && info2_status.nLeftTime3 == 0) {
            compare_value = -1;
        }
        else if (info1_status.nLeftTime3 == 0 && info2_status.nLeftTime3 > 0) {
            compare_value = 1;
        }
        else if(info1_status.nLeftTime3 > 0 && info2_status.nLeftTime3 > 0) {
            // 进行中的 > 等待中的
            if(info1_status.nStatus2 == 1 && info2_status.nStatus2 != 1) {
                compare_value = -1;
            }
            else if(info1_status.nStatus2 != 1 && info2_status.nStatus2 == 1) {
                compare_value = 1;
            }
            // 相同状态的按客户端数据ID排序
            else if(info1.ID > info2.ID) {
                compare_value = -1;
            }
            else if(info1.ID < info2.ID) {
                compare_value = 1;
            }
        }
        // 按客户端数据ID排序
        else if(info1.ID > info2.ID) {
            compare_value = -1;
        }
        else if(info1.ID < info2.ID) {
            compare_value = 1;
        }

        return compare_value;
    }
}

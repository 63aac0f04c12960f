/*
 * Lists the teams for the chosen stage five to a page. OpenWindow builds the prefab and at once
 * requests the team list, hiding the list until InitialData fills it from BTManager. InitialData
 * shows the stage's target force and copies either all teams or only joinable (status 0) teams,
 * depending on the checkbox. It then clamps the page, fills the row pool and writes "page/pages".
 * Next and previous page reuse the filtered copy without a new request.
 */
using UnityEngine;

public class BTTeamListWin : MonoBehaviour {
    public const string WindowDir = "BT/BTTeamListWin";

    public static int item_num_max = 5;
    
    public GameObject team_obj;
    public UIGrid team_grid;
    public UIDraggablePanel team_panel;
    public GameObject team_item;

    public UILabel page_num;

    public UILabel target_force_label;
    public UICheckbox show_all_tab;

    public uint stage;

    /// <summary>
    /// The page number is static, so it is shared by every instance; Start sets it back to 1.
    /// </summary>
    public static int now_page_num;
    
    private GameObject[] item_array = new GameObject[item_num_max];

    /// <summary>
    /// The filtered copy that paging reads from; it is rebuilt on every InitialData call.
    /// </summary>
    private System.Collections.Generic.List<GAMECMD.BuriedTreasureList> team_list = new System.Collections.Generic.List<GAMECMD.BuriedTreasureList>();

    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start() {
        for (int i = 0; i < item_num_max; i++) {
            GameObject item = NGUITools.AddChild(team_grid.gameObject, team_item);
            item.name = string.Format("item{0:D2}", i);
            item.SetActive(false);
            item_array[i] = item;
        }
        team_grid.Reposition();
        now_page_num = 1;
    }

    void Update() {
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("BT/BTTeamListWin");
        if (obj != null) {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            obj.GetComponent<BTTeamListWin>().GetBTTeamListData();
        }
        return obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void GetBTTeamListData() {
        team_obj.gameObject.SetActive(false);
        BTManager.instance.ReqTeamList();
    }

    public void InitialData() {

        uint total_force = 0;

        for (int i = 0; i < item_num_max; i++) {
            
            BTMBInfo temp_info = U3dCmn.GetBTLevelInfoFromMb(BTManager.instance.now_stage, (uint)(i + 1));
            
            total_force += (uint)U3dCmn.GetBTLevelForce(temp_info);
        }

        target_force_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(325), U3dCmn.GetNumStr(total_force));

        

        // The checkbox is read only here, so FilterTeam must request the data again for a change
        // to take effect.
        if (show_all_tab.isChecked) {
            team_list.Clear();
            for (int i = 0; i < BTManager.instance.team_list.Count; i++) {
                GAMECMD.BuriedTreasureList member = BTManager.instance.team_list[i];
                team_list.Add(member);
            }
        }
        else {
            team_list.Clear();
            for (int i = 0; i < BTManager.instance.team_list.Count; i++) {
                GAMECMD.BuriedTreasureList member = BTManager.instance.team_list[i];
                if (member.nStatus3 == 0) {
                    team_list.Add(member);
                }
            }
        }

        team_obj.gameObject.SetActive(true);

        // The page is clamped after filtering. For example, page 3 with 7 teams becomes page 2.
        if (now_page_num > GetPageNum(team_list.Count)) {
            now_page_num = GetPageNum(team_list.Count);
        }

        int all_num = team_list.Count;
        // Page 2 with 7 teams gives the range 5–7: rows 0–1 are filled and rows 2–4 are hidden.
        int start_num = (now_page_num - 1) * item_num_max;
        int end_num = start_num + item_num_max > all_num ? all_num : start_num + item_num_max;

        int item_count = 0;
        for (int i = start_num; i < end_num; i++) {
            
            GAMECMD.BuriedTreasureList member = team_list[i];
            
            item_array[item_count].SetActive(true);
            item_array[item_count].GetComponent<BTTeamItem>().InitialData(member);

            item_count++;
        }

        for (int i = item_count; i < item_num_max; i++) {
            item_array[i].SetActive(false);
        }

        team_grid.Reposition();
        team_panel.ResetPosition();

        page_num.text = now_page_num + "/" + GetPageNum(team_list.Count);
    }

    /// <summary>
    /// Paging redraws from the teams already held and asks the server for nothing.
    /// </summary>
    void NextPage() {
        if (now_page_num < GetPageNum(team_list.Count)) {
            now_page_num++;
            InitialData();
        }
    }
    void PrevPage() {
        if (now_page_num > 1) {
            now_page_num--;
            InitialData();
        }
    }
    /// <summary>
    /// The page count rounds up and is never below 1: 0 teams gives 1 page, 5 teams gives 1 and 6
    /// teams gives 2.
    /// </summary>
    int GetPageNum(int num) {
        int pageNum = 1;
        if (num > 0) {
            pageNum = (num - 1) / item_num_max + 1;
        }
        return pageNum;
    }
    public void CreateTeam()
    {
        BTManager.instance.CreateTeam();
    }

    public void FilterTeam() {
        BTManager.instance.ReqTeamList();
    }

    public void OpenLootWin()
    {
        GameObject win = BTLootInfoWin.OpenWindow();
        if (win != null) {
            win.GetComponent<BTLootInfoWin>().InitialData(BTManager.instance.now_stage);
        }
    }
}

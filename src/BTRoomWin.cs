/*
 * Runs the waiting room of a treasure team before a battle starts. OpenWindow builds the prefab
 * and calls Initial, which first creates a fixed pool of member rows and then fills them from
 * BTManager's member list. Initial also sets up the creator-only start button and the stage's
 * target force. InitialData can be called again to refresh rows, and each call restarts a
 * one-second countdown to the team's deadline. Quitting goes through a confirm popup. StartBTRst
 * closes this window and the deploy window and then opens the battle window.
 */
using UnityEngine;
using System.Collections;
using System;

public class BTRoomWin : MonoBehaviour {
    public const string WindowDir = "BT/BTRoomWin";

    /// <summary>
    /// The row array is sized from this value when the window is created, so changing it later does
    /// not resize an existing window's array.
    /// </summary>
    public static int item_num_max =5;
    
    public GameObject member_obj;
    public UIGrid member_grid;
    public UIDraggablePanel member_panel;
    public GameObject member_item;

    public UILabel target_force_label;

    public GameObject quit_btn;
    public GameObject start_btn;

    public UILabel countdown_label;
    

    public uint stage;
    
    private GameObject[] item_array = new GameObject[item_num_max];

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
    }

    void Update() {
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("BT/BTRoomWin");
        if (obj != null) {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            BTRoomWin comp = obj.GetComponent<BTRoomWin>();

            // Initial runs InitialItem before InitialData because InitialData indexes item_array,
            // which is empty until the pool is built.
            comp.Initial();
        }
        return obj;
    }

    public void Initial() {
        InitialItem();
        InitialData();
    }
    
    public void InitialItem() {
        for (int i = 0; i < item_num_max; i++) {
            GameObject item = NGUITools.AddChild(member_grid.gameObject, member_item);
            item.name = string.Format("item{0:D2}", i);
            item.SetActive(false);
            item_array[i] = item;
        }

        // Only the team creator sees the start button. Everyone else has it hidden and the quit
        // button moved to (0, -125, 0).
        if (BTManager.instance.bt_status.nCreatorID10 == CommonData.player_online_info.AccountID) {
            
            start_btn.SetActive(true);
        }
        else {
            quit_btn.transform.localPosition = new Vector3(0, -125, 0);
            start_btn.SetActive(false);
        }

        uint total_force = 0;

        // The target force sums levels 1 to 5 of the current stage from the BT level data.
        for (int i = 0; i < item_num_max; i++) {

            BTMBInfo temp_info = U3dCmn.GetBTLevelInfoFromMb(BTManager.instance.bt_status.nStage7, (uint)(i + 1));

            total_force += (uint)U3dCmn.GetBTLevelForce(temp_info);
        }

        target_force_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(325), U3dCmn.GetNumStr(total_force));
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
        StopCoroutine("Countdown");
    } 

    public void InitialData(){

        // The row count is the smaller of the pool size and the member count. With 3 members, rows
        // 0–2 are filled and rows 3–4 are hidden.
        int num_max = item_num_max > BTManager.instance.member_list.Count ? BTManager.instance.member_list.Count : item_num_max;
        

        for (int i = 0; i < num_max; i++) {

            GAMECMD.BuriedTreasureTeam member = BTManager.instance.member_list[i];

            item_array[i].SetActive(true);
            item_array[i].GetComponent<BTMemberItem>().InitialData(i, member);
        }

        for (int i = num_max; i < item_num_max; i++) {
            item_array[i].SetActive(false);
        }
        
        member_grid.Reposition();
        member_panel.ResetPosition();

        // The countdown is started by name, so stopping it by the same name first keeps a repeated
        // InitialData call from running two countdowns on one label.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown",BTManager.instance.team_left_time);
    }

	
	
    public void LeaveTeam(){
        string quit_str = U3dCmn.GetWarnErrTipFromMB(328);

        
        PopConfirmWin.instance.ShowPopWin(quit_str, SureQuitBT);
    }

    /// <summary>
    /// The confirm callback ignores its argument and always asks BTManager to quit with 0.
    /// </summary>
    void SureQuitBT(GameObject obj)
    {
        BTManager.instance.QuitBT(0);
    }
	
	
    public void StartBT(){
		
		
		BTManager.instance.ReqStartBT();

    }

    public void StartBTRst(){
        DismissPanel();
        // The deploy window is closed by a message to "March/SoldierDeployWin" before the battle
        // window opens.
        U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel", null);
        BTBattleWin.OpenWindow();
    }

    public void OpenLootWin()
    {
        GameObject win = BTLootInfoWin.OpenWindow();
        if (win != null) {
            win.GetComponent<BTLootInfoWin>().InitialData(BTManager.instance.now_stage);
        }
    }

    /// <summary>
    /// end_time is an absolute time in DataConvert.DateTimeToInt units. The remaining seconds are
    /// recomputed each tick and clamped at 0, so the label ends on zero before the loop exits. With
    /// 3 seconds left the label shows 3, 2, 1 and 0. If the time has already passed, the loop never
    /// runs and the label is not updated.
    /// </summary>
    IEnumerator Countdown(int end_time) {

        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);

        while (sec > 0) {
            
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);

            if (sec < 0) {
                sec = 0;
            }

            countdown_label.text = U3dCmn.GetTimeStrFromSec(sec);

            yield return new WaitForSeconds(1.0f);
        }

    }
}

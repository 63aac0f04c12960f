/*
 * Runs the window that lists the defenders of a crystal cave held by an alliance and lets the
 * player deploy, recall or attack. OpenWindow instantiates the prefab at a fresh depth, and the
 * caller must set cave_info before Start runs, because Start uses its nID1 to request the defender
 * list from AllianceCrystalManager. InitialData then builds the screen from the manager's shared
 * state: CaveDefenderMap, now_alliance_id, now_alliance_name, occupy_this_cave and reward_time.
 * When the reward countdown ends, the list is requested again. Deploy, recall and attack hand off
 * to the manager or to SoldierDeployWin.
 */
using UnityEngine;
using System.Collections;

public class AllianceCaveDefenderWin : MonoBehaviour
{
    public UIDraggablePanel defender_panel;
    public UIGrid defender_grid;
    public GameObject defender_item;
    public UILabel alliance_label;
    public UILabel reward_time_label;
    public UILabel production_label;
    public UILabel get_crystal_label;
    public GAMECMD.GlobalMine cave_info;
    public GameObject attack_btn;
    public GameObject occupy_obj;



    /// <summary>
    /// Scales the window for the device type, and hides both the occupy marker and the attack
    /// button until InitialData decides which one applies.
    /// </summary>
    private void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
        occupy_obj.SetActive(false);
        attack_btn.SetActive(false);
    }


    // Use this for initialization
    void Start ()
    {	 
        AllianceCrystalManager.Instance.GetCaveDefenderList(cave_info.nID1);
    }
	

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("AllianceCrystal/AllianceCaveDefenderWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return go;
    }
    private void DismissPanel()
    {
        // Pairs with CommonData.GetDepth in OpenWindow, returning this window's z depth before the
        // object is destroyed.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }


    public void InitialData()
    {
        // An empty defender map closes the window outright, so none of the controls or slots below
        // are built.
        if (AllianceCrystalManager.Instance.CaveDefenderMap.Count == 0)
        {
            DismissPanel();
            return;
        }
        // For the player's own alliance, the attack button stays hidden and the occupy marker
        // appears only when occupy_this_cave is set. For any other alliance, attack is offered and
        // the marker is hidden.
        if (AllianceCrystalManager.Instance.now_alliance_id == CommonData.player_online_info.AllianceID)
        {
            attack_btn.SetActive(false);
            if (AllianceCrystalManager.Instance.occupy_this_cave)
            {
                occupy_obj.SetActive(true);
            }
        }
        else
        {
            attack_btn.SetActive(true);
            occupy_obj.SetActive(false);
        }


        AllianceCrystalCaveInfo cave_data = U3dCmn.GetAllianceCrystalCaveData(cave_info.nLevel2);
        alliance_label.text = AllianceCrystalManager.Instance.now_alliance_name;
        production_label.text = cave_data.Production + "/" + U3dCmn.GetSmpTimeStrFromSec((int)CommonMB.AllianceCrystal_Cfg.RewardTime);
        // The string-named StopCoroutine ends a countdown left from an earlier InitialData call,
        // so that only one timer writes to the label.
        StopCoroutine("RewardCountdown");
        StartCoroutine("RewardCountdown", AllianceCrystalManager.Instance.reward_time);
        
        // Old slot objects are removed first, so repeated refreshes do not stack extra rows in the
        // grid.
        U3dCmn.DeleteChildObj(defender_grid.gameObject);
        
        for (int i = 0; i < 5; i++)
        {
            // Slots are created in descending position order: item00 holds position 5 and item04
            // holds position 1. A position missing from the map gets a blank GlobalMinePlayer with
            // only nPosition5 filled in, so every one of the five slots is always drawn.
            uint pos = (uint)(5 - i);
            GameObject item_obj = NGUITools.AddChild(defender_grid.gameObject, defender_item);
            item_obj.name = string.Format("item{0:D2}", i);
            GAMECMD.GlobalMinePlayer now_player = new GAMECMD.GlobalMinePlayer();
            if (AllianceCrystalManager.Instance.CaveDefenderMap.Contains(pos))
            {
                now_player = (GAMECMD.GlobalMinePlayer)AllianceCrystalManager.Instance.CaveDefenderMap[pos];
            }
            else
            {
                now_player.nPosition5 = pos;
            }
            AllianceCaveDefenderItem item = item_obj.GetComponent<AllianceCaveDefenderItem>();
            item.now_cave_info = cave_info;
            item.InitialData(now_player);
        }
        // Reposition lays out the new children, and ResetPosition scrolls the panel back to its
        // start.
        defender_grid.Reposition();
        defender_panel.ResetPosition();
    }


    private IEnumerator RewardCountdown(int end_time)
    {
        reward_time_label.text = string.Empty;
        // The remaining seconds are measured against the current clock. For example, if end_time
        // is 90 seconds ahead, the label steps down about once a second, clamped at 0. If end_time
        // has already passed, the loop is skipped, the label shows "0s" and the list is requested
        // again at once.
        int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (sec < 0) sec = 0;
            reward_time_label.text = U3dCmn.GetTimeStrFromSec(sec);
            yield return new WaitForSeconds(1.0f);
        }
        reward_time_label.text = "0s";
        AllianceCrystalManager.Instance.GetCaveDefenderList(cave_info.nID1);
    }


    /// <summary>
    /// 部署军队
    /// </summary>
    public void DeployArmy()
    {
        // Deploys to the slot recorded in the manager's defender_postion, not to a slot chosen in
        // this window.
        AllianceCrystalManager.Instance.GetDefenderDeploy(cave_info.nID1, AllianceCrystalManager.Instance.defender_postion);
    }


    /// <summary>
    /// 撤回军队
    /// </summary>
    public void RecallArmy()
    {
        string str = U3dCmn.GetWarnErrTipFromMB(407);
        // Recall goes through a confirmation popup, and SureRecallArmy runs only when the player
        // confirms. It ignores the GameObject argument the popup passes in.
        PopConfirmWin.instance.ShowPopWin(str, SureRecallArmy);
    }

    public void SureRecallArmy(GameObject obj)
    {
        AllianceCrystalManager.Instance.RecallArmy(cave_info.nID1, AllianceCrystalManager.Instance.defender_postion);
    }


    /// <summary>
    /// 进攻该联盟占领的水晶矿
    /// </summary>
    public void AttackDefender()
    {
        // A positive occupy_cave_id means the player already holds a cave, so the attack is
        // refused with warning 409.
        if (AllianceCrystalManager.Instance.occupy_cave_id > 0)
        {//占领了矿区或者矿点不能进攻其他水晶矿
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(409));
            return;
        }
        GameObject go = SoldierDeployWin.OpenWindow();
        if (go != null)
        {
            SoldierDeployWin win = go.GetComponent<SoldierDeployWin>();
            win.InitialAllianceCrystalAttackData(cave_info.nID1, 120u);
        }
        // The callback is assigned even when no deploy window was created. StartBattleRst only
        // clears it again.
        SoldierDeployWin.StartBattleCallBack = StartBattleRst;
    }

    private void StartBattleRst()
    {
        SoldierDeployWin.StartBattleCallBack = null;
    }
}

/*
 * Window for one guild instance stage: it shows the title, reward and remaining tries, lays out
 * the enemy army on a grid, and leads to troop deployment or to buying extra tries. OpenWindow
 * instantiates the prefab at a depth taken from CommonData, and DismissPanel hands that depth back
 * before destroying the window. InitialArmy must run after opening, since it stores the stage that
 * AttackTarget uses, and it adds a new set of grid cells each time it is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildInstanceStageWin : MonoBehaviour
{
    public UILabel title_label;

    public UILabel reward_label;
    public UILabel try_num_label;

    public UIImageButton attack_btn;

    public GameObject troops_obj;
    public GameObject soldier_item;

    private uint now_stage;

    public List<GameObject> soldier_list = new List<GameObject>();
    // Use this for initialization
    void Awake()
    {
        // Applies the shared phone or tablet scale to the whole window; other device types keep
        // the prefab's scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject res_obj = U3dCmn.GetObjFromPrefab("Guild/GuildInstanceStageWin");
        if (res_obj != null)
        {
            res_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return res_obj;
    }

    void DismissPanel()
    {
        // Returns this window's z depth to the shared counter before destroying it, matching the
        // GetDepth call in OpenWindow.
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }

    public void InitialArmy(uint stage, GAMECMD.CombatArmyUnit[] army_array)
    {
        now_stage = stage;
        // With no tries left, the attack button is greyed out and its collider is disabled so it
        // cannot be pressed.
        if (GuildInstanceManager.Instance.left_num <= 0)
        {
            attack_btn.GetComponent<Collider>().enabled = false;
            attack_btn.target.spriteName = "attack_btn_black";
        }

        GuildInstanceInfo info = U3dCmn.GetGuildInstanceInfo(stage);

        title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(285), stage);
        
        reward_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(194), info.Dev);
        reward_label.text += "      ";
        // ItemStr is read as "id*count": for "2001*3" the label gains that item's name followed by
        // "+3". Any other shape adds no item text.
        string[] reward_arr = info.ItemStr.Split(new char[] { '*' });
        if (reward_arr.Length == 2)
        {
            string item_name = U3dCmn.GetItemInfo(uint.Parse(reward_arr[0])).Name + "+" + uint.Parse(reward_arr[1]);
            reward_label.text += item_name;
        }

        try_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(116), GuildInstanceManager.Instance.left_num);

        // Builds one empty cell per troop slot. i / MAX_COLUMN sets the x offset and i %
        // MAX_COLUMN the y offset, so if MAX_COLUMN were 5, slot 7 would land at (177.5, -100.5).
        for (int i = 0; i < SoldierManager.MaxTroopNum; ++i)
        {
            string TroopName = string.Format("Pos{0}", i);
            GameObject cell = NGUITools.AddChild(troops_obj, soldier_item);
            cell.name = TroopName;
            int row_i = i / BattleLogicManager.MAX_COLUMN;
            int col_i = i % BattleLogicManager.MAX_COLUMN;
            cell.transform.localPosition = new Vector3(row_i * 145 + 32.5f, -col_i * 51.5f + 2.5f, 0);
            soldier_list.Add(cell);
        }

        for (int i = 0, j = army_array.Length; i < j; ++i)
        {
            GAMECMD.CombatArmyUnit unit = army_array[i];
            // Row and column map back to the same slot index that was used when the cells were
            // built.
            int index = (int)(unit.nRow1 * BattleLogicManager.MAX_COLUMN + unit.nCol2);
            GameObject soldier_item = soldier_list[index];
            // ArmyLevelStr holds two '*'-separated values per slot, and the second one is the
            // level, so slot 3 reads element 7.
            string[] army_level = info.ArmyLevelStr.Split(new char[] { '*' });
            int ser_index = (int)(unit.nRow1 * BattleLogicManager.MAX_COLUMN + unit.nCol2);
            uint level = uint.Parse(army_level[ser_index * 2 + 1]);
            soldier_item.GetComponent<GuildInstanceArmyItem>().InitialData(level, unit);
        }
    }

    /// <summary>
    /// Re-syncs the attack button and the try label with left_num, and enables the button again
    /// once tries are available.
    /// </summary>
    private void RefreshTryNum()
    {
        if (GuildInstanceManager.Instance.left_num <= 0)
        {
            attack_btn.GetComponent<Collider>().enabled = false;
            attack_btn.target.spriteName = "attack_btn_black";
        }
        else
        {
            attack_btn.GetComponent<Collider>().enabled = true;
            attack_btn.target.spriteName = "attack_btn";
        }
        try_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(116), GuildInstanceManager.Instance.left_num);
    }

    void AttackTarget()
    {
        GameObject res = SoldierDeployWin.OpenWindow();
        if (res != null)
        {
            // Registers a static callback so this window closes when the deployment window starts
            // the battle; AttackTargetRst clears the callback again.
            res.GetComponent<SoldierDeployWin>().InitialGuildInstanceData(now_stage, 102);
            SoldierDeployWin.StartBattleCallBack = AttackTargetRst;
        }
    }

    void AttackTargetRst()
    {
        SoldierDeployWin.StartBattleCallBack = null;
        DismissPanel();
    }

    void ResetTryNum()
    {
        // Asks for confirmation and shows the price of an extra try; the diamond check happens
        // only after the player confirms.
        string content = string.Format(U3dCmn.GetWarnErrTipFromMB(332), CommonMB.AddGuildInstancePrice);
        PopConfirmWin.instance.ShowPopWin(content, SureResetTryNum);
    }

    void SureResetTryNum(GameObject obj)
    {
        // Without enough diamonds, the recharge prompt opens instead of the purchase request being
        // sent.
        if (CommonData.player_online_info.Diamond < CommonMB.AddGuildInstancePrice)
        {
            U3dCmn.ShowRechargePromptWindow();
        }
        else
        {
            GuildInstanceManager.Instance.AddChallengeTry();
        }
    }
}

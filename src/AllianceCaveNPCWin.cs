/*
 * Shows the NPC garrison of a crystal cave that no alliance holds, and lets the player attack it.
 * cave_info is static: AllianceCrystalCave sets it before asking the manager for the cave's NPC
 * data, so it must be set before InitialData runs. InitialData first lays out a grid of
 * MaxTroopNum empty troop slots, then fills in the slots named by each ArmyDeploy entry. Attacking
 * goes through SoldierDeployWin, with the same occupation check as the defender window.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceCaveNPCWin : MonoBehaviour
{
    public GameObject position_obj;
    public GameObject soldier_item;
    public UILabel production_label;

    /// <summary>
    /// Shared by every instance because it is set before the window exists.
    /// </summary>
    public static GAMECMD.GlobalMine cave_info;

    public List<GameObject> soldier_list = new List<GameObject>();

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
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}



    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("AllianceCrystal/AllianceCaveNPCWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return go;
    }
    private void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }


    public void InitialData(GAMECMD.ArmyDeploy[] army_array)
    {
        AllianceCrystalCaveInfo cave_data = U3dCmn.GetAllianceCrystalCaveData(cave_info.nLevel2);
        production_label.text = cave_data.Production + "/" + U3dCmn.GetSmpTimeStrFromSec((int)CommonMB.AllianceCrystal_Cfg.RewardTime);
        U3dCmn.DeleteChildObj(position_obj);
        // Cleared together with the child objects, so list indexes line up with the newly built
        // slots.
        soldier_list.Clear();

        for (int i = 0; i < SoldierManager.MaxTroopNum; i++)
        {
            string pos_str = string.Format("Pos{0}", i);
            GameObject item_obj = NGUITools.AddChild(position_obj, soldier_item);
            item_obj.name = pos_str;

            // Slot i goes to row i / MAX_COLUMN and column i % MAX_COLUMN. Slot 0 sits at (183,
            // 10), each further row moves 145 to the left, and each further column moves 55 down.
            int row = (int)(i / BattleLogicManager.MAX_COLUMN);
            int col = (int)(i % BattleLogicManager.MAX_COLUMN);
            item_obj.transform.localPosition = new Vector3(row * -145 + 183, col * -55 + 10, 0);
            GameObject soldier_obj = U3dCmn.GetChildObjByName(item_obj, "SoldierIcon");
            // Every slot starts with its icon hidden. Only slots that receive an army entry below
            // show one.
            soldier_obj.SetActive(false);
            soldier_list.Add(item_obj);
        }

        for (int i = 0, count = army_array.Length; i < count; i++)
        {
            GAMECMD.ArmyDeploy army = army_array[i];
            // Uses the same row-major formula as the layout loop, so nRow1 and nCol2 must map to
            // an index below MaxTroopNum.
            int index = (int)(army.nRow1 * BattleLogicManager.MAX_COLUMN + army.nCol2);
            GameObject item = soldier_list[index];
            // The soldier's name and icon come from the table data for its type and level. The
            // count comes straight from the deploy entry.
            SoldierMBInfo info = U3dCmn.GetSoldierInfoFromMb((int)army.nExcelID3, (int)army.nLevel4);

            UISprite soldier_icon = U3dCmn.GetChildObjByName(item, "SoldierIcon").GetComponent<UISprite>();
            soldier_icon.gameObject.SetActive(true);
            UILabel soldier_name = U3dCmn.GetChildObjByName(item, "SoldierName").GetComponent<UILabel>();
            UILabel num_label = U3dCmn.GetChildObjByName(item, "Num").GetComponent<UILabel>();
            soldier_name.text = info.Name;
            num_label.text = army.nNum5.ToString();
            soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(info.ExcelID, info.Level);
        }
    }

    /// <summary>
    /// 进攻该水晶矿
    /// </summary>
    public void AttackCrystalCave()
    {
        // A positive occupy_cave_id blocks attacking another cave and shows warning 409 instead.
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
        // Set whether or not the deploy window opened. StartBattleRst just clears it.
        SoldierDeployWin.StartBattleCallBack = StartBattleRst;
    }

    private void StartBattleRst()
    {
        SoldierDeployWin.StartBattleCallBack = null;
    }
}

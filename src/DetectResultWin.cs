using UnityEngine;
using System.Collections.Generic;

//侦查返回界面
public class DetectResultWin : MonoBehaviour {
    /// <summary>
    /// Each of InitialPlayerData, InitialResData and InitialCrystalData sets this label to a title
    /// built from the target's name and its "[x,y]" coordinates.
    /// </summary>
    public UILabel              result_title;
    public UILabel              collect_label;
    /// <summary>
    /// Only InitialPlayerData shows this; the resource and crystal paths hide it and use
    /// collect_label for their details instead.
    /// </summary>
    public GameObject           loot_obj;
    /// <summary>
    /// InitialArmy creates one soldier_item clone per troop slot under this object.
    /// </summary>
    public GameObject           defense_obj;
    public GameObject           soldier_item;
    /// <summary>
    /// InitialPlayerData moves this to x = -90 when the champion point block is shown, keeping its
    /// y and z.
    /// </summary>
    public GameObject loot_root;
    public UILabel                iron_label;
    public UILabel                oil_label;
    public UILabel                silicon_label;
    public UILabel                gold_label;
    public UILabel champion_point_label;
    /// <summary>
    /// Shown only when the scout message reports that the war is open and the count is above zero;
    /// otherwise it is hidden.
    /// </summary>
    public GameObject champion_point;
    public UISprite champion_sprite;

    /// <summary>
    /// Holds the slot clones in creation order, so a slot's list index equals row * MAX_COLUMN +
    /// column. InitialArmy appends to the list without clearing it, so that indexing assumes the
    /// list starts empty.
    /// </summary>
    public List<GameObject> soldier_list = new List<GameObject>();

    /// <summary>
    /// The target coordinates and combat type are stored by whichever Initial method ran, and
    /// AttackTarget later passes them on to the deploy window.
    /// </summary>
    private uint target_posx;
    private uint target_posy;
    private uint combat_type;

    /// <summary>
    /// Scales the window for iPhone or iPad; any other device keeps the prefab's own scale.
    /// </summary>
    void Awake()
    {
        //-------------------根据平台初始化窗口界面大小--------------
        if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            gameObject.transform.localScale = CommonData.iphonescale;
        }
        else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            gameObject.transform.localScale = CommonData.ipadscale;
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
    
    /// 静态方法 打开详细信息窗口
    public static GameObject OpenWindow()
    {
        // The z value comes from CommonData.GetDepth and is the same value DismissPanel later
        // hands back to CommonData.SubDepth, so the two calls stay paired through the transform.
        GameObject window_obj = U3dCmn.GetObjFromPrefab("Battle/DetectResultWin");
        if(window_obj != null)
        {
            window_obj.transform.localPosition = new Vector3( 0, 0, CommonData.GetDepth() );
        }
        return window_obj;
    }
    
    /// 关闭窗口
    private void DismissPanel()
    {
        // The depth is released before Destroy, while this transform's z can still be read.
        CommonData.SubDepth( gameObject.transform.localPosition.z );
        Destroy( gameObject );
    }
    
    /// <summary>
    /// Fills the window from a player scout result and then builds the defense grid. combat_type is
    /// set to 1 for AttackTarget.
    /// </summary>
    public void InitialPlayerData(GAMECMD.STC_GAMECMD_SCOUT_PLAYER_T msg,GAMECMD.ArmyDeploy[] army_array)
    {
        target_posx = msg.nPosX3;
        target_posy = msg.nPosY4;
        combat_type = 1;
        //--------------------------初始化标题信息
        string title = string.Empty;
        // Values 1, 2 and 3 all start with the object name, coordinates and any guild name. Values
        // 2 and 3 also add a red second line with a table text and szName7. Any other value leaves
        // the title empty.
        if(msg.bAssistDefender17 == 1)
        {
            string tomb_name = DataConvert.BytesToStr(msg.szObjName19);
            title = tomb_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string guild_name = DataConvert.BytesToStr(msg.szGuildName10);
            if(guild_name != string.Empty)
            {
                title = title +" ("+ guild_name+")";
            }
        }
        else if(msg.bAssistDefender17 == 2)
        {
            string tomb_name = DataConvert.BytesToStr(msg.szObjName19);
            title = tomb_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string guild_name = DataConvert.BytesToStr(msg.szGuildName10);
            // "[FF0000]" is an NGUI color tag, so the text after the line break is drawn in red.
            title = title+"\n[FF0000]"+U3dCmn.GetWarnErrTipFromMB(384)+" "+DataConvert.BytesToStr(msg.szName7);
            if(guild_name != string.Empty)
            {
                title = title +" ("+ guild_name+")";
            }
        }
        else if(msg.bAssistDefender17 == 3)
        {
            string tomb_name = DataConvert.BytesToStr(msg.szObjName19);
            title = tomb_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string guild_name = DataConvert.BytesToStr(msg.szGuildName10);
            title = title+"\n[FF0000]"+U3dCmn.GetWarnErrTipFromMB(416)+" "+DataConvert.BytesToStr(msg.szName7);
            if(guild_name != string.Empty)
            {
                title = title +" ("+ guild_name+")";
            }
        }
        loot_obj.SetActive( true );
        result_title.text = title;
        //--------------------------初始化被掠夺信息
        iron_label.text = "0";
        oil_label.text = "0";
        silicon_label.text = "0";
        gold_label.text = "0";

        iron_label.text = U3dCmn.GetNumStr(msg.nIron11);
        oil_label.text = U3dCmn.GetNumStr(msg.nOil12);
        silicon_label.text = U3dCmn.GetNumStr(msg.nSilicon13);
        gold_label.text = U3dCmn.GetNumStr(msg.nGold14);
        // This is cleared because the player view uses loot_obj rather than the collect text.
        collect_label.text = string.Empty;
        // The champion block needs both the open flag equal to 1 and a positive count. Both
        // failing cases hide it, so it never keeps a state from an earlier show.
        if (msg.OpenHolyGrailWar15 == 1)
        {
            if (msg.nHolyGrailNum16 > 0)
            {
                champion_point.SetActive(true);

                loot_root.transform.localPosition = new Vector3(-90.0f, loot_root.transform.localPosition.y, loot_root.transform.localPosition.z);
                champion_point_label.text = U3dCmn.GetNumStr(msg.nHolyGrailNum16);
                champion_sprite.spriteName = U3dCmn.GetHolyGrailIcon();
            }
            else
            {
                champion_point.SetActive(false);
            }
        }
        else
        {
            champion_point.SetActive(false);
        }

        InitialArmy(army_array);

    }

    /// <summary>
    /// Fills the window from a world resource scout. A zero account ID selects the unowned branch,
    /// and any other value selects the owned branch, which adds the owner's name, guild and the
    /// remaining amount. combat_type becomes 2.
    /// </summary>
    public void InitialResData(GAMECMD.STC_GAMECMD_SCOUT_WORLDRES_T msg,GAMECMD.ArmyDeploy[] army_array)
    {
        target_posx = msg.nPosX3;
        target_posy = msg.nPosY4;
        combat_type = 2;

        if (msg.nAccountID8 == 0)// 无主
        {
            string title = string.Empty;
            string res_name =  string.Format( U3dCmn.GetWarnErrTipFromMB(57) ,U3dCmn.GetWorldResName(msg.nResType5), msg.nResLevel6);
            title = res_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string owner = string.Format(U3dCmn.GetWarnErrTipFromMB(150),U3dCmn.GetWarnErrTipFromMB(151));//无主
            title += "      ";
            title += owner;
            result_title.text = title;

            loot_obj.SetActive( false );
            // Hourly yield is the table's Production × 60, scaled by the local player's tech and
            // kingdom rates and not by anything in the message. For example, Production 100, tech
            // 0.2 and rate 0.1 give 100 × 60 = 6000, then × 1.2 = 7200, then × 1.1 = 7920.
            float rst = ( float )U3dCmn.GetWorldResInfo( msg.nResType5,msg.nResLevel6 ).Production * 60.0f;
            float add_num = KingdomStatusManager.Instance.GetCollectAccRate() ;
            float tech_value=TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_TYPE.COLLECT_ACC);
            rst = rst * ( 1 + tech_value ) * ( 1 + add_num );
            collect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(152),rst,U3dCmn.GetResName(msg.nResType5));
        }
        else
        {
            string title = string.Empty;
            string res_name =  string.Format( U3dCmn.GetWarnErrTipFromMB(57) ,U3dCmn.GetWorldResName(msg.nResType5), msg.nResLevel6);
            title = res_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string owner = string.Format(U3dCmn.GetWarnErrTipFromMB(150),DataConvert.BytesToStr(msg.szName10));
            // Unlike the unowned branch, the owner text and the guild after it are written after
            // an opened red tag.
            title += "      [FF0000]";
            title += owner;
            string guild = DataConvert.BytesToStr(msg.szGuildName13);
            if(guild != string.Empty)
            {
                title = title +"(" +guild+")";
            }
            result_title.text = title;
            
            loot_obj.SetActive( false );
            float rst = ( float )U3dCmn.GetWorldResInfo( msg.nResType5,msg.nResLevel6 ).Production * 60.0f;
            float add_num =  KingdomStatusManager.Instance.GetCollectAccRate();
            float tech_value=TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_TYPE.COLLECT_ACC);
            rst = rst * ( 1 + tech_value ) * ( 1 + add_num );
            collect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(152),rst,U3dCmn.GetResName(msg.nResType5));
            // In the owned branch, the resource amount from the message is appended in red, and
            // "[-]" ends that color before the rest of the text.
            collect_label.text += " ";

            string num = "[FF0000]" + U3dCmn.GetNumStr(msg.nResNum7) + "[-]";
            collect_label.text += string.Format(U3dCmn.GetWarnErrTipFromMB(153),num,U3dCmn.GetResName(msg.nResType5));
        }

        InitialArmy(army_array);
        
    }

    /// <summary>
    /// Fills the window from a crystal mine scout. Unlike world resources, the production figure is
    /// the table value for the mine level with no rate scaling. combat_type becomes 106.
    /// </summary>
    public void InitialCrystalData(GAMECMD.STC_GAMECMD_SCOUT_DIAMOND_ORE_T msg, GAMECMD.ArmyDeploy[] army_array)
    {
        target_posx = msg.nPosX3;
        target_posy = msg.nPosY4;
        combat_type = 106;

		CrystalMineInfo info = U3dCmn.GetCrystalMineInfo(msg.nLevel5);
        string name = U3dCmn.GetWarnErrTipFromMB(364);//水晶矿
		string crystal = U3dCmn.GetWarnErrTipFromMB(366);//水晶
        if (msg.nAccountID8 == 0)// 无主
        {
            string title = string.Empty;
            string res_name = string.Format(U3dCmn.GetWarnErrTipFromMB(57), name, msg.nLevel5);
            title = res_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string owner = string.Format(U3dCmn.GetWarnErrTipFromMB(150), U3dCmn.GetWarnErrTipFromMB(151));//无主
            title += "      [FF0000]";
            title += owner;
            result_title.text = title;

            loot_obj.SetActive(false);
			uint rst = info.Production;
            // The unowned text shows the production and the mine's capacity from the message.
            collect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(370), rst, crystal, msg.nCapacity7);
        }
        else
        {
            string title = string.Empty;
            string res_name = string.Format(U3dCmn.GetWarnErrTipFromMB(57), name, msg.nLevel5);
            title = res_name + "[" + msg.nPosX3 + "," + msg.nPosY4 + "]";
            string owner = string.Format(U3dCmn.GetWarnErrTipFromMB(150), DataConvert.BytesToStr(msg.szName10));
            title += "      [FF0000]";
            title += owner;
			string guild = DataConvert.BytesToStr(msg.szGuildName13);
            if (guild != string.Empty)
            {
                title = title + "(" + guild + ")";
            }
            result_title.text = title;

            loot_obj.SetActive(false);
			uint rst = info.Production;
            collect_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(375), rst, crystal);
            collect_label.text += "\n";

            string num = "[FF0000]" + U3dCmn.GetNumStr(msg.nItemNum6) + "[-]";
			// The last argument is the space left, which is capacity minus the current amount:
			// capacity 500 with 120 held gives 380.
			collect_label.text += string.Format(U3dCmn.GetWarnErrTipFromMB(371), num, crystal, (msg.nCapacity7 - msg.nItemNum6));
        }

        InitialArmy(army_array);

    }

    /// <summary>
    /// First builds the full empty grid of MaxTroopNum slots, then fills only the slots that appear
    /// in army_array. An empty army array leaves every slot clone with its icon hidden.
    /// </summary>
    public void InitialArmy(GAMECMD.ArmyDeploy[] army_array)
    {
        //---------------------------初始化防御信息
        for (int i = 0; i < SoldierManager.MaxTroopNum; i++) 
        {
            string pos_label = string.Format("Pos{0}",i);
            GameObject pos_item = NGUITools.AddChild( defense_obj,soldier_item );
            pos_item.name = pos_label;
            int row = i / BattleLogicManager.MAX_COLUMN;
            int column = i % BattleLogicManager.MAX_COLUMN;
            // Slots fill down a column before moving right. If MAX_COLUMN were 5, slot 7 gives row
            // 1 and column 2, which puts it at x = 175 and y = -85.
            pos_item.transform.localPosition = new Vector3( row*140+35,-column*45+5,0 );
            GameObject soldier_icon_obj = U3dCmn.GetChildObjByName( pos_item,"SoldierIcon" );
            // The icon is hidden here so that only slots the second loop fills show one. The name
            // and count labels of empty slots keep the prefab text.
            soldier_icon_obj.SetActive( false );
            soldier_list.Add( pos_item );
        }
        for (int i = 0,length = army_array.Length; i < length; i++) 
        {
            GAMECMD.ArmyDeploy army = army_array[i];
            // This uses the same row * MAX_COLUMN + column mapping as the grid above, so the index
            // must be below MaxTroopNum to find a slot.
            int index = (int)((army.nRow1 * BattleLogicManager.MAX_COLUMN) + army.nCol2);

            GameObject pos_item = soldier_list[ index ];
			// Stats come from the soldier table keyed by type ID and level. The icon below uses
			// the table entry's ID and level rather than the message's values.
			SoldierMBInfo info = U3dCmn.GetSoldierInfoFromMb((int)army.nExcelID3,(int)army.nLevel4);
            UISprite icon = U3dCmn.GetChildObjByName( pos_item,"SoldierIcon" ).GetComponent<UISprite>();
            icon.gameObject.SetActive(true);
            UILabel name = U3dCmn.GetChildObjByName( pos_item,"SoldierName" ).GetComponent<UILabel>();
            UILabel num = U3dCmn.GetChildObjByName( pos_item,"Num" ).GetComponent<UILabel>();
            name.text = info.Name;
            num.text = army.nNum5.ToString();
            icon.spriteName = U3dCmn.GetIconFromSoldierID(info.ExcelID,info.Level);
        }
    }

    //-----------------------------攻击目标
    private void AttackTarget()
    {
        // Opens the deploy window with the stored target and combat type, then registers
        // AttackTargetRst as the static start callback. Because the callback is static, a later
        // window that sets it replaces this one.
        GameObject window_obj = SoldierDeployWin.OpenWindow();
        if(window_obj != null)
        {
            window_obj.GetComponent<SoldierDeployWin>().InitialMarchData( target_posx,target_posy,combat_type );
            SoldierDeployWin.StartBattleCallBack = AttackTargetRst;
        }
    }
    //-----------------------------------------攻击目标返回
    private void AttackTargetRst()
    {
        // After the battle starts, this window closes itself, and a DismissPanel message is sent
        // by path to both world map info windows, whichever of them is open.
        DismissPanel();
        U3dCmn.SendMessage("WorldMap/WorldResInfoWin","DismissPanel",null);
        U3dCmn.SendMessage("WorldMap/WorldPlayerInfoWin","DismissPanel",null);
    }
}

/// <summary>
/// Holds one troop stack's position and combat stats for a battle.
/// </summary>
public class BattleMatrixData
{
    public bool Attack;
    //士兵位置
    public int PosX;
    public int PosY;
    //兵种ID
    public int SoldierID;
    public int SoldierLevel;
    //战斗属性
    public float Atk;
    public float Def;
    /// <summary>
    /// OriginalNum is kept separate from Num. The second constructor sets both from the same num
    /// argument.
    /// </summary>
    public int OriginalNum;
    public int Num;
    public int Crit;
    public int Resistance;
    public int Avoid;
    public int Accurate;
    public float Hurt;
    public bool FinishAtk;

    /// <summary>
    /// Starts as an attacking stack with all stats at zero. SoldierLevel and Hurt are left at their
    /// default of 0.
    /// </summary>
    public BattleMatrixData()
    {
        Attack = true;

        PosX = 0;
        PosY = 0;

        SoldierID = 0;

        Atk = 0;
        Def = 0;
        OriginalNum = 0;
        Num = 0;
        Crit = 0;
        Resistance = 0;
        Avoid = 0;
        Accurate = 0;

        FinishAtk = false;
    }
    /// <summary>
    /// Atk and Def are given as ints and stored as floats. SoldierLevel, Hurt and FinishAtk keep
    /// their defaults of 0, 0 and false.
    /// </summary>
    public BattleMatrixData(bool attack,int posx, int posy, int soldierid, int atk, int def, int num, int crit, int resistance, int avoid, int accurate)
    {
        Attack = attack;
        
        PosX = posx;
        PosY = posy;
        
        SoldierID = soldierid;
        
        Atk = atk;
        Def = def;
        OriginalNum = num;
        Num = num;
        Crit = crit;
        Resistance = resistance;
        Avoid = avoid;
        Accurate = accurate;
    }
}

/// <summary>
/// Records the outcome of one hit on a stack at PosX and PosY, including whether it missed or crit
/// and how many soldiers remain.
/// </summary>
public class BattleResultData
{
    public bool Attack;
    //兵种
    public int SoldierID;
    public int SoldierLevel;
    //伤害值
    public int Hurt;
    public bool Miss;
    public bool Crit;
    public int PosX;
    public int PosY;
    //受攻击士兵剩余数量
    public int Num;
    //最后伤害
    public float LastHurt;
}

/// <summary>
/// Pairs one attacking stack with the results it produced on each stack it hit in one tick.
/// </summary>
public class BattleTickData
{
    public BattleMatrixData AttackData;
    public BattleResultData[] DefenseData;
}

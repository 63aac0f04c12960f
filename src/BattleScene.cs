/*
 * Plays back a recorded battle report as an animated scene with one side against the other.
 * LaunchBattleScene creates the prefab. StartBattleWithLog fills the name plates and builds six
 * hidden troop slots per side. On the next Update, the report's units and fleet support become
 * BattleMatrixData, which goes to the slot components and to a BattleLogicManager. Once the entry
 * tweens finish, a loop runs: BattleTick asks for one tick, the attacking slot animates,
 * AttackFinish passes the hits to the defenders, and the last defender's DefenseFinish calls
 * BattleTick again until Tick reports the end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;

public class BattleScene : MonoBehaviour {

    public UISprite left_bg1;
    public UISprite left_bg2;
    public UISprite right_bg1;
    public UISprite right_bg2;
    public UISpriteAnimation fire_anim;
    public TweenPosition left_troop_tween;
    public UISprite left_char_icon;
    public UILabel left_char_name_label;
    public UILabel left_char_level_label;
    public TweenPosition right_troop_tween;
    public UISprite right_char_icon;
    public UILabel right_char_name_label;
    public UILabel right_char_level_label;
    /// <summary>
    /// Holds the simulation state. InitialBattleData seeds it and BattleTick steps it, so both must
    /// use this same instance.
    /// </summary>
    private BattleLogicManager logic_manager = new BattleLogicManager();
    /// <summary>
    /// The tick currently being animated. BattleTickCallback writes it, and AttackFinish and
    /// GetBattleResultData read it until the next tick replaces it.
    /// </summary>
    private BattleTickData battle_tick_data;
    /// <summary>
    /// The inspector value has no effect at runtime, because Update resets it to 120 every frame.
    /// </summary>
    public float bg_speed = 50;
    /// <summary>
    /// Troop slot objects indexed [row, column], which is the same as PosX and PosY in
    /// BattleMatrixData. InitialBattleScene fills them, and a position outside MAX_ROW by
    /// MAX_COLUMN throws when it is looked up.
    /// </summary>
    public GameObject[,] LeftObjs = new GameObject[BattleLogicManager.MAX_ROW, BattleLogicManager.MAX_COLUMN];
    public GameObject[,] RightObjs = new GameObject[BattleLogicManager.MAX_ROW, BattleLogicManager.MAX_COLUMN];
    public GameObject LeftScene;
    public GameObject RightScene;
    public GameObject LeftTroopItem;
    public GameObject RightTroopItem;
    public GameObject char_info;
    public GameObject skip_btn;

    public GameObject left_info;
    public GameObject right_info;

    //VS动画
    public GameObject v_icon;
    public GameObject s_icon;
    public tk2dAnimatedSprite vs_anim;

    /// <summary>
    /// Local position and rotation for each of the six slots per side, rebuilt on every
    /// InitialBattleScene call.
    /// </summary>
    private Vector3[] left_pos_array;
    private Quaternion[] left_rotation_array;
    private Vector3[] right_pos_array;
    private Quaternion[] right_rotation_array;
    private CombatData now_combat_data;

    //结束战斗回调
    public static EndBattleDelegate EndBattleCallback;
    public delegate void EndBattleDelegate(CombatData combat_data);

    /// <summary>
    /// Set by StartBattleWithLog so that InitialBattleWithLog runs from the next Update rather than
    /// in the same call, then cleared so it runs only once.
    /// </summary>
    private bool initial_scene = false;
    public UILabel battle_round;
    public UILabel play_back;
    /// <summary>
    /// Fits the panel to the device before use. It scales per device family, and on phones it
    /// shifts the left info panel and the right info panel and skip button in opposite directions
    /// along x, by a fixed 44 or by DeviceUtils.offset. Last, it hides the VS pieces so that
    /// PlayStartAnim starts from hidden.
    /// </summary>
    private void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
            if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONE5)
            {
                left_info.transform.localPosition += new Vector3(-44, 0, 0);
                right_info.transform.localPosition += new Vector3(44, 0, 0);
                skip_btn.transform.localPosition += new Vector3(44, 0, 0);
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONEX)
            {
                left_info.transform.localPosition += new Vector3(-DeviceUtils.offset, 0, 0);
                right_info.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                skip_btn.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                // When IsIphoneX() also holds, each info panel moves back 25 units the opposite
                // way from its offset shift.
                if (U3dCmn.IsIphoneX())
                {
                    left_info.transform.localPosition += new Vector3(25f, 0, 0);
                    right_info.transform.localPosition += new Vector3(-25f, 0, 0);
                }
               
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
            {
                left_info.transform.localPosition += new Vector3(-DeviceUtils.offset, 0, 0);
                right_info.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                skip_btn.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
            }
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
            // On iPad the shift is vertical instead: the character info moves up 20 and the skip
            // button moves down 20.
            char_info.transform.localPosition += new Vector3(0, 20, 0);
            skip_btn.transform.localPosition += new Vector3(0, -20, 0);
        }
        v_icon.gameObject.SetActive(false);
        s_icon.gameObject.SetActive(false);
        vs_anim.gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {

    }
    /// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update() {

        // Each side has two sprites that form a loop 2400 units tall. Each sprite moves
        // Time.deltaTime * 120 per frame, which is about 2 units at 60 frames per second, with the
        // left side moving up and the right side moving down.
        bg_speed = 120;

        float move_value = Time.deltaTime * bg_speed;
        left_bg1.transform.localPosition = new Vector3(left_bg1.transform.localPosition.x, left_bg1.transform.localPosition.y + move_value, left_bg1.transform.localPosition.z);
        left_bg2.transform.localPosition = new Vector3(left_bg2.transform.localPosition.x, left_bg2.transform.localPosition.y + move_value, left_bg2.transform.localPosition.z);
        // Once a left sprite reaches y 1200 it jumps back 2400, to about -1200. Its depth becomes
        // 2 and its partner's becomes 1, so the sprite that just jumped draws on top.
        if (left_bg1.transform.localPosition.y >= 1200)
        {
            left_bg1.transform.localPosition = new Vector3(left_bg1.transform.localPosition.x, left_bg1.transform.localPosition.y - 2400,left_bg1.transform.localPosition.z);
			left_bg1.depth = 2;
			left_bg2.depth = 1;
        }
		if (left_bg2.transform.localPosition.y >= 1200)
		{
			left_bg2.transform.localPosition = new Vector3(left_bg2.transform.localPosition.x, left_bg2.transform.localPosition.y - 2400,left_bg2.transform.localPosition.z);
			left_bg2.depth = 2;
			left_bg1.depth = 1;
		}
        right_bg1.transform.localPosition = new Vector3(right_bg1.transform.localPosition.x, right_bg1.transform.localPosition.y - move_value, right_bg1.transform.localPosition.z);
        right_bg2.transform.localPosition = new Vector3(right_bg2.transform.localPosition.x, right_bg2.transform.localPosition.y - move_value, right_bg2.transform.localPosition.z);
        // Mirror of the left side: a right sprite at or below -1200 jumps up 2400 and the depths
        // swap the same way.
        if (right_bg1.transform.localPosition.y <= -1200)
        {
            right_bg1.transform.localPosition = new Vector3(right_bg1.transform.localPosition.x, right_bg1.transform.localPosition.y + 2400,right_bg1.transform.localPosition.z);
			right_bg1.depth = 1;
			right_bg2.depth = 2;
        }
		if (right_bg2.transform.localPosition.y <= -1200)
		{
			right_bg2.transform.localPosition = new Vector3(right_bg2.transform.localPosition.x, right_bg2.transform.localPosition.y + 2400 ,right_bg2.transform.localPosition.z);
			right_bg2.depth = 1;
			right_bg1.depth = 2;
		}
        // Deferred setup requested by StartBattleWithLog. It sits after the scrolling, so the
        // background still moves on that frame.
        if(initial_scene)
        {
            InitialBattleWithLog();
            initial_scene = false;
        }
    }

    /// <summary>
    /// Instantiates the scene prefab at the z given by CommonData.GetDepth(). DismissPanel hands
    /// that same z back through SubDepth, so the z must not change in between. If the prefab load
    /// returns null, the music is left alone and null is returned.
    /// </summary>
    public static GameObject LaunchBattleScene()
    {
        GameObject battle_obj = U3dCmn.GetObjFromPrefab("Battle/BattleScene");
        
        if (battle_obj != null)
        {
            battle_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            SoundManager.PlayBattleSound();
            SoundManager.StopMainSceneSound();
        }
        return battle_obj;
    }

    /// <summary>
    /// Releases the depth taken in LaunchBattleScene, destroys this object, stops the battle sound
    /// and resumes main music after 0.5. Unity destroys the object at the end of the frame, so the
    /// sound calls after Destroy still run.
    /// </summary>
    private void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
        SoundManager.StopBattleSound();
		PlayerInfoManager.instance.DelayPlayMainMusic(0.5f);
    }

    /// <summary>
    /// Entry point for playback. The order matters: InitialBattleScene needs now_combat_data, and
    /// it creates the slot objects that InitialBattleWithLog later activates by position.
    /// </summary>
    public void StartBattleWithLog(CombatData combat_data)
    {
        now_combat_data = combat_data;
        InitialBattleScene();
        initial_scene = true;
    }
    /// <summary>
    /// p31战斗流程需要打印log
    /// </summary>
    public void InitialBattleWithLog()
    {
        //p31战报攻击方军阵数据
        List<BattleMatrixData> left_matrix_list = new List<BattleMatrixData>();
        left_matrix_list.Clear();
        // If either army array is missing, nothing reaches InitialBattleData, no slot is activated
        // and StartBattle is never hooked to the tween.
        if (now_combat_data.AttackArmyArray == null || now_combat_data.DefenderArmyArray == null)
        {
            return;
        }
        for (int i = 0, length = now_combat_data.AttackArmyArray.Length; i < length; i++)
        {
            CombatLogArmyUnit army_unit = now_combat_data.AttackArmyArray[i];
            // The report's side-wide rates are fractions, turned into whole percents.
            // Convert.ToInt32 rounds to nearest with ties to even, so 0.25 gives 25 and 0.125
            // gives 12. Crit, resistance, accuracy and avoid are the same for every unit on a
            // side.
            BattleMatrixData matrix_data = new BattleMatrixData
            {
                PosX = (int)army_unit.nRow1,
                PosY = (int)army_unit.nCol2,
                SoldierID = (int)army_unit.nExcelID3,
                SoldierLevel = (int)army_unit.nLevel4,
                Num = (int)army_unit.nNum7,
                OriginalNum = (int)army_unit.nNum7,
                Atk = army_unit.fAtk5,
                Def = army_unit.fDef6,
                Crit = Convert.ToInt32(now_combat_data.fAttackerCrit * 100),
                Resistance = Convert.ToInt32(now_combat_data.fAttackerResist * 100),
                Accurate = Convert.ToInt32(now_combat_data.fAttackerAccurate * 100),
                Avoid = Convert.ToInt32(now_combat_data.fAttackerAvoid * 100),
                Attack = true,
                FinishAtk = false
            };
            left_matrix_list.Add(matrix_data);
        }
        // Missile and artillery support for the attacker reuse that side's crit and accuracy
        // percents.
        FleetSupportData left_fleet = new FleetSupportData
        {
            MissileAtk = now_combat_data.AttackerFleetMissileAtk,
            MissileRate = Convert.ToInt32(now_combat_data.AttackerFleetMissileRate * 100),
            MissileCrit = Convert.ToInt32(now_combat_data.fAttackerCrit * 100),
            MissileAccurate = Convert.ToInt32(now_combat_data.fAttackerAccurate * 100),
            MissileOpen = now_combat_data.AttackerFleetMissileOpen,
            ArtilleryAtk = now_combat_data.AttackerFleetArtilleryAtk,
            ArtilleryRate = Convert.ToInt32(now_combat_data.AttackerFleetArtilleryRate * 100),
            ArtilleryCrit = Convert.ToInt32(now_combat_data.fAttackerCrit * 100),
            ArtilleryAccurate = Convert.ToInt32(now_combat_data.fAttackerAccurate * 100),
            ArtilleryOpen = now_combat_data.AttackerFleetArtilleryOpen
        };
        //p31战报防守方军阵数据
        List<BattleMatrixData> right_matrix_list = new List<BattleMatrixData>();
        right_matrix_list.Clear();
        for (int i = 0, length = now_combat_data.DefenderArmyArray.Length; i < length; i++)
        {
            CombatLogArmyUnit army_unit = now_combat_data.DefenderArmyArray[i];
            // Same mapping as for the attacker, but with the defender's rates and Attack set to
            // false. Attack later decides which grid a tick's attacker is looked up in.
            BattleMatrixData matrix_data = new BattleMatrixData
            {
                PosX = (int)army_unit.nRow1,
                PosY = (int)army_unit.nCol2,
                SoldierID = (int)army_unit.nExcelID3,
                SoldierLevel = (int)army_unit.nLevel4,
                Num = (int)army_unit.nNum7,
                OriginalNum = (int)army_unit.nNum7,
                Atk = army_unit.fAtk5,
                Def = army_unit.fDef6,
                Crit = Convert.ToInt32(now_combat_data.fDefenderCrit * 100),
                Resistance = Convert.ToInt32(now_combat_data.fDefenderResist * 100),
                Accurate = Convert.ToInt32(now_combat_data.fDefenderAccurate * 100),
                Avoid = Convert.ToInt32(now_combat_data.fDefenderAvoid * 100),
                Attack = false,
                FinishAtk = false
            };
            right_matrix_list.Add(matrix_data);
        }
        FleetSupportData right_fleet = new FleetSupportData
        {
            MissileAtk = now_combat_data.DefenderFleetMissileAtk,
            MissileRate = Convert.ToInt32(now_combat_data.DefenderFleetMissileRate * 100),
            MissileCrit = Convert.ToInt32(now_combat_data.fDefenderCrit * 100),
            MissileAccurate = Convert.ToInt32(now_combat_data.fDefenderAccurate * 100),
            MissileOpen = now_combat_data.DefenderFleetMissileOpen,
            ArtilleryAtk = now_combat_data.DefenderFleetArtilleryAtk,
            ArtilleryRate = Convert.ToInt32(now_combat_data.DefenderFleetArtilleryRate * 100),
            ArtilleryCrit = Convert.ToInt32(now_combat_data.fDefenderCrit * 100),
            ArtilleryAccurate = Convert.ToInt32(now_combat_data.fDefenderAccurate * 100),
            ArtilleryOpen = now_combat_data.DefenderFleetArtilleryOpen
        };
        // bAttackerFirst is compared to 1, so any other value means the defender goes first.
        InitialBattleData(left_matrix_list.ToArray(), left_fleet, right_matrix_list.ToArray(), right_fleet, (int)now_combat_data.nRand, now_combat_data.bAttackerFirst == 1);
    }
    /// <summary>
    /// 测试战斗逻辑
    /// </summary>
    private void InitialServerData()
    {
        // Exercises the logic manager on its own with fixed armies. The data goes through the byte
        // path of the server format rather than through the scene.
        ServerBattleParam server_battle_param = new ServerBattleParam
            {
                RandomSeed1 = 0,//战斗伪随机数种子
                AttackFirst2 = 1,//攻击方是否先攻
                AttackCrit3 = 0f,//攻击方暴击
                AttackResistance4 = 0f,//攻击方抵抗
                AttackAvoid5 = 0f,//攻击方规避
                AttackAccurate6 = 0f,//攻击方命中
                DefenseCrit7 = 0,//防守方暴击
                DefenseResistance8 = 0f,//防守方抵抗
                DefenseAvoid9 = 0,//防守方规避
                DefenseAccurate10 = 0,//防守方命中
                AttackNum27 = 6,//攻击方队列数量
                DefenseNum28 = 6,//防守方队列数量
            };
        // Fields are written straight into the array elements, which relies on
        // ServerBattleMatrixData being a value type. Units are laid out by i / 3 for the row and i
        // % 3 for the column, so i = 4 gives row 1, column 1.
        ServerBattleMatrixData[] left_matrix_data = new ServerBattleMatrixData[6];
        for (int i = 0; i < left_matrix_data.Length; i++)
        {
            left_matrix_data[i].PosX1 = i / 3;
            left_matrix_data[i].PosY2 = i % 3;
            left_matrix_data[i].SoldierID3 = 2;
            left_matrix_data[i].SoldierLevel4 = 1;
            left_matrix_data[i].Atk5 = 10.0f;
            left_matrix_data[i].Def6 = 10.0f;
            left_matrix_data[i].Num7 = 50;
        }

        ServerBattleMatrixData[] right_matrix_data = new ServerBattleMatrixData[6];
        for (int i = 0; i < right_matrix_data.Length; i++)
        {
            right_matrix_data[i].PosX1 = i / 3;
            right_matrix_data[i].PosY2 = i % 3;
            right_matrix_data[i].SoldierID3 = 3;
            right_matrix_data[i].SoldierLevel4 = 1;
            right_matrix_data[i].Atk5 = 10.1f;
            right_matrix_data[i].Def6 = 10.1f;
            right_matrix_data[i].Num7 = 1;
        }
        // The blob holds the parameters, then all attacker units, then all defender units, and
        // each copy is offset by the lengths of the parts before it.
        byte[] server_battle_param_bytes = DataConvert.StructToByte(server_battle_param);
        byte[] left_matrix_data_bytes = DataConvert.StructArrayToByte(left_matrix_data);
        byte[] right_matrix_data_bytes = DataConvert.StructArrayToByte(right_matrix_data);
        byte[] all_data_bytes = new byte[server_battle_param_bytes.Length + left_matrix_data_bytes.Length + right_matrix_data_bytes.Length];
        Array.Copy(server_battle_param_bytes, 0, all_data_bytes, 0, server_battle_param_bytes.Length);
        Array.Copy(left_matrix_data_bytes, 0, all_data_bytes, server_battle_param_bytes.Length, left_matrix_data_bytes.Length);
        Array.Copy(right_matrix_data_bytes, 0, all_data_bytes, server_battle_param_bytes.Length + left_matrix_data_bytes.Length, right_matrix_data_bytes.Length);

        //克制关系
        SoldierCounterData[] counter_array = new SoldierCounterData[4];
        for (int i = 0; i < counter_array.Length; i++)
        {
            SoldierCounterData counter_data = new SoldierCounterData();
            counter_data.SoldierID1 = i + 1;
            counter_data.CounterSoldierID2 = ((i + 1) + 1) % 4;
            counter_data.CounterRate3 = 1.2f;
            counter_array[i] = counter_data;
        }
        byte[] soldier_counter = DataConvert.StructArrayToByte(counter_array);

        // Re-initializes before each of the three runs, so every StartBattle begins from the same
        // input.
        for (int i = 0; i < 3; i++)
        {
            int initial_times = logic_manager.InitialServerData(all_data_bytes, soldier_counter);
            logic_manager.StartBattle();
        }
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitialBattleScene()
    {
        // Fills both name plates, then creates six troop objects per side as children at fixed
        // spots, each set up through InitialInactive. InitialBattleData later activates only the
        // slots that have units.
        left_char_icon.spriteName = U3dCmn.GetCharSmpIconName((int)now_combat_data.AttackerHeadID);
        left_char_name_label.text = now_combat_data.AttackerName;
        left_char_level_label.text = now_combat_data.AttackerLevel.ToString();
        right_char_icon.spriteName = U3dCmn.GetCharSmpIconName((int)now_combat_data.DefenderHeadID);
        right_char_name_label.text = now_combat_data.DefenderName;
        right_char_level_label.text = now_combat_data.DefenderLevel.ToString();

        // Left slots 0 to 2 sit at z -2 and slots 3 to 5 at z -1. On the right side it is the
        // other way round.
        left_pos_array = new Vector3[6];
        left_rotation_array = new Quaternion[6];
        left_pos_array[0] = new Vector3(0, 0, -2);
        // Setting eulerAngles on an array element changes the stored quaternion in place, which
        // would not compile on a List element. Left slots face 63.5 degrees and right slots face
        // 243.5, which is exactly opposite.
        left_rotation_array[0].eulerAngles = new Vector3(0, 0, 63.5f);
        left_pos_array[1] = new Vector3(80, 25, -2);
        left_rotation_array[1].eulerAngles = new Vector3(0, 0, 63.5f);
        left_pos_array[2] = new Vector3(160, 50, -2);
        left_rotation_array[2].eulerAngles = new Vector3(0, 0, 63.5f);
        left_pos_array[3] = new Vector3(-20, -70, -1);
        left_rotation_array[3].eulerAngles = new Vector3(0, 0, 63.5f);
        left_pos_array[4] = new Vector3(60, -45, -1);
        left_rotation_array[4].eulerAngles = new Vector3(0, 0, 63.5f);
        left_pos_array[5] = new Vector3(140, -20, -1);
        left_rotation_array[5].eulerAngles = new Vector3(0, 0, 63.5f);

        right_pos_array = new Vector3[6];
        right_rotation_array = new Quaternion[6];
        right_pos_array[0] = new Vector3(160, 40, -1);
        right_rotation_array[0].eulerAngles = new Vector3(0, 0, 243.5f);
        right_pos_array[1] = new Vector3(80, 15, -1);
        right_rotation_array[1].eulerAngles = new Vector3(0, 0, 243.5f);
        right_pos_array[2] = new Vector3(0, -10, -1);
        right_rotation_array[2].eulerAngles = new Vector3(0, 0, 243.5f);
        right_pos_array[3] = new Vector3(140, -30, -2);
        right_rotation_array[3].eulerAngles = new Vector3(0, 0, 243.5f);
        right_pos_array[4] = new Vector3(60, -55, -2);
        right_rotation_array[4].eulerAngles = new Vector3(0, 0, 243.5f);
        right_pos_array[5] = new Vector3(-20, -80, -2);
        right_rotation_array[5].eulerAngles = new Vector3(0, 0, 243.5f);
        for (int i = 0; i < left_pos_array.Length; i++)
        {
            GameObject left_troop_item = NGUITools.AddChild(LeftScene, LeftTroopItem);
            left_troop_item.transform.localPosition = left_pos_array[i];
            left_troop_item.transform.localRotation = left_rotation_array[i];
            // The slot index maps to a grid cell by i / MAX_COLUMN and i % MAX_COLUMN, the same
            // row and column that PosX and PosY use in the report.
            int index_row = i / BattleLogicManager.MAX_COLUMN;
            int index_column = i % BattleLogicManager.MAX_COLUMN;
            left_troop_item.GetComponent<BattleMatrix>().InitialInactive(true);
            LeftObjs[index_row, index_column] = left_troop_item;
        }
        for (int i = 0; i < right_pos_array.Length; i++)
        {
            GameObject right_troop_item = NGUITools.AddChild(RightScene, RightTroopItem);
            right_troop_item.transform.localPosition = right_pos_array[i];
            right_troop_item.transform.localRotation = right_rotation_array[i];
            int index_row = i / BattleLogicManager.MAX_COLUMN;
            int index_column = i % BattleLogicManager.MAX_COLUMN;
            right_troop_item.GetComponent<BattleMatrix>().InitialInactive(false);
            RightObjs[index_row, index_column] = right_troop_item;
        }
    }


    /// <summary>
    /// Activates the slot named by each unit's PosX and PosY and initialises it once per entry, in
    /// list order. The logic manager gets the same arrays plus the shared counter table, and then
    /// the VS animation and the entry tweens start. The battle itself begins only when the right
    /// side's tween finishes and calls StartBattle.
    /// </summary>
    public void InitialBattleData(BattleMatrixData[] attack_matrix, FleetSupportData attack_fleet, BattleMatrixData[] defense_matrix, FleetSupportData defense_fleet, int random_seed, bool self_first)
    {
        for (int i = 0; i < attack_matrix.Length; i++)
        {
            BattleMatrixData left_matrix = attack_matrix[i];
            GameObject cur_object = LeftObjs[left_matrix.PosX, left_matrix.PosY];
            cur_object.SetActive(true);
            BattleMatrix battle_matrix = cur_object.GetComponent<BattleMatrix>();
            battle_matrix.InitialMatrixData(left_matrix);
        }
        for (int i = 0; i < defense_matrix.Length; i++)
        {
            BattleMatrixData right_matrix = defense_matrix[i];
            GameObject cur_object = RightObjs[right_matrix.PosX, right_matrix.PosY];
            cur_object.SetActive(true);
            BattleMatrix battle_matrix = cur_object.GetComponent<BattleMatrix>();
            battle_matrix.InitialMatrixData(right_matrix);
        }
        logic_manager.InitialData(attack_matrix, attack_fleet, defense_matrix, defense_fleet, CommonMB.SoldierCounterList, random_seed, self_first);
        PlayStartAnim();
        left_troop_tween.Play(true);
        right_troop_tween.Play(true);
        right_troop_tween.onFinished = StartBattle;

    }

    /// <summary>
    /// Calls Move on every slot in both grids, active or not, and starts the tick loop after 0.5
    /// through a coroutine. The coroutine is started by its name string, so renaming
    /// StartBattleCountdown breaks it without a compile error.
    /// </summary>
    public void StartBattle(UITweener tween)
    {
        StartCoroutine("StartBattleCountdown");
        foreach (GameObject cur_object in LeftObjs)
        {
            BattleMatrix battle_matrix = cur_object.GetComponent<BattleMatrix>();
            battle_matrix.Move();
        }
        foreach (GameObject cur_object in RightObjs)
        {
            BattleMatrix battle_matrix = cur_object.GetComponent<BattleMatrix>();
            battle_matrix.Move();
        }
    }

    private IEnumerator StartBattleCountdown()
    {
        yield return new WaitForSeconds(0.5f);
        BattleTick();
    }

    /// <summary>
    /// One step of the loop. The animation callback is set before each Tick and cleared inside
    /// BattleTickCallback, so each assignment serves one tick. When Tick returns true, the report
    /// goes to EndBattleCallback, the final round is shown, and ColseCountdown, also started by
    /// name, closes the panel after 1.
    /// </summary>
    private void BattleTick()
    {
        logic_manager.ShowAnimationCallBack = BattleTickCallback;
        //战斗结束
        if (logic_manager.Tick())
        {
            // end callback
            if (EndBattleCallback != null)
            {
                EndBattleCallback(now_combat_data);
            }

            // Turns are counted in pairs with integer division: 3 attack rounds and 2 defense
            // rounds give 5 / 2 + 1 = 3.
            int round = (BattleLogicManager.AttackRound + BattleLogicManager.DefenseRound) / 2 + 1;
            battle_round.text = string.Format(U3dCmn.GetWarnErrTipFromMB(279), round, BattleLogicManager.max_tick);
            StartCoroutine("ColseCountdown");
        }
       
    }

    private IEnumerator ColseCountdown()
    {
        yield return new WaitForSeconds(1f);
        DismissPanel();
    }

    /// <summary>
    /// Takes the attacker's slot from the left grid when AttackData.Attack is true and from the
    /// right grid otherwise. When its Attack animation ends, that slot hands control to
    /// AttackFinish.
    /// </summary>
    private void BattleTickCallback(BattleTickData battle_data)
    {
        battle_tick_data = battle_data;
        if (battle_tick_data.AttackData.Attack)
        {
            BattleMatrix attack_matrix = LeftObjs[battle_tick_data.AttackData.PosX, battle_tick_data.AttackData.PosY].GetComponent<BattleMatrix>();
            attack_matrix.AnimEndCallBack = AttackFinish;
            attack_matrix.Attack(battle_tick_data);
        }
        else
        {
            BattleMatrix attack_matrix = RightObjs[battle_tick_data.AttackData.PosX, battle_tick_data.AttackData.PosY].GetComponent<BattleMatrix>();
            attack_matrix.AnimEndCallBack = AttackFinish;
            attack_matrix.Attack(battle_tick_data);
        }
        int round = (BattleLogicManager.AttackRound + BattleLogicManager.DefenseRound) / 2 + 1;
        battle_round.text = string.Format(U3dCmn.GetWarnErrTipFromMB(279), round, BattleLogicManager.max_tick);
        logic_manager.ShowAnimationCallBack = null;
    }

    /// <summary>
    /// Runs when the attacker's animation ends and starts the reactions on the opposite side's
    /// grid. The loop continues only through DefenseFinish, which is hooked to the last defender to
    /// react, so DefenseData needs at least one entry.
    /// </summary>
    private void AttackFinish(BattleMatrix from_matrix)
    {
        from_matrix.AnimEndCallBack = null;
        GameObject[,] attack_matrix_array = LeftObjs;
		if(battle_tick_data.AttackData.Attack)
		{
			attack_matrix_array = RightObjs;
		}
        //火炮军团和远古战车横阵
        if (battle_tick_data.AttackData.SoldierID == 4 || battle_tick_data.AttackData.SoldierID == 16 || battle_tick_data.AttackData.SoldierID == 17)
        {
            //纵阵延迟时间用
            int pos_time = 0;
            //横阵延迟时间用
            int norm_time = 0;
            // Holds the total cell count, MAX_ROW times MAX_COLUMN. The fourth Defense argument in
            // this branch is 1 + 0.1 times that count.
            int col_count = BattleLogicManager.MAX_ROW * BattleLogicManager.MAX_COLUMN;
            // For soldier IDs 4, 16 and 17, every cell of the grid is played in row-major order,
            // hit or not. Empty cells get the blank result from GetBattleResultData.
            for (int row = 0; row < BattleLogicManager.MAX_ROW; row++)
            {
                for (int col = 0; col < BattleLogicManager.MAX_COLUMN; col++)
                {
                    BattleResultData result_data = GetBattleResultData(row, col);
                    //如果防守方是士兵
                    if (result_data.SoldierID > 0)
                    {
                        BattleMatrix cur_matrix = attack_matrix_array[row, col].GetComponent<BattleMatrix>();
                        // norm_time counts only hit cells. The callback therefore goes to the hit
                        // cell whose count equals the number of DefenseData entries minus one.
                        if (norm_time == battle_tick_data.DefenseData.Length - 1)
                        {
                            cur_matrix.AnimEndCallBack = DefenseFinish;
                        }
                        // pos_time is the cell's row-major index, so ID 4 delays each cell by 0.1
                        // more than the last. ID 16 delays by 0.2 per column, and ID 17 has no
                        // delay.
                        if (battle_tick_data.AttackData.SoldierID == 4)
                        {
                            //火炮军团提前移动一下
                            cur_matrix.Defense(battle_tick_data.AttackData, result_data, pos_time * 0.1f, 1 + 0.1f * col_count);
                        }else if(battle_tick_data.AttackData.SoldierID == 16)
						{
							//远古战车要考虑五大战车
							cur_matrix.Defense(battle_tick_data.AttackData, result_data, col*0.2f, 1 + 0.1f * col_count);
						} else {
							cur_matrix.Defense(battle_tick_data.AttackData, result_data,0, 1 + 0.1f*col_count);
						}
                        norm_time++;
                    }
                    else
                    {
                        BattleMatrix cur_matrix = attack_matrix_array[row, col].GetComponent<BattleMatrix>();
						if (battle_tick_data.AttackData.SoldierID == 4)
						{
							//火炮军团提前移动一下
							cur_matrix.Defense(battle_tick_data.AttackData, result_data, pos_time * 0.1f, 1 + 0.1f * col_count);
						}else if(battle_tick_data.AttackData.SoldierID == 16)
						{
							//远古战车要考虑五大战车
							cur_matrix.Defense(battle_tick_data.AttackData, result_data, col*0.2f, 1 + 0.1f * col_count);
						} else {
							cur_matrix.Defense(battle_tick_data.AttackData, result_data,0, 1 + 0.1f*col_count);
						}
                    }
                    pos_time++;
                }
            }
        }
        else
        {
            // Other attackers play only the cells listed in DefenseData, in list order, and the
            // last entry gets DefenseFinish.
            for (int i = 0, length = battle_tick_data.DefenseData.Length; i < length; i++)
            {
                BattleResultData result_data = battle_tick_data.DefenseData[i];
                BattleMatrix cur_matrix = attack_matrix_array[result_data.PosX, result_data.PosY].GetComponent<BattleMatrix>();
                if (i == battle_tick_data.DefenseData.Length - 1)
                {
                    cur_matrix.AnimEndCallBack = DefenseFinish;
                }
                // The stagger follows the attacking slot's own soldier ID. For 2 and 3, entry i is
                // delayed i * 0.2 and the fourth argument is 1 + 0.2 * length, so three targets
                // get delays 0, 0.2 and 0.4 with 1.6. Other IDs play at once with 1.
                if (from_matrix.now_matrix_data.SoldierID == 2)
                {
                    cur_matrix.Defense(battle_tick_data.AttackData, result_data, i*0.2f, 1 + 0.2f*length);
                }else if(from_matrix.now_matrix_data.SoldierID == 3)
                {
                    cur_matrix.Defense(battle_tick_data.AttackData, result_data, i*0.2f, 1 + 0.2f*length);
                }else
                {
                    cur_matrix.Defense(battle_tick_data.AttackData, result_data, 0, 1);
                }
                
            }
        }
    }

    /// <summary>
    /// Searches the current tick's DefenseData for a cell, and the first match wins. A miss returns
    /// a new BattleResultData, which AttackFinish treats as empty unless its SoldierID is positive.
    /// </summary>
    private BattleResultData GetBattleResultData(int posx, int posy)
    {
        BattleResultData result_data = new BattleResultData();
        for (int j = 0, defense_length = battle_tick_data.DefenseData.Length; j < defense_length; j++)
        {
            BattleResultData cur_data = battle_tick_data.DefenseData[j];
            if (cur_data.PosX == posx && cur_data.PosY == posy)
            {
                return cur_data;
            }
        }
        return result_data;
    }

    /// <summary>
    /// Closes the loop. It clears the handler on the finishing slot so it cannot fire again for
    /// this tick, then runs the next BattleTick.
    /// </summary>
    private void DefenseFinish(BattleMatrix from_matrix)
    {
        from_matrix.AnimEndCallBack = null;
        BattleTick();
    }

    /// <summary>
    /// Moves the V and S icons linearly over 0.2 from wherever they are to x -19 and x 19. Only the
    /// V tween chains into PlayVSAnim.
    /// </summary>
    public void PlayStartAnim()
    {
        v_icon.SetActive(true);
        s_icon.SetActive(true);
        Vector3 to_pos = new Vector3(-310, 0, -1);
        Vector3 from_pos = new Vector3(-19, 0, -1);
        TweenPosition tween_position = TweenPosition.Begin(v_icon, 0.2f, from_pos);
        if (tween_position != null)
        {
            tween_position.method = UITweener.Method.Linear;
            tween_position.Play(true);
            tween_position.onFinished = PlayVSAnim;
        }
        to_pos = new Vector3(310, 0, -1);
        from_pos = new Vector3(19, 0, -1);
        tween_position = TweenPosition.Begin(s_icon, 0.2f, from_pos);
        if (tween_position != null)
        {
            tween_position.method = UITweener.Method.Linear;
            tween_position.Play(true);
        }
    }

    /// <summary>
    /// Shows and plays the VS sprite with its sound. When the clip ends, VSAnimComplete hides the
    /// sprite along with both letters.
    /// </summary>
    public void PlayVSAnim(UITweener tw)
    {
        SoundManager.PlayVSSound();
        vs_anim.gameObject.SetActive(true);
        vs_anim.Play();
        vs_anim.animationCompleteDelegate = VSAnimComplete;
    }

    public void VSAnimComplete(tk2dAnimatedSprite anim, int clip)
    {
        vs_anim.gameObject.SetActive(false);
        v_icon.SetActive(false);
        s_icon.SetActive(false);
    }

    /// <summary>
    /// Ends playback at once. It reports the same data as a natural finish, then dismisses without
    /// the wait of 1.
    /// </summary>
    private void SkipBattle()
    {
        if (EndBattleCallback != null)
        {
            EndBattleCallback(now_combat_data);
        }
        DismissPanel();
    }
}

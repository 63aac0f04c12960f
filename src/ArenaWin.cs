/*
 * Arena window with three tabs: challenge opponents, ranking pages, and the troop layout uploaded
 * as the player's arena defence. Awake creates fixed pools of list items and deployment slots. A
 * tab change requests data through ArenaManager, whose reply messages InitialData to show the
 * checked tab and fill pooled items from the manager's lists. Layout editing uses two public
 * static Hashtables: select_soldier_map maps slot position to a chosen ArmyUnit, and
 * own_soldier_map holds a copy of the player's soldiers, keyed "excelId_level", minus what has
 * been placed. is_mirror switches between showing the uploaded layout and editing a new one that
 * SaveMirrorData uploads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GAMECMD;
using CMNCMD;

public class ArenaWin : MonoBehaviour
{
    /// 逢쇳봺Item궻Max
    public const uint challenge_item_max = 5;

    /// My 쐑Label
    public UILabel my_rank_label;
    /// My 륀쮛Label
    public UILabel my_name_label;
    /// My 륁와Label
    public UILabel my_level_label;
    /// My 썭秋궗뤰
    public UILabel my_point_label;

    /// 逢쇳봺Object
    public GameObject challenge_obj;
    /// 逢쇳봺Tab
    public UICheckbox challenge_tab;
    /// 逢쇳봺궸Item
    public GameObject challenge_item;
    /// 쌳웾궸Panel
    public UIDraggablePanel challenge_panel;
    /// Grid
    public UIGrid challenge_grid;

    /// CDObject
    public GameObject cd_obj;
    /// CDLabel
    public UILabel cd_label;
    /// 쨬쟥얜니콾Object
    public GameObject buy_challenge_btn;
    /// 윊궶윟욕퉬
    public UILabel buy_challenge_label;

    /// 썭Object
    public GameObject rank_obj;
    /// 썭Tab
    public UICheckbox rank_tab;
    /// 썭궸Item
    public GameObject rank_item;
    /// 쌳웾궸Panel
    public UIDraggablePanel rank_panel;
    /// Grid
    public UIGrid rank_grid;
    /// 썭쮘윟
    public UILabel page_label;

    /// 쭬쮕Object
    public GameObject deploy_obj;
    /// 쭬쮕Tab
    public UICheckbox deploy_tab;
    /// 쭬쮕Item
    public GameObject mirror_obj;
    /// 쭬쮕궸Item
    public GameObject mirror_item;

    /// 퉬
    public UILabel com_label;

    /// 瘙Object
    public GameObject operate_btn_obj;
    /// Save
    public GameObject deploy_btn;

    /// 逢쇳봺궸ItemArray
    private GameObject[] challenge_item_array = new GameObject[challenge_item_max];
    /// 썭궸ItemArray
    private GameObject[] rank_item_array = new GameObject[ArenaManager.item_num_max];

    /// <summary>
    /// OpenWindow sets this flag and the next Update consumes it, so the first data request is sent
    /// once, after the window is set up.
    /// </summary>
    private bool initial_ui = false; //붊뺈젅愕

    /// Now臁냂쌼
    private uint now_page_num = 1;
    /// 抓갲귩창귢쀍궻E큶->혿쀑놵
    public static Hashtable select_soldier_map = new Hashtable();
    /// 썱뉛궻E큶->퉬
    public static Hashtable own_soldier_map = new Hashtable();
    /// 쌣OÇ
    public List<GameObject> soldier_list = new List<GameObject>();
    /// 쭬쮕궸뿣롱?
    public static bool is_mirror = true;

    /// <summary>
    /// Scales the window for iPhone or iPad; other devices keep the prefab's scale.
    /// </summary>
    void Awake()
    {
        //叡
        if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }

        //逢쇳봺Item
        for (int i = 0; i < challenge_item_max; i++)
        {
            // Challenge items are created hidden and named with two zero-padded digits, for
            // example item03, then reused on every refresh.
            GameObject temp = NGUITools.AddChild(challenge_grid.gameObject, challenge_item);
            temp.name = string.Format("item{0:D2}", i);
            temp.SetActive(false);
            challenge_item_array[i] = temp;
        }
        //썭Item
        for (int i = 0; i < ArenaManager.item_num_max; i++)
        {
            GameObject temp = NGUITools.AddChild(rank_grid.gameObject, rank_item);
            temp.name = string.Format("item{0:D2}", i);
            temp.SetActive(false);
            rank_item_array[i] = temp;
        }

        //쭬쮕Item
        soldier_list.Clear();
        // Creates one slot per troop position, and each slot is addressed later by its index.
        for (int i = 0; i < SoldierManager.MaxTroopNum; ++i)
        {
            string name = string.Format("Pos{0}", i);
            GameObject soldier = NGUITools.AddChild(mirror_obj, mirror_item);
            soldier.name = name;
            // A slot index splits into row = i / MAX_COLUMN and col = i % MAX_COLUMN; InitialData
            // reverses this with row * MAX_COLUMN + col. Rows step 110 units left and columns 55
            // down; with MAX_COLUMN 3, slot 4 is row 1, column 1, at (5, -55).
            int row = i / BattleLogicManager.MAX_COLUMN;
            int col = i % BattleLogicManager.MAX_COLUMN;
            soldier.transform.localPosition = new Vector3(-row * 110 + 115, -col * 55, 0);
            soldier_list.Add(soldier);
        }

        challenge_obj.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
        // On the first frame after OpenWindow the window resets to page 1 and mirror view and
        // requests data for the checked tab.
        if (initial_ui)
        {
            challenge_obj.SetActive(false);
            now_page_num = 1;
            GetArenaData();

            initial_ui = false;
            is_mirror = true;
        }
    }

    //뭷맟WindowObject
    public static GameObject OpenWindow()
    {
        GameObject oWin = U3dCmn.GetObjFromPrefab("Arena/ArenaWin");
        if (oWin != null)
        {
            // Places the window at the next depth, which DismissPanel releases later.
            oWin.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            oWin.GetComponent<ArenaWin>().initial_ui = true;

            select_soldier_map.Clear();
            // Clears earlier selections and takes a new clone of SoldierManager's soldier map as
            // the pool to place from. Removing keys from the clone leaves SoldierManager's table
            // unchanged.
            own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();
        }
        return oWin;
    }

    //뢳뤲Panel
    void DismissPanel()
    {
        // Releases the depth slot taken in OpenWindow before destroying the window.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    //Tab턂
    void ChangePanel()
    {
        // Every tab change returns to page 1 and mirror view. The challenge tab is refused while
        // no troops are uploaded: a prompt appears and the deploy tab is checked instead.
        now_page_num = 1;
        is_mirror = true;
        if (challenge_tab.isChecked && !ArenaManager.instance.upload_troops)
        {
            U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(297));
            deploy_tab.isChecked = true;
            return;
        }
        GetArenaData();
    }

    //썭뉩돿
    void GetArenaData()
    {
        // Hides the checked tab's panel until the reply's InitialData shows it again; only the
        // first checked tab is requested, in the order challenge, rank, deploy.
        if (challenge_tab.isChecked)
        {
            challenge_obj.SetActive(false);
            ArenaManager.instance.GetChallengeData();
        }
        else if (rank_tab.isChecked)
        {
            rank_obj.SetActive(false);
            ArenaManager.instance.GetRankData(now_page_num - 1, (uint)ArenaManager.item_num_max);
        }
        else if (deploy_tab.isChecked)
        {
            deploy_obj.SetActive(false);
            ArenaManager.instance.GetMirrorData();
        }
    }

    //쟻
    public void InitialData()
    {
        #region 逢쇳봺

        if (challenge_tab.isChecked)
        {
            // With no uploaded troops the window falls back to the deploy tab and draws nothing
            // for the challenge tab.
            if(!ArenaManager.instance.upload_troops)
            {
                deploy_tab.isChecked = true;
                return;
            }

            challenge_obj.SetActive(true);

            //CDoý
            if (ArenaManager.instance.challenge_left_time > 0)
            {
                cd_obj.SetActive(true);
                buy_challenge_btn.SetActive(false);

                //CDt
                StopCoroutine("ChallengeCountdown");
                StartCoroutine("ChallengeCountdown", (int)ArenaManager.instance.challenge_left_time);
            }
            else
            {
                if (ArenaManager.instance.left_challenge_times == 0)
                {
                    buy_challenge_btn.SetActive(true);
                    // The price rises linearly with purchases: BasicPrice + bought × AddPrice. For
                    // example, base 10, step 5 and 2 bought shows 20.
                    buy_challenge_label.text = (ArenaManager.instance.buy_challenge_times * CommonMB.Arena_Info.AddPrice + CommonMB.Arena_Info.BasicPrice).ToString();
                    cd_label.gameObject.SetActive(false);
                }
                else
                {
                    buy_challenge_btn.SetActive(false);
                    cd_label.gameObject.SetActive(true);
                }
                cd_obj.SetActive(false);

                //CDt
                StopCoroutine("ChallengeCountdown");
                cd_label.text = "Challenges left: " + ArenaManager.instance.left_challenge_times + "";
            }

            my_rank_label.text = ArenaManager.instance.my_rank.ToString();
            my_level_label.text = CommonData.player_online_info.Level.ToString();
            my_name_label.text = CommonData.player_online_info.CharName;

            if (ArenaManager.instance.event_open == 1)
            {
                // While the event flag is 1, the shown points are the event score for the player's
                // rank times the server's multiple, formatted through message 352.
                my_point_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(352), (U3dCmn.GetArenaEventScore(ArenaManager.instance.my_rank) * ArenaManager.instance.challenge_multiple));
            }
            else
            {
                my_point_label.text = string.Empty;
            }

            //영qErrItem
            int i = 0;
            // Fills one pooled item per opponent. The shared i then continues into the second
            // loop, which hides the unused items.
            for (; i < ArenaManager.instance.arena_list.Count; i++)
            {
                challenge_item_array[i].SetActive(true);
                challenge_item_array[i].GetComponent<ChallengeItem>().InitialData(ArenaManager.instance.arena_list[i]);
            }
            //궥톶Item
            for (; i < challenge_item_max; i++)
            {
                challenge_item_array[i].SetActive(false);
            }
            challenge_grid.Reposition();
        }

        #endregion

        #region 썭

        else if (rank_tab.isChecked)
        {
            rank_obj.SetActive(true);

            //[Condition] 맕낅쐑췌Page101쳜Max맯Now맕Page궕Max췟궶귢쀍Max
            int max_page = GetPageNum((int)ArenaManager.instance.total_rank_num);
            if (now_page_num > max_page)
            {
                now_page_num = (uint)max_page;
            }
         
            //영qItem
            int i = 0;
            for (; i < ArenaManager.instance.rank_list.Count; i++)
            {
                rank_item_array[i].SetActive(true);
                rank_item_array[i].GetComponent<ArenaRankItem>().InitialData(ArenaManager.instance.rank_list[i]);
            }
            //궥톶Item
            for (; i < ArenaManager.item_num_max; i++)
            {
                rank_item_array[i].SetActive(false);
            }
            rank_grid.Reposition();
            // After the refill the draggable panel's position is reset for the new page.
            rank_panel.ResetPosition();

            page_label.text = now_page_num + "/" + max_page;
        }

        #endregion

        #region 쭬쮕

        else if (deploy_tab.isChecked)
        {
            deploy_obj.SetActive(true);

            // The shown command value is the character's base value plus its added value.
            com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();

            //쭬쮕싩1
            if (is_mirror)
            {
                operate_btn_obj.SetActive(false);
                deploy_btn.SetActive(true);

                //놜놅
                for (int i = 0; i < SoldierManager.MaxTroopNum; ++i)
                {
                    soldier_list[i].GetComponent<MirrorItem>().InitialMirrorData(new ArmyDeploy());
                }
                //Data퓀
                for (int i = 0, j = ArenaManager.instance.mirror_list.Count; i < j; ++i)
                {
                    ArmyDeploy temp_ad = ArenaManager.instance.mirror_list[i];

                    int temp_index = (int)(temp_ad.nRow1 * BattleLogicManager.MAX_COLUMN + temp_ad.nCol2);
                    GameObject temp_obj = soldier_list[temp_index];
                    MirrorItem mi = temp_obj.GetComponent<MirrorItem>();
                    mi.InitialMirrorData(temp_ad);
                }
            }
            else
            {
                // Edit view shows the operate buttons and draws each slot from its own index.
                operate_btn_obj.SetActive(true);
                deploy_btn.SetActive(false);

                for (int i = 0; i < soldier_list.Count; i++)
                {
                    MirrorItem mi = soldier_list[i].GetComponent<MirrorItem>();
                    mi.InitialSoldierData(i);
                }
            }
        }

        #endregion
    }

    //CDt
    IEnumerator ChallengeCountdown(int left_time)
    {
        // The remaining time is recomputed each second from a fixed end time rather than
        // decremented. When it reaches zero the label is cleared and arena info is re-requested,
        // and that reply redraws the cooldown area.
        int end_time = DataConvert.DateTimeToInt(DateTime.Now) + left_time;
        int sec = left_time;

        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec >= 0)
            {
                cd_label.text = "CD: " + U3dCmn.GetTimeStrFromSec(sec) + " (" + ArenaManager.instance.left_challenge_times + ")";
            }
            
            yield return new WaitForSeconds(1f);
        }

        cd_label.text = string.Empty;

        ArenaManager.instance.GetChallengeData();
    }

    //巚궖
    void NextPage()
    {
        // Moves forward only while below the page count; each page change sends a request and the
        // reply redraws the tab.
        if (now_page_num < GetPageNum((int)ArenaManager.instance.total_rank_num))
        {
            now_page_num++;
            ArenaManager.instance.GetRankData(now_page_num - 1, (uint)ArenaManager.item_num_max);
        }
    }

    //뤵궖
    void PrevPage()
    {
        if (now_page_num > 1)
        {
            now_page_num--;
            ArenaManager.instance.GetRankData(now_page_num - 1, (uint)ArenaManager.item_num_max);
        }
    }

    //궘궳쌼랥랪랫퍢
    int GetPageNum(int num)
    {
        int page_num = 1;
        if (num > 0)
        {
            // This is ceiling division: 25 entries at 10 per page give (24 / 10) + 1 = 3 pages, 20
            // give 2, and zero or fewer give 1.
            page_num = (num - 1) / ArenaManager.item_num_max + 1;
        }
        return page_num;
    }

    #region 퉌Oする

    //혿Panel
    public void ChangeDeployPanel()
    {
        // Switches the deploy tab to edit view with no slots chosen.
        is_mirror = false;
        select_soldier_map.Clear();
        InitialData();
    }

    #endregion

    #region 韈쀄쭬쮕

    //굖귩뒀ぅ쌼윾韈
    public void BackToMirrorPanel()
    {
        is_mirror = true;
        InitialData();
    }

    #endregion

    #region 抓갲à

    //썴戮抓갲à뉲
    public void OpenSelectSoldierWin(int position)
    {
        GameObject win = SelectSoldierWin.OpenWindow();
        // Opens the selector for one slot with the current selections and registers
        // FinishSelectSoldier as its static completion callback.
        win.GetComponent<SelectSoldierWin>().InitialData(position, select_soldier_map);

        SelectSoldierWin.FinishSelectCallBack = new SelectSoldierWin.FinishSelectDelegate(FinishSelectSoldier);
    }

    //썳RgS
    public void UnSelectSoldier(int position)
    {
        InitialData();
    }

    //抓갲à퀗쬯
    public void FinishSelectSoldier(int position, ArmyUnit select_soldier, uint soldier_num)
    {
        //쐼퀸
        if (select_soldier_map.Contains(position))
        {
            // Stores the chosen unit with the chosen count at the slot, replacing any unit already
            // there.
            select_soldier.nNum3 = soldier_num;
            select_soldier_map[position] = select_soldier;
        }
        else
        {
            select_soldier.nNum3 = soldier_num;
            select_soldier_map.Add(position, select_soldier);
        }

        //썱뉛샧꿮퀸alphakey
        string temp_id = select_soldier.nExcelID1+"_"+select_soldier.nLevel2;
        if (own_soldier_map.Contains(temp_id))
        {
            ArmyUnit own_au = (ArmyUnit)own_soldier_map[temp_id];
            if(own_au.nNum3 > select_soldier.nNum3)
            {
                own_au.nNum3 -= select_soldier.nNum3;
                own_soldier_map[temp_id] = own_au;
            }
            else //궥톶
            {
                own_soldier_map.Remove(temp_id);
            }
        }

        InitialData();
    }

    #endregion

    #region 띮瘙

    //띮볊Cray
    public void MaxForce()
    {     
        //샮얙
        own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();
        select_soldier_map = SoldierManager.instance.MaxForce();

        //「닯궼됴궴써뒥궙귔맟
        foreach (DictionaryEntry de in select_soldier_map)
        {
            ArmyUnit select_army = (ArmyUnit)de.Value;
            string temp_id = select_army.nExcelID1 + "_" + select_army.nLevel2;
            if (own_soldier_map.Contains(temp_id))
            {
                ArmyUnit own_au = (ArmyUnit)own_soldier_map[temp_id];
                if (own_au.nNum3 > select_army.nNum3)
                {
                    own_au.nNum3 -= select_army.nNum3;
                    own_soldier_map[temp_id] = own_au;
                }
                else //궥톶
                {
                    own_soldier_map.Remove(temp_id);
                }
            }
        }

        if (select_soldier_map.Count <= 0)
        {
            U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(270));
        }

        InitialData();
    }

    #endregion

    #region Save쭬쮕

    //Save쭬쮕
    void SaveMirrorData()
    {
        //쌣회Save
        ArmyDeploy[] temp_addarray = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
        ArenaManager.instance.UploadMirrorData(temp_addarray);
    }

    #endregion

    #region 퉬궸

    //퉬궸
    void AddCom()
    {
        SkillManager.instance.OpenAddComWin();
    }

    #endregion

    #region 逢쇳봺놮썦

    //逢쇳봺놮썦
    void OpenChallengeLogWin()
    {
        ChallengeLogWin.OpenWindow();
    }

    #endregion

    #region y빳씌

    //빳씌
    void BuyChallenge()
    {
        ArenaManager.instance.BuyChallengeTime();
    }

    #endregion

    #region 궸쳄CD

    //궸쳄CD
    void AccArenaCD()
    {
        ArenaManager.instance.AccCD();
    }

    #endregion

    #region 봍뤶

    //뤶
    void OpenHelpInfo()
    {
        SettingWin.OpenHelpArena = true;
        SettingWin.OpenWindow();
    }

    #endregion
}

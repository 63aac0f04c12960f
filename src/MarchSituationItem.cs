/*
 * Drives one row of the army-status list, which can show a march, a resource or crystal
 * collection, a sent assist, a siege, home defense, a BT stage army or an alliance crystal
 * defense. Each Initial method sets the icon and labels for its case, stores the record it was
 * given, and binds the operate and detail buttons to the matching handlers. For marches,
 * collection and sieges, a coroutine started by name ticks once a second and turns an end
 * timestamp into a countdown label and a slider value. The click handlers read the stored records
 * later, so the Initial call must come before any click.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;
using System;

public class MarchSituationItem : MonoBehaviour {

    public UISprite icon;
    public UILabel target_label;
    public UILabel defense_label;
    public UILabel progress_label;
    public UISlider progress_slider;
    public GameObject detail_btn;
    public GameObject operate_btn;

    /// <summary>
    /// These hold the records passed to the Initial methods; the coroutines and click handlers read
    /// them back instead of taking arguments.
    /// </summary>
    private AttackMarchStatus now_march_data;
    private CollectMarchStatus now_collect_data;
    private SentAssistDefender now_assist_data;
    private SelfOccupy now_siege_data;
    private uint now_cave_id = 0;

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets up a march row: the icon comes from the march state and target type, the target text
    /// from nCombatType2, the operate button becomes speed-up, and nMarchTime4 is passed to the
    /// countdown as an end timestamp comparable with DataConvert.DateTimeToInt(DateTime.Now).
    /// </summary>
    public void InitialMarchData(AttackMarchStatus march_data)
    {
        now_march_data = march_data;
        // States 2 and 3 share the return icon; any other state leaves the icon as it was.
        if (march_data.nMarchType3 == 1)//行军状态 1，回城 2， 驻扎3
        {
            // While marching out, rune and build targets show the assist icon, siege targets the
            // siege icon, and every other target the plain outgoing icon.
            switch (march_data.nCombatType2)
            {
                case (uint)ArmyTargetType.ARMYTARGETTYPE_RUNE:
                    icon.spriteName = "march_assist";
                    break;
                case (uint)ArmyTargetType.ARMYTARGETTYPE_BUILD:
                    icon.spriteName = "march_assist";
                    break;
                case (uint)ArmyTargetType.ARMYTARGETTYPE_SIEGE:
                    icon.spriteName = "march_siege";
                    break;
                default:
                    icon.spriteName = "march_go";
                    break;
            }
        }
        else if ((march_data.nMarchType3 == 2) || (march_data.nMarchType3 == 3))
        {
            icon.spriteName = "march_return";
        }
        string target_name = string.Empty;
        // Types 1, 6, 105, 106, 108, 109, 130 and 131 all render as "name (x,y)", and type 2 uses
        // the leveled-name template; any other type leaves the target label empty.
        if (march_data.nCombatType2 == 1)//是城市
        {
            target_name = DataConvert.BytesToStr(march_data.szName9) + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 6)
        {
            target_name = DataConvert.BytesToStr(march_data.szName9) + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 2)
        {
            // For type 2 the name holds a resource id and a level joined by '*', so "3*5" gives id
            // 3 and level 5; without exactly two parts both stay 0, and a non-numeric part makes
            // UInt32.Parse throw.
            string[] splits = DataConvert.BytesToStr(march_data.szName9).Split(new char[] { '*' });
            UInt32 resource_id = 0;
            UInt32 level = 0;

            if (splits.Length == 2)
            {
                resource_id = UInt32.Parse(U3dCmn.CheckNullStr(splits[0]));
                level = UInt32.Parse(U3dCmn.CheckNullStr(splits[1]));
            }
            target_name = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_LEVELED_NAME), U3dCmn.GetWorldResName(resource_id), level, march_data.nPosX6, march_data.nPosY7);
        }
        else if (march_data.nCombatType2 == 105)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 106)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 108)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 109)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if(march_data.nCombatType2 == 130)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        else if (march_data.nCombatType2 == 131)
        {
            string name = DataConvert.BytesToStr(march_data.szName9);
            target_name = name + " (" + march_data.nPosX6.ToString() + "," + march_data.nPosY7.ToString() + ")";
        }
        target_label.text = target_name;
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_SPEED);
        UIEventListener.Get(operate_btn).onClick = SpeedUp;
        UIEventListener.Get(detail_btn).onClick = ShowMarchDetail;
        // Stopping first keeps a reused row from running two countdowns that write the same
        // labels; StopCoroutine with a string stops only coroutines started with a string, so both
        // calls use the name.
        StopCoroutine("MarchCountdown");
        StartCoroutine("MarchCountdown", (int)march_data.nMarchTime4);

    }

    /// <summary>
    /// Only the ore and crystal cave types get an icon, target text and countdown; the recall and
    /// detail buttons are bound for any type.
    /// </summary>
    public void InitialCollectData(CollectMarchStatus collect_data)
    {
        now_collect_data = collect_data;
        if (collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_ORE)
        {
            icon.spriteName = "march_collect";

            target_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_LEVELED_NAME),
                U3dCmn.GetWorldResName(collect_data.nType2), collect_data.nLevel3, collect_data.nPosX4, collect_data.nPosY5);
        }
        else if (collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_CRYSTAL)
        {
            icon.spriteName = "collect_crystal";
            target_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_LEVELED_NAME),
                U3dCmn.GetWarnErrTipFromMB((uint)WarnTipId.WT_CRYSTAL_MINE), collect_data.nLevel3, collect_data.nPosX4, collect_data.nPosY5);
        }
            operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        UIEventListener.Get(operate_btn).onClick = RecallTroops;
        UIEventListener.Get(detail_btn).onClick = ShowCollectDetail;

        // Ore and crystal need separate coroutines because they compute the collected amount
        // differently; nLeftTime6 is the end timestamp for both.
        if (collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_ORE)
        {
            StopCoroutine("CollectCountdown");
            StartCoroutine("CollectCountdown", (int)collect_data.nLeftTime6);
        }
        else if (collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_CRYSTAL)
        {
            StopCoroutine("CollectCrystalCountdown");
            StartCoroutine("CollectCrystalCountdown", (int)collect_data.nLeftTime6);
        }
    }

    /// <summary>
    /// 发送协防详细数据
    /// </summary>
    public void InitialAssistData(SentAssistDefender assist_data)
    {
        // Writing the rune target type into the collect record makes RecallTroops send this row to
        // RecallAssistArmy instead of a recall by position.
        now_collect_data.nCombatType11 = (uint)ArmyTargetType.ARMYTARGETTYPE_RUNE;
        now_assist_data = assist_data;
        icon.spriteName = "march_assist";
        defense_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_ASSIT_DEFENDER_SOMEBODY), DataConvert.BytesToStr(assist_data.szName4), assist_data.nPosX5, assist_data.nPosY6);
        target_label.text = string.Empty;
        progress_label.text = string.Empty;
        // Assist, defense, BT and alliance crystal rows have no timer, so the slider is hidden and
        // the progress text is cleared.
        progress_slider.gameObject.SetActive(false);
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        UIEventListener.Get(operate_btn).onClick = RecallTroops;
        UIEventListener.Get(detail_btn).onClick = ShowAssistDetail;
    }
    /// <summary>
    /// 发送围城详细信息
    /// </summary>
    public void InitialSiegeData(SelfOccupy siege_data)
    {
        now_siege_data = siege_data;
        icon.spriteName = "march_siege";
        target_label.text = DataConvert.BytesToStr(siege_data.szName3) + " (" + siege_data.nPosX4.ToString() + "," + siege_data.nPosY5.ToString() + ")";
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        // A siege recall goes through a confirmation popup and is not sent right away.
        UIEventListener.Get(operate_btn).onClick = RecallSiegeTroops;
        UIEventListener.Get(detail_btn).onClick = ShowSiegeDetail;
        StopCoroutine("SiegeCollectCountdown");
        StartCoroutine("SiegeCollectCountdown", (int)siege_data.nLeftTime11);
    }

    /// <summary>
    /// Stores no record, because both of its handlers go through DefenseManager.
    /// </summary>
    public void InitialDefenseData()
    {
        icon.spriteName = "march_defense";
        defense_label.text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_DEFENSE_NOW);
        target_label.text = string.Empty;
        progress_label.text = string.Empty;
        progress_slider.gameObject.SetActive(false);
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        UIEventListener.Get(operate_btn).onClick = RecallDefenseArmy;
        UIEventListener.Get(detail_btn).onClick = ShowDefenseDetail;
    }

    public void InitialBTData()
    {
        icon.spriteName = "march_bt";
        defense_label.text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_CITY_ARMY_IN_BT);
        target_label.text = string.Empty;
        progress_label.text = string.Empty;
        progress_slider.gameObject.SetActive(false);
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        // Turning off the collider stops clicks on the recall button, and the disabled sprite
        // shows this; the detail button still works.
        operate_btn.GetComponent<Collider>().enabled = false;
        operate_btn.GetComponent<UIImageButton>().target.spriteName = "button_disable";
        UIEventListener.Get(detail_btn).onClick = ShowBTDetail;
    }

    public void InitialAllianceCrystalData(UInt32 cave_id)
    {
        // Same disabled recall button as the BT row; only the cave id is kept.
        now_cave_id = cave_id;
        icon.spriteName = "collect_crystal";
        defense_label.text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_SEIZE_CRYSTAL_DEFERSE);
        target_label.text = string.Empty;
        progress_label.text = string.Empty;
        progress_slider.gameObject.SetActive(false);
        operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL);
        operate_btn.GetComponent<Collider>().enabled = false;
        operate_btn.GetComponent<UIImageButton>().target.spriteName = "button_disable";
        UIEventListener.Get(detail_btn).onClick = ShowAllianceCrystalDetail;
    }

    /// <summary>
    /// sec is computed before the loop, so an end time already passed skips it and goes straight to
    /// a full slider and an empty label. Progress is the elapsed share of nTotalTime5: with a total
    /// of 600 and 150 seconds left, 1 - 150/600 = 0.75. A zero total shows a full slider instead of
    /// dividing.
    /// </summary>
    IEnumerator MarchCountdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
        if (sec < 0)
        {
            sec = 0;
        }
        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            string time_str = U3dCmn.GetFullTimeStrFromSec(sec);
            // State 1 shows the outgoing-time text; every other state shows the returning-time
            // text.
            if (now_march_data.nMarchType3 == 1)
            {
                progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_MOVING_TIME), time_str);
            }
            else
            {
                progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RETURNING_TIME), time_str);
            }
            float progress = 1f;
            if (now_march_data.nTotalTime5 != 0)
            {
                progress = 1f - (float)sec / (float)now_march_data.nTotalTime5;
            }
            progress_slider.sliderValue = progress;
            yield return new WaitForSeconds(1f);
        }
        progress_slider.sliderValue = 1f;
        progress_label.text = string.Empty;
    }

    /// <summary>
    /// The collected amount is estimated as (nTotalTime7 - sec) seconds at fProduction8 per second,
    /// plus nLootResNum9 already held. With nTotalTime7 1000, 400 seconds left, a rate of 0.5 and
    /// 20 held, that is 600 * 0.5 + 20 = 320, and against an nLoad10 of 640 the slider reads 0.5.
    /// </summary>
    IEnumerator CollectCountdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
        if (sec < 0)
        {
            sec = 0;
        }
        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }

            // The product is a float, and the cast to UInt32 drops the fraction before the held
            // loot is added.
            UInt32 collected = (UInt32)(((long)now_collect_data.nTotalTime7 - sec) * now_collect_data.fProduction8) + now_collect_data.nLootResNum9;
            progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_GETRES_TIME), U3dCmn.GetNumStr(collected), U3dCmn.GetNumStr(now_collect_data.nLoad10));

            float progress = 1f;
            if (now_collect_data.nLoad10 != 0)
            {
                progress = (float)collected / (float)now_collect_data.nLoad10;
            }
            progress_slider.sliderValue = progress;
            yield return new WaitForSeconds(1f);
        }
        progress_slider.sliderValue = 1f;
        // Once the timer ends, both numbers show nLoad10, so the load reads as full.
        progress_label.text = progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_GETRES_TIME), U3dCmn.GetNumStr(now_collect_data.nLoad10), U3dCmn.GetNumStr(now_collect_data.nLoad10));
    }

    /// <summary>
    /// Crystal output is counted in whole minutes since nTotalTime7, which is used here as a start
    /// timestamp, with the rate floored: 185 seconds is 3 minutes, and a rate of 4.7 gives 3 * 4 =
    /// 12 plus nLootResNum9. The loop still ends on the EndTimeSec countdown.
    /// </summary>
    IEnumerator CollectCrystalCountdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
        if (sec < 0)
        {
            sec = 0;
        }
        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }

            int collect_time = DataConvert.DateTimeToInt(DateTime.Now) - (int)now_collect_data.nTotalTime7;
            collect_time /= 60;
            UInt32 collected = (UInt32)(collect_time * Mathf.FloorToInt(now_collect_data.fProduction8)) + now_collect_data.nLootResNum9;
            progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_CRYSTAL_EXTRACTED_RES), U3dCmn.GetNumStr(collected), U3dCmn.GetNumStr(now_collect_data.nLoad10));

            float progress = 1f;
            progress = (float)collected / (float)now_collect_data.nLoad10;
            progress_slider.sliderValue = progress;
            yield return new WaitForSeconds(1f);
        }
        progress_slider.sliderValue = 1f;
        progress_label.text = progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_CRYSTAL_EXTRACTED_RES), U3dCmn.GetNumStr(now_collect_data.nLoad10), U3dCmn.GetNumStr(now_collect_data.nLoad10));
    }

    /// <summary>
    /// The speed is nIronProduce7 * 4 / siege_time_unit per second and is read once at start. With
    /// 30 and a unit of 60 the speed is 2; with nTotalTime12 300 and 100 seconds left the label
    /// shows 400, and against an nLoad6 of 800 the slider reads 0.5.
    /// </summary>
    IEnumerator SiegeCollectCountdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
        uint time_unit = MarchManager.instance.siege_time_unit;
        float speed = (float)now_siege_data.nIronProduce7 * 4f / (float)time_unit;
        if (sec < 0)
        {
            sec = 0;
        }
        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }

            float collected = ((long)now_siege_data.nTotalTime12 - sec) * speed;
            // The float amount is floored so it can be formatted as a whole number.
            progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_INTERRUPTIONLOCK), U3dCmn.GetNumStr((UInt32)Mathf.FloorToInt(collected)), U3dCmn.GetNumStr(now_siege_data.nLoad6));

            float progress = 1f;
            if (now_siege_data.nLoad6 != 0)
            {
                progress = (float)collected / (float)now_siege_data.nLoad6;
            }
            progress_slider.sliderValue = progress;
            yield return new WaitForSeconds(1f);
        }
        progress_slider.sliderValue = 1f;
        progress_label.text = progress_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_INTERRUPTIONLOCK), U3dCmn.GetNumStr(now_siege_data.nLoad6), U3dCmn.GetNumStr(now_siege_data.nLoad6));
    }

    /// <summary>
    /// Gives the accelerate window the march end time, the total time and the event id; if the
    /// window does not open, nothing happens.
    /// </summary>
    public void SpeedUp(GameObject obj)
    {
        GameObject speedup_win_object = AccelerateWin.OpenWindow();
        if (speedup_win_object != null)
        {
            speedup_win_object.GetComponent<AccelerateWin>().InitialData(now_march_data.nMarchTime4, now_march_data.nTotalTime5, (UInt64)now_march_data.nEventID1, (uint)AccelerateType.ACCELERAT_TYPE_MARCH);
        }
    }

    /// <summary>
    /// The recall is chosen from now_collect_data.nCombatType11: crystal caves recall by position
    /// through the crystal call, the rune marker set by InitialAssistData recalls the assist by
    /// account and id, and anything else is recalled as an ordinary collection by position.
    /// </summary>
    public void RecallTroops(GameObject obj)
    {
        if (now_collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_CRYSTAL)
        {
            MarchManager.instance.RecallCrystalCollectArmy(now_collect_data.nPosX4, now_collect_data.nPosY5);
        }

        else if(now_collect_data.nCombatType11 == (uint)ArmyTargetType.ARMYTARGETTYPE_RUNE)
        {
            MarchManager.instance.RecallAssistArmy(now_assist_data.nAccountID1, now_assist_data.nID2);
        }
        else
        {
            MarchManager.instance.RecallCollectArmy(now_collect_data.nPosX4, now_collect_data.nPosY5);
        }

    }

    /// <summary>
    /// The cost comes from the common-definition table; the recall request is sent only from
    /// SureRecallSiegeTroops, after the player confirms.
    /// </summary>
    public void RecallSiegeTroops(GameObject obj)
    {
        int deduct_price = U3dCmn.GetCmnDefNum((uint)CmnId.WC_RECALL_SIEGE_CONSUME);
        string warn = string.Format(U3dCmn.GetWarnErrTipFromMB((uint)WarnErrDynId.GS_RECAIL_SIEGE_TIP), deduct_price);
        PopConfirmWin.instance.ShowPopWin(warn, SureRecallSiegeTroops);
    }

    void SureRecallSiegeTroops(GameObject obj)
    {
        MarchManager.instance.RecallSiegeArmy(now_siege_data.nCharID1);
    }



    /// <summary>
    /// Writes march_type and combat_type into MarchDetailWin's static fields before the army info
    /// is requested. Types 108, 109 and the siege cave type pass through unchanged; every other
    /// type is reported as a player target.
    /// </summary>
    public void ShowMarchDetail(GameObject obj)
    {
        if (now_march_data.nCombatType2 == 108)
        {
            MarchDetailWin.march_type = now_march_data.nMarchType3;
            MarchDetailWin.combat_type = 108;
        }
        else if (now_march_data.nCombatType2 == 109)
        {
            MarchDetailWin.march_type = now_march_data.nMarchType3;
            MarchDetailWin.combat_type = 109;
        }
        else if (now_march_data.nCombatType2 == (uint)CaveType.CAVE_TYPE_SIEGE)
        {
            MarchDetailWin.march_type = now_march_data.nMarchType3;
            MarchDetailWin.combat_type = (uint)CaveType.CAVE_TYPE_SIEGE;
        }
        else
        {
            MarchDetailWin.march_type = now_march_data.nMarchType3;
            MarchDetailWin.combat_type = (uint)ArmyTargetType.ARMYTARGETTYPE_PLAYER;
        }
        MarchManager.instance.ReqMarchArmyInfo((ulong)now_march_data.nEventID1);
    }

    /// <summary>
    /// CollectCountdown treats the ore rate as per second, so here it is scaled by 3600 to an
    /// hourly figure (0.5 becomes 1800); the crystal rate is passed unchanged. The left time is the
    /// end timestamp minus now.
    /// </summary>
    public void ShowCollectDetail(GameObject obj)
    {
        MarchDetailWin.combat_type = now_collect_data.nCombatType11;
        if (now_collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_ORE)
        {
            MarchDetailWin.collect_rate = Mathf.FloorToInt(now_collect_data.fProduction8 * 3600);
            MarchDetailWin.collect_left_time = (int)((long)now_collect_data.nLeftTime6 - DataConvert.DateTimeToInt(DateTime.Now));
        }
        else if (now_collect_data.nCombatType11 == (uint)CaveType.CAVE_TYPE_CRYSTAL)
        {
            MarchDetailWin.collect_rate = Mathf.FloorToInt(now_collect_data.fProduction8);
            MarchDetailWin.collect_left_time = (int)((long)now_collect_data.nLeftTime6 - DataConvert.DateTimeToInt(DateTime.Now));
        }

        MarchManager.instance.ReqCollectArmyInfo(now_collect_data.nPosX4, now_collect_data.nPosY5, now_collect_data.nCombatType11);
    }

    /// <summary>
    /// Clears march_type to 0 and hands the whole siege record to SiegeDetailWin before requesting
    /// the siege army info.
    /// </summary>
    public void ShowSiegeDetail(GameObject obj)
    {
        MarchDetailWin.march_type = 0;
        SiegeDetailWin.siege_data = now_siege_data;
        MarchManager.instance.ReqSiegeArmyInfo(now_siege_data.nCharID1, true);
    }

    public void ShowDefenseDetail(GameObject obj)
    {
        DefenseManager.Instance.GetDefenseData(true);
    }

    public void RecallDefenseArmy(GameObject obj)
    {
        DefenseManager.Instance.RecallDefense();
    }

    public void ShowBTDetail(GameObject obj)
    {
        BTManager.instance.OpenBTStageWin();
    }

    public void RecallBTArmy(GameObject obj)
    {
        BTManager.instance.ReqArmyInfo(true, CommonData.player_online_info.AccountID);
    }

    /// <summary>
    /// Sets the rune target type and requests the assist army using the account and id stored by
    /// InitialAssistData.
    /// </summary>
    public void ShowAssistDetail(GameObject obj)
    {
        MarchDetailWin.march_type = now_march_data.nMarchType3;
        MarchDetailWin.combat_type = (uint)ArmyTargetType.ARMYTARGETTYPE_RUNE;
        MarchManager.instance.ReqAssistArmyInfo(now_assist_data.nAccountID1, now_assist_data.nID2);
    }


    public void ShowAllianceCrystalDetail(GameObject obj)
    {
        AllianceCrystalManager.Instance.GetCrystalCave(true);
    }
}

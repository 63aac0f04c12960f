/*
 * Keeps the client copy of the player's special techs. DestroyerTechMap holds owned techs keyed by
 * excel ID, and the static ResearchingSpecialTechMap holds running research events keyed by event
 * ID. Each request method sends a command struct through TcpMsger, and each matching Rst method
 * parses the reply, updates the maps and inventory, then asks the DestroyerWin object to reload
 * through InitialData. Start sends both list queries, and data_num counts their replies so that
 * CheckTechPrompt scans only after both have arrived. Research end times are stored as absolute
 * DataConvert.DateTimeToInt values, not as seconds left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


/// <summary>
/// ÌØÊâ¿Æ¼¼¹ÜÀí
/// </summary>

public class DestroyerManager : MonoBehaviour
{
    /// <summary>
    /// Static so DestroyerWin can read it without the instance; the values are MagicTimeEvent
    /// entries whose nLeftTime4 holds an absolute end time.
    /// </summary>
    public static System.Collections.Hashtable ResearchingSpecialTechMap = new Hashtable();
    /// <summary>
    /// Owned techs keyed by nExcelID1; a missing key reads as level 0 through GetTopTech.
    /// </summary>
    public System.Collections.Hashtable DestroyerTechMap = new Hashtable();
    public static DestroyerManager instance
    {
        get
        {
            // Reuses a component already in the scene, and only when there is none creates a new
            // object that is kept across scene loads.
            if (mInst == null)
            {
                mInst = FindObjectOfType(typeof(DestroyerManager)) as DestroyerManager;

                if (mInst == null)
                {
                    GameObject go = new GameObject("DestroyerManager");
                    DontDestroyOnLoad(go);
                    mInst = go.AddComponent<DestroyerManager>();
                }
            }
            return mInst;
        }
    }
    private static DestroyerManager mInst = null;
    public UISprite prompt_icon;
    public GameObject produce_obj;

    /// <summary>
    /// Counts list replies received; CheckTechPrompt acts only when this equals 2, so the prompt
    /// scan waits for both the owned list and the researching list.
    /// </summary>
    public uint data_num;

    public void Awake()
    {
        if (prompt_icon != null)
        {
            // Stays hidden until CheckTechPrompt finds an affordable tech.
            prompt_icon.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        data_num = 0;
        // Both queries go out together, so CheckTechPrompt does its work in whichever reply
        // handler runs second.
        GetSpecialTechInfo();
        GetResearchingSpecialTech();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// »ñÈ¡ÒÑÑÐ¾¿µÄÌØÊâ¿Æ¼¼
    /// </summary>
    public void GetSpecialTechInfo()
    {
        GAMECMD.CTS_GAMECMD_GET_MAGIC_T msg;
        msg.nCmd1 = 6;
        msg.nGameCmd2 = 34801;
        TcpMsger.SendLogicData(msg);
    }

    public void GetSpecialTechInfoRst(Byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_MAGIC_T msg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAGIC_T>(buff);
        // The reply is a fixed header followed by nNum2 MagicUnit records; the header size is
        // skipped to reach the record bytes.
        int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAGIC_T>();
        int iRemainSize = buff.Length - iHeadSize;
        Byte[] abyRemainBuff = new Byte[iRemainSize];
        System.Array.Copy(buff, iHeadSize, abyRemainBuff, 0, iRemainSize);
        GAMECMD.MagicUnit[] aData = DataConvert.ByteToStructArray<GAMECMD.MagicUnit>(abyRemainBuff, msg.nNum2);
        // Rebuilt from scratch, so a tech missing from the reply is dropped from the local map.
        DestroyerTechMap.Clear();
        for (int i = 0; i < aData.Length; i++)
        {
            DestroyerTechMap.Add(aData[i].nExcelID1, aData[i]);
        }
        data_num++;
        CheckTechPrompt();
    }

    /// <summary>
    /// »ñÈ¡ÕýÔÚÑÐ¾¿µÄÌØ¿Æ
    /// </summary>
    public static void GetResearchingSpecialTech()
    {
        GAMECMD.CTS_GAMECMD_GET_MAGIC_QUEUE_T msg;
        msg.nCmd1 = 6;
        msg.nGameCmd2 = 34802;
        TcpMsger.SendLogicData(msg);
    }

    public void GetResearchingSpecialTechRst(Byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_MAGIC_QUEUE_T msg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAGIC_QUEUE_T>(buff);
        // On a nonzero result the researching map keeps its old contents, but the reply still
        // counts toward data_num below.
        if (msg.nRst1 == 0)
        {
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAGIC_QUEUE_T>();
            int iRemainSize = buff.Length - iHeadSize;
            Byte[] abyRemainBuff = new Byte[iRemainSize];
            System.Array.Copy(buff, iHeadSize, abyRemainBuff, 0, iRemainSize);
            GAMECMD.MagicTimeEvent[] aData = DataConvert.ByteToStructArray<GAMECMD.MagicTimeEvent>(abyRemainBuff, msg.nResearchingNum2);
			ResearchingSpecialTechMap.Clear();
            for (int i = 0; i < aData.Length; i++)
            {
                //½«Ê±¼äÀðÍüÃ«¼ì²âÊ±¼äÍ¬²½
                aData[i].nLeftTime4 = aData[i].nLeftTime4 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
                ResearchingSpecialTechMap.Add(aData[i].nEventID1, aData[i]);
            }
            // Shows the in-progress icon for a researching tech, or hides it when the map is
            // empty.
            CheckResearchPrompt();
        } 
        data_num++;
        CheckTechPrompt();
    }

    /// <summary>
    /// Ñ§Ï°ÌØ¹¦(Éý¼¶)
    /// </summary>
    /// <param name="excel_id">ExcelId</param>
    public void ResearchSpecialTech(uint excel_id)
    {
        GAMECMD.CTS_GAMECMD_UPGRADE_MAGIC_T msg;
        msg.nCmd1 = 6;
        msg.nGameCmd2 = 34803;
        msg.nExcelID3 = excel_id;
        TcpMsger.SendLogicData(msg);
        LoadingManager.instance.AddLoadingCmd(34803);
    }

    public void ResearchSpecialTechRst(Byte[] buff)
    {
        GAMECMD.STC_GAMECMD_UPGRADE_MAGIC_T msg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_UPGRADE_MAGIC_T>(buff);
        if (msg.nRst1 == 0)
        {
            //¹Ø±Õ¶ÀÌ«³µ½×¶ÎÐÔ½çÃæ
            DestroyerWin.ShowResarchTechUI = false;

            //±»¶¯¼ì²â¿ÉÑÐ¾¿¿Æ¼¼
            GAMECMD.MagicTimeEvent m_Event;
            m_Event.nExcelID2 = msg.nExcelID3;
            m_Event.nEventID1 = msg.nEventID2;
            m_Event.nLevel3 = msg.nLevel4;
            // Uses the same absolute form as the list reply: the current time plus nTime5 seconds.
            m_Event.nLeftTime4 = msg.nTime5 + (uint)DataConvert.DateTimeToInt(DateTime.Now);
            m_Event.nTotalTime5 = msg.nTime5;
            // Only added when the event ID is new, because Hashtable.Add throws on an existing
            // key.
            if(!ResearchingSpecialTechMap.Contains(msg.nEventID2))
            {
                ResearchingSpecialTechMap.Add(msg.nEventID2, m_Event);
            }
            //¼õÈ¥ÏûºÄµÄµÀ¾ß
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_UPGRADE_MAGIC_T>();
            int iRemainSize = buff.Length - iHeadSize;
            Byte[] abyRemainBuff = new Byte[iRemainSize];
            System.Array.Copy(buff, iHeadSize, abyRemainBuff, 0, iRemainSize);
            GAMECMD.ItemUnit[] aData = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(abyRemainBuff, msg.nCostItemUnitNum6);
            for (int i = 0; i < aData.Length; i++)
            {
                ItemsManager.instance.SubItem(aData[i].nExcelID1, aData[i].nNum2);
            }
            // Asks the window at this path to reload its data through InitialData.
            U3dCmn.SendMessage("Destroyer/DestroyerWin", "InitialData", null);

            CheckResearchPrompt();
        }else if (msg.nRst1 == -10)//Óï¼ü´íÎó
        {
            // Result -10 shows warning tip 472; other failure codes show nothing here.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(472));
        }
    }

    public void InstantResearchSpecialTech(uint excel_id)
    {
        GAMECMD.CTS_GAMECMD_DIRECT_UPGRADE_MAGIC_T msg;
        msg.nCmd1 = 6;
        msg.nGameCmd2 = 34806;
        msg.nExcelID3 = excel_id;
        TcpMsger.SendLogicData(msg);
        LoadingManager.instance.AddLoadingCmd(34806);
    }

    public void InstantResearchSpecialTechRst(Byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DIRECT_UPGRADE_MAGIC_T msg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DIRECT_UPGRADE_MAGIC_T>(buff);
        if (msg.nRst1 == 0)
        {
            // Subtracts the diamonds reported in the reply and refreshes the player UI before the
            // level change is applied.
            CommonData.player_online_info.Diamond -= msg.nDiamond4;
            PlayerInfoManager.instance.RefreshPlayerDataUI();

            // No research event is involved, so the owned level is set directly.
            UpdateTechMap(msg.nExcelID2, msg.nLevel3);

            U3dCmn.SendMessage("Destroyer/DestroyerWin", "InitialData", null);

            string tech_name = U3dCmn.GetSpecialTechDescFromMb(msg.nExcelID2).Name;
            U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(240), msg.nLevel3, tech_name));
            // Runs after UpdateTechMap, so any read of DestroyerTechMap during this call sees the
            // new level.
            SoldierManager.instance.UploadArmyShadow();
        }
        else if (msg.nRst1 == -10)//Óï¼ü´íÎó
        {
            // For this command, -10 opens the recharge prompt instead of a warning.
            U3dCmn.ShowRechargePromptWindow();
        }
    }

    /// <summary>
    /// È¡Ïû¿Æ¼¼Éý¼¶
    /// </summary>
    /// <param name="event_id"></param>
    public void CancelResearchSpecialTech(ulong event_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_TE_MAGIC_T msg;
        msg.nCmd1 = 6;
        msg.nGameCmd2 = 34805;
        msg.nEventID3 = event_id;
        TcpMsger.SendLogicData(msg);
        LoadingManager.instance.AddLoadingCmd(34805);
    }

    public void CancelResearchSpecialTechRst(Byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_TE_MAGIC_T msg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_MAGIC_T>(buff);
        if (msg.nRst1 == 0)
        {
            // The cancelled event is removed first, so CheckResearchPrompt below no longer sees
            // it.
            ResearchingSpecialTechMap.Remove(msg.nEventID2);
            //¼õÈ¥¿Æ¼¼
            int iHeadSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CANCEL_TE_MAGIC_T>();
            int iRemainSize = buff.Length - iHeadSize;
            Byte[] abyRemainBuff = new Byte[iRemainSize];
            System.Array.Copy(buff, iHeadSize, abyRemainBuff, 0, iRemainSize);
            // The trailing records are items given back on cancel; each count is added to the
            // local inventory.
            GAMECMD.ItemUnit[] aData = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(abyRemainBuff, msg.nItemUnitNum3);
            for (int i = 0, j = aData.Length; i < j; i++)
            {
                ItemsManager.instance.AddItem(aData[i].nExcelID1, aData[i].nNum2);
            }
            U3dCmn.SendMessage("Destroyer/DestroyerWin", "InitialData", null);
            CheckResearchPrompt();
        }
    }

    /// <summary>
    /// ÌØÊâ¿Æ¼¼Éý¼¶Íê³É
    /// </summary>
    public void SpecialResearchEnd(Byte[] buff)
    {

        GAMECMD.STC_UPGRADE_MAGIC_TE_NOTIFY_T msg = DataConvert.ByteToStruct<GAMECMD.STC_UPGRADE_MAGIC_TE_NOTIFY_T>(buff);

        // The finished event leaves the researching map before the owned level is set, so the
        // reload and the icon check below both see the completed state.
        ResearchingSpecialTechMap.Remove(msg.nEventID1);
        UpdateTechMap(msg.nExcelID2, msg.nLevel3);
        U3dCmn.SendMessage("Destroyer/DestroyerWin", "InitialData", null);
        string tech_name = U3dCmn.GetSpecialTechDescFromMb(msg.nExcelID2).Name;
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(240), msg.nLevel3, tech_name));
        CheckResearchPrompt();
        //Í¨ÖªÀÏ¼ÒÍ¬²½ÌØ¿Æ
        SoldierManager.instance.UploadArmyShadow();
    }

    /// <summary>
    /// »ñÈ¡ÌØÊâ¿Æ¼¼¶¥¼¶µÈ¼¶
    /// </summary>
    /// <returns>The top tech.</returns>
    /// <param name="excel_id">ExcelID</param>
    public GAMECMD.MagicUnit GetTopTech(uint excel_id)
    {
        // Returns a default MagicUnit (nExcelID1 0, nLevel2 0) when the tech is not owned, and
        // callers treat that as level 0.
        GAMECMD.MagicUnit tech_info = new GAMECMD.MagicUnit();
        if (DestroyerTechMap.Contains(excel_id))
        {
            tech_info = (GAMECMD.MagicUnit)DestroyerTechMap[excel_id];
        }
        return tech_info;
    }

    /// <summary>
    /// »ñÈ¡ÌØÊâ¿Æ¼¼¶¥¼¶£¨ÏÂ¸ö£©ÐÅÏ¢(´ÓÊý¾Ý¿â¶ÁÈ¡µÄ)
    /// </summary>
    /// <param name="excel_id">Excel identifier.</param>
    public SpecialTechInfo GetTopTechDetail(uint excel_id)
    {
        GAMECMD.MagicUnit magic_info = GetTopTech(excel_id);
        // Looks up the row for the owned level itself, not the next level; for an unowned tech
        // both arguments are 0.
        SpecialTechInfo tech_info = U3dCmn.GetSpecialTechInfoFromMb(magic_info.nExcelID1, magic_info.nLevel2);
        return tech_info;
    }

    /// <summary>
    /// Shortens a research by moving its absolute end time earlier by time seconds; an unknown
    /// event ID only triggers the reload.
    /// </summary>
    public void AccRearchRst(ulong event_id, uint time)
    {
        if (ResearchingSpecialTechMap.Contains(event_id))
        {
            GAMECMD.MagicTimeEvent tech = (GAMECMD.MagicTimeEvent)ResearchingSpecialTechMap[event_id];
            tech.nLeftTime4 -= time;
            // MagicTimeEvent is a struct, so the cast gives a copy, and only this write-back
            // stores the new end time.
            ResearchingSpecialTechMap[event_id] = tech;
        }
        U3dCmn.SendMessage("Destroyer/DestroyerWin", "InitialData", null);
    }

    /// <summary>
    /// Sets the level of an owned tech, or inserts a new entry when the tech was not owned yet.
    /// </summary>
    public void UpdateTechMap(uint excel_id, uint level)
    {
        if (DestroyerTechMap.Contains(excel_id))
        {
            GAMECMD.MagicUnit tech = (GAMECMD.MagicUnit)DestroyerTechMap[excel_id];
            tech.nLevel2 = level;
            DestroyerTechMap[excel_id] = tech;
        }
        else
        {
            GAMECMD.MagicUnit tech = new GAMECMD.MagicUnit();
            tech.nExcelID1 = excel_id;
            tech.nLevel2 = level;
            DestroyerTechMap.Add(tech.nExcelID1, tech);
        }
    }

    /// <summary>
    /// Goes through the tech descriptions and, for each one not under research, checks whether its
    /// next level exists and can be paid for; the first such tech turns the prompt on. Reaching a
    /// tech under research ends the scan with no prompt, so the result depends on enumeration
    /// order. This method only ever shows the icon and never hides it.
    /// </summary>
    public void CheckTechPrompt()
    {
        bool is_need_prompt = false;
        if (data_num == 2)
        {
            foreach (DictionaryEntry item in CommonMB.SpecialTechDesc_Map)
            {
                SpecialTechDesc info = (SpecialTechDesc)item.Value;
                if (!CheckTechResearching(info.ID))
                {
                    GAMECMD.MagicUnit magic_info = GetTopTech(info.ID);
                    // Unowned techs are checked at level 1 and owned ones at the next level, e.g.
                    // owned level 3 checks level 4.
                    uint next_level = 1;
                    if (magic_info.nExcelID1 != 0)
                    {
                        next_level = magic_info.nLevel2 + 1;
                    }
                    SpecialTechInfo now_info = U3dCmn.GetSpecialTechInfoFromMb(info.ID, next_level);
                    // An ID of 0 means the lookup found no row for that level.
                    if (now_info.ID > 0 && CheckStatus(now_info))
                    {
                        is_need_prompt = true;
                        break;
                    }
                }
                else
                {
                    is_need_prompt = false;
                    break;
                }
            }
            if (is_need_prompt)
            {
                prompt_icon.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Matches on nExcelID2, not on the event-ID keys, so it walks every entry.
    /// </summary>
    public bool CheckTechResearching(uint excel_id)
    {
        foreach (DictionaryEntry item in ResearchingSpecialTechMap)
        {
            if (((GAMECMD.MagicTimeEvent)item.Value).nExcelID2 == excel_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ÅÐ¶Ï¿Æ¼¼ÊÇ·ñ¿ÉÏû·Ñ
    /// </summary>
    public bool CheckStatus(SpecialTechInfo info)
    {
        // Returns true only when the row exists, the castle level meets its requirement and every
        // resource and item count covers the cost; all checks run even after one fails. Example:
        // with Gold 500 and a Gold cost of 800, the result is false whatever the other values are.
        if (info.ID == 0)
        {
            return false;
        }
        if (info.CastleLevel > BuildingManager.CastleLevel)
        {
            return false;
        }
        bool status = true;
        uint now_num = 0;
        uint need_num = 0;

        //½ðÇ®
        now_num = CommonData.player_online_info.Gold;
        need_num = info.Gold;
        status = now_num >= need_num && status;
        //ÌúÁ¸
        now_num = CommonData.player_online_info.Iron;
        need_num = info.Iron;
        status = now_num >= need_num && status;
        //×ÊÔ´
        now_num = CommonData.player_online_info.Oil;
        need_num = info.Oil;
        status = now_num >= need_num && status;
        //¹è
        now_num = CommonData.player_online_info.Silicon;
        need_num = info.Silicon;
        status = now_num >= need_num && status;
        //ÀÏÔÊÕÂ
        now_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2;
        need_num = info.Medal;
        status = now_num >= need_num && status;
        //ÊÖÎÄ
        now_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.BLUE_PRINT).nNum2;
        need_num = info.BluePrint;
        status = now_num >= need_num && status;
        return status;
    }

    /// <summary>
    /// There is one icon slot, so only the first entry the Hashtable enumerates is shown; Hashtable
    /// order does not follow insertion order.
    /// </summary>
    public void CheckResearchPrompt()
    {
        if (ResearchingSpecialTechMap.Count > 0)
        {
            foreach (DictionaryEntry item in ResearchingSpecialTechMap)
            {
                GAMECMD.MagicTimeEvent tech = (GAMECMD.MagicTimeEvent)item.Value;
                //ÏÔÊ¾¶ÀÌ«³µ½×¶ÎÐÔÌØ¿ÆÍ¼±ê
                ShowDestroyerTechIcon(tech.nExcelID2, true);
                break;
            }
        }
        else
        {
            ShowDestroyerTechIcon(0, false);
        }
    }

    /// <summary>
    /// Sets the Icon child sprite from the tech description before showing produce_obj; tech_id is
    /// ignored when hiding.
    /// </summary>
    public void ShowDestroyerTechIcon(uint tech_id, bool show)
    {
        if (show)
        {
            UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
            icon.spriteName = U3dCmn.GetSpecialTechDescFromMb(tech_id).TechIcon;
            produce_obj.SetActive(true);
        }
        else
        {
            produce_obj.SetActive(false);
        }
    }
}

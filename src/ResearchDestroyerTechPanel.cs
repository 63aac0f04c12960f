/*
 * Shows the detail panel for researching a tech's next level. RevealPanel hides DestroyerWin's
 * list, fills in the name, descriptions and optional event points, and enables the research button
 * only when RefreshResource finds every requirement met and the row has a nonzero TechLevel.
 * RefreshData works out the next level again from DestroyerManager after a change, and
 * CloseResearchTechWin clears the flag and rebuilds the list. Both research actions pass
 * now_info.ID to DestroyerManager; instant research does so only after a confirmation popup.
 */
using UnityEngine;

public class ResearchDestroyerTechPanel : MonoBehaviour {

    public DestroyerWin destroyer_win;
    public GameObject tech_panel;
    public GameObject research_tech_panel;

    public UISprite tech_icon;
    public UILabel tech_name;
    public UILabel tech_desc;
    public UILabel next_level_desc;

    //½¨ÉèÓÍÔ­ÁÏ
    public UILabel need_castle_level_label;
    public UILabel now_castle_level_label;
    public UISprite castle_level_accord_icon;

    public UILabel need_medal_label;
    public UILabel now_medal_label;

    public UILabel need_gold_label;
    public UILabel now_gold_label;
    public UISprite gold_accord_icon;

    public UILabel need_oil_label;
    public UILabel now_oil_label;
    public UISprite oil_accord_icon;

    public UILabel need_silicon_label;
    public UILabel now_silicon_label;
    public UISprite silicon_accord_icon;

    public UILabel need_iron_label;
    public UILabel now_iron_label;
    public UISprite iron_accord_icon;
    public UILabel blueprint_name_label;
    public UILabel need_blueprint_label;
    public UILabel time_label;
    public UIImageButton button_1;

    public GameObject develop_point_obj;
    public UILabel develop_point_label;

    /// <summary>
    /// The next-level row on show; RefreshData and both research actions read its ID.
    /// </summary>
    private SpecialTechInfo now_info;

    public void RevealPanel(SpecialTechInfo info)
    {
        // Sets DestroyerWin's flag first, so reloads from DestroyerManager refresh this panel
        // instead of rebuilding the list.
        destroyer_win.HideTechListPanel();
        if (develop_point_obj != null)
        {
            // Event points appear only when the panel has the widget and the event is running and
            // open for this type.
            if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.SPECAIL_TECH))
            {
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+" + info.DevelopScore;
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }
        now_info = info;
        tech_panel.gameObject.SetActive(false);
        research_tech_panel.gameObject.SetActive(true);
        research_tech_panel.GetComponent<UITweener>().Play(true);
        SpecialTechDesc desc_info = U3dCmn.GetSpecialTechDescFromMb(info.ID);
        tech_icon.spriteName = desc_info.TechIcon;
        //¼¼ÄÜÎ´½âËø¡£¡£¡£
        if (desc_info.ID == 0)
        {
            tech_name.text = string.Empty;
            tech_desc.text = string.Empty;
        }
        else
        {
            // info is the next level's row, so TechLevel - 1 is the owned level, e.g. row level 5
            // shows Lv4; when the row has no level, the owned level is read from DestroyerManager.
            if (info.TechLevel > 0)
            {
                tech_name.text = desc_info.Name + " Lv" + (info.TechLevel - 1); 
            }
            else
            {
                tech_name.text = desc_info.Name + " Lv" + DestroyerManager.instance.GetTopTech(info.ID).nLevel2;
            }
            tech_desc.text = desc_info.Desc;            
            // Rate is scaled to a percentage for tip 463.
            next_level_desc.text = string.Format(U3dCmn.GetWarnErrTipFromMB(463), info.Attack, info.Rate * 100);
        }
        //Ê¼ÖÕ¶¼¿É½øÐÐÑÐ¾¿
        if (!RefreshResource(info) || now_info.TechLevel == 0)
        {
            // A TechLevel of 0 also disables the button, which covers a tech with no next-level
            // row.
            button_1.GetComponent<Collider>().enabled = false;
            button_1.target.spriteName = "button_disable";
        }
        else
        {
            button_1.GetComponent<Collider>().enabled = true;
            button_1.target.spriteName = "button1";
        }
        blueprint_name_label.text = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.BLUE_PRINT).Name;
    }

    public void RefreshData()
    {
        // Reads the owned level again, so after an upgrade the panel moves on to the following
        // level.
        GAMECMD.MagicUnit magic_info = DestroyerManager.instance.GetTopTech(now_info.ID);
        SpecialTechInfo info = U3dCmn.GetSpecialTechInfoFromMb(magic_info.nExcelID1, magic_info.nLevel2 + 1);
        RevealPanel(info);
    }

    public void CloseResearchTechWin()
    {
        DestroyerWin.ShowResarchTechUI = false;
        // The flag is cleared first so InitialData rebuilds the list instead of refreshing this
        // panel.
        destroyer_win.InitialData();
    }

    /// <summary>
    /// ÑÐ¾¿¿Æ¼¼
    /// </summary>
    public void ResearchTech()
    {
        DestroyerManager.instance.ResearchSpecialTech(now_info.ID);
    }

    /// <summary>
    /// Á¢¼´Éý¼¶
    /// </summary>
    public void InstantResearch()
    {
        string tips = U3dCmn.GetWarnErrTipFromMB(478);
        PopConfirmWin.instance.ShowPopWin(tips, SureInstantResearch);
    }

    public void SureInstantResearch(GameObject obj)
    {
        DestroyerManager.instance.InstantResearchSpecialTech(now_info.ID);
    }

    /// <summary>
    /// Fills every requirement label and returns true only if all requirements are met; every check
    /// runs even after one fails so that all labels get filled. The castle check is skipped when
    /// its label is absent. Medal and blueprint shortfalls use NGUI color markup, e.g. 2 owned of 5
    /// needed shows [FF0000]2[-]/5 with the owned count in red.
    /// </summary>
    private bool RefreshResource(SpecialTechInfo info)
    {
        bool return_value = true;
        //ÑÐ¾¿Ê±¼ä
        int research_sec = (int)info.ResearchTime;
        time_label.text = U3dCmn.GetFullTimeStrFromSec(research_sec);
        uint now_num = 0;
        uint need_num = 0;
        //½¨ÉèÓÍ
        if (need_castle_level_label != null)
        {
            now_num = BuildingManager.CastleLevel;
            need_num = info.CastleLevel;
            now_castle_level_label.text = "Lv" + now_num;
            need_castle_level_label.text = "Lv" + need_num;
            return_value = now_num >= need_num && return_value;
            U3dCmn.ShowIsOkIcon(castle_level_accord_icon, now_num >= need_num);
        }
        //½ðÇ®
        now_num = CommonData.player_online_info.Gold;
        need_num = info.Gold;
        now_gold_label.text = U3dCmn.GetNumStr(now_num);
        need_gold_label.text = U3dCmn.GetNumStr(need_num);
        return_value = now_num >= need_num && return_value;
        U3dCmn.ShowIsOkIcon(gold_accord_icon, now_num >= need_num);
        //ÌúÁ¸
        now_num = CommonData.player_online_info.Iron;
        need_num = info.Iron;
        now_iron_label.text = U3dCmn.GetNumStr(now_num);
        need_iron_label.text = U3dCmn.GetNumStr(need_num);
        return_value = now_num >= need_num && return_value;
        U3dCmn.ShowIsOkIcon(iron_accord_icon, now_num >= need_num);
        //×ÊÔ´
        now_num = CommonData.player_online_info.Oil;
        need_num = info.Oil;
        now_oil_label.text = U3dCmn.GetNumStr(now_num);
        need_oil_label.text = U3dCmn.GetNumStr(need_num);
        return_value = now_num >= need_num && return_value;
        U3dCmn.ShowIsOkIcon(oil_accord_icon, now_num >= need_num);
        //¹è
        now_num = CommonData.player_online_info.Silicon;
        need_num = info.Silicon;
        now_silicon_label.text = U3dCmn.GetNumStr(now_num);
        need_silicon_label.text = U3dCmn.GetNumStr(need_num);
        return_value = now_num >= need_num && return_value;
        U3dCmn.ShowIsOkIcon(silicon_accord_icon, now_num >= need_num);
        //ÀÏÔÊÕÂ
        now_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2;
        need_num = info.Medal;
        if (need_num > now_num)
        {
            now_medal_label.text = "[FF0000]" + now_num + "[-]/" + need_num;
        }
        else
        {
            now_medal_label.text = now_num + "/" + need_num;
        }
        return_value = now_num >= need_num && return_value;
        //ÊÖÎÄÍ¼Ö½
        now_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.BLUE_PRINT).nNum2;
        need_num = info.BluePrint;
        if (need_num > now_num)
        {
            need_blueprint_label.text = "[FF0000]" + now_num + "[-]/" + need_num;
        }
        else
        {
            need_blueprint_label.text = now_num + "/" + need_num;
        }
        return_value = now_num >= need_num && return_value;
        // A missing row (ID 0) can never be researched, whatever the costs show.
        if (info.ID == 0)
        {
            return_value = false;
        }
        return return_value;
    }
}

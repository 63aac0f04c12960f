/*
 * Drives one row of the special tech list. InitialTechData shows the tech's owned level, its
 * unlock requirement and whether its next level can be paid for. InitialResearchingData reuses the
 * same widgets for a running research, with a per-second countdown, a cancel button behind a
 * confirmation popup and a speed-up window. The research flag marks the second mode so that clicks
 * no longer open the research panel.
 */
using UnityEngine;
using System.Collections;

public class DestroyerTechItem : MonoBehaviour
{
    public ResearchDestroyerTechPanel research_tech_panel;
    private SpecialTechInfo now_info;

    public UISprite tech_icon;
    public UISprite tech_status_bg;
    public UILabel tech_name;
    public UILabel tech_desc;
    public GameObject tech_arrow;

    public GameObject research_obj;
    public UISlider research_time_slider;
    public UILabel research_time_label;
    public GameObject cancel_btn;
    public UIImageButton speed_up_btn;

    public GameObject lock_icon;
    public UILabel unlock_label;
    
    /// <summary>
    /// The research event shown in the row; its nLeftTime4 is an absolute end time, not seconds
    /// left.
    /// </summary>
    private GAMECMD.MagicTimeEvent now_time_event;
    private uint total_time;
    private bool research = false;//ÊÇ·ñÕýÔÚÑÐ¾¿
    private bool can_train = true;//ÊÇ·ñ¿ÉÖ´ÐÐ
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialTechData(SpecialTechDesc desc_info)
    {
        // Shows the next level's row; for an unowned tech GetTopTech gives level 0, so level 1 is
        // looked up.
        GAMECMD.MagicUnit magic_info = DestroyerManager.instance.GetTopTech(desc_info.ID);
        SpecialTechInfo info = U3dCmn.GetSpecialTechInfoFromMb(desc_info.ID, magic_info.nLevel2 + 1);
        // The level 1 row gives the castle level needed to unlock the tech at all.
        SpecialTechInfo unlocked_info = U3dCmn.GetSpecialTechInfoFromMb(desc_info.ID, 1);
        now_info = info;
        //µÈ¼¶Îª0µÄ¼¼ÄÜ
        if (now_info.ID == 0)
        {
            // When there is no next-level row, the ID is taken from the owned record so the
            // research panel can still be opened with this tech.
            now_info.ID = magic_info.nExcelID1;
        }
        tech_icon.spriteName = desc_info.TechIcon;
        tech_name.text = desc_info.Name + " Lv" + magic_info.nLevel2;
        research_obj.SetActive(false);
        //µÇ½¨ÂõÂòµÈ¼¶ÏÞÖÆ
        if (unlocked_info.CastleLevel > BuildingManager.CastleLevel)
        {
            unlock_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(158), unlocked_info.CastleLevel);
            tech_desc.text = string.Empty;
        }
        else
        {
            tech_desc.text = desc_info.SimpleDesc;
            unlock_label.text = string.Empty;
        }
        // Checks the next-level row, so the warning background appears when that level cannot be
        // paid for or has no row.
        if (DestroyerManager.instance.CheckStatus(info))
        {
            tech_status_bg.spriteName = U3dCmn.GetTransparentPic();
        }
        else
        {
            tech_status_bg.spriteName = "tech_no";
        }
        lock_icon.SetActive(false);
        can_train = true;
    }

    public void InitialResearchingData(GAMECMD.MagicTimeEvent time_event)
    {
        now_time_event = time_event;
        research = true;
        research_obj.SetActive(true);
        tech_arrow.SetActive(false);
        SpecialTechDesc info = U3dCmn.GetSpecialTechDescFromMb(time_event.nExcelID2);
        tech_icon.spriteName = info.TechIcon;
        // Tip 78 is given the name followed by the from and to levels; for example, nLevel3 = 4
        // shows 3 and 4.
        tech_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(78), info.Name, time_event.nLevel3 - 1, time_event.nLevel3);
        tech_desc.text = info.SimpleDesc;
        tech_status_bg.spriteName = U3dCmn.GetTransparentPic();
        total_time = time_event.nTotalTime5;
        // Stops any countdown already running on this row, so reinitialising it never runs two
        // loops.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown", (int)time_event.nLeftTime4);
        //´ò¿ªËÙ¶È
        speed_up_btn.GetComponent<Collider>().enabled = true;
        speed_up_btn.target.spriteName = "button2";
        //²»»á³öÏÖµÄÇøÓò
        lock_icon.SetActive(false);
        unlock_label.text = string.Empty;
        UIEventListener.Get(cancel_btn).onClick = CancelResearch;
    }

    private void OpenResearchTechPanel()
    {
        if (!research)
        {
            research_tech_panel.RevealPanel(now_info);
        }
    }

    /// <summary>
    /// EndTimeSec is absolute. Each second the loop works out the seconds left, clamps them at 0,
    /// and updates the label and slider, stopping at 0. For example, a total of 600 with 150 left
    /// gives 1 - 150/600 = 0.75. A total of 0 shows a full slider.
    /// </summary>
    IEnumerator Countdown(int EndTimeSec)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
        if (sec < 0)
        {
            sec = 0;
        }
        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            research_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
            float progress = 1;
            if (total_time != 0)
            {
                progress = 1 - (sec / (float)total_time);
            }
            research_time_slider.sliderValue = progress;
            yield return new WaitForSeconds(1);
        }
        research_time_slider.sliderValue = 1;
        research_time_label.text = "00:00:00";
    }

    //È¡ÏûÑÐ¾¿
    private void CancelResearch(GameObject obj)
    {
        string msg = U3dCmn.GetWarnErrTipFromMB(47);
        // The cancel request is sent only after the player confirms.
        PopConfirmWin.instance.ShowPopWin(msg, SureCancelResearch);
    }

    private void SureCancelResearch(GameObject obj)
    {
        DestroyerManager.instance.CancelResearchSpecialTech(now_time_event.nEventID1);
    }

    //¼ÓËÙ
    private void SpeedUp()
    {
        GameObject speed_up_window = AccelerateWin.OpenWindow();
        if (speed_up_window != null)
        {
            // Passes the absolute end time as the remaining value.
            speed_up_window.GetComponent<AccelerateWin>().InitialData(now_time_event.nLeftTime4, now_time_event.nTotalTime5, now_time_event.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_magic);
        }
    }
}

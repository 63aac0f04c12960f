/*
 * Fills one column of VIP privilege values from a VipRightInfo record. InitialData paints every
 * label orange when the record's level equals the player's current VIP level. It then writes each
 * value as text and hides all eight upgrade arrows. When the record is exactly one level above the
 * player's, it shows an arrow for each value that rises over the current level's record. The two
 * mail labels have no arrow and are not compared.
 */
using UnityEngine;

public class VIPDescItem : MonoBehaviour
{
    public UILabel vip_label;

    public UILabel march_label;

    public GameObject march_up;

    public UILabel research_wait_label;

    public GameObject research_wait_up;

    public UILabel train_wait_label;

    public GameObject train_wait_up;

    public UILabel make_wait_label;

    public GameObject make_wait_up;

    public UILabel build_queue_label;

    public GameObject build_queue_up;

    public UILabel reset_vp_label;

    public GameObject reset_vp_up;

    public UILabel reset_wc_label;

    public GameObject reset_wc_up;

    public UILabel reset_daily_label;

    public GameObject reset_daily_up;

    public UILabel mail_cap_label;

    public UILabel mail_send_label;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Reads the player's level from CommonData.player_online_info at call time. vip_info and every
    /// label and arrow field must be set.
    /// </summary>
    public void InitialData(VipRightInfo vip_info)
    {
        if (vip_info.VipLevel == CommonData.player_online_info.Vip)
        {
            // Dividing 255, 102 and 0 by 255 gives RGB (1, 0.4, 0), an orange. Records for other
            // levels leave each label with whatever colour it already has.
            vip_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            march_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            research_wait_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            train_wait_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            make_wait_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            build_queue_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            reset_vp_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            reset_wc_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            reset_daily_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            mail_cap_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
            mail_send_label.color = new Color(255f / 255f, 102f / 255f, 0f / 255f);
        }

        // Level 3 shows as "VIP3". Every other value is written as a plain number.
        vip_label.text = "VIP" + vip_info.VipLevel;
        march_label.text = vip_info.MarchNum.ToString();
        research_wait_label.text = vip_info.RsearchWaitNum.ToString();
        train_wait_label.text = vip_info.TrainSoldierWaitNum.ToString();
        make_wait_label.text = vip_info.MakeItemWaitNum.ToString();
        build_queue_label.text = vip_info.BuyBuildQueue.ToString();
        reset_vp_label.text = vip_info.ResetVPNum.ToString();
        reset_wc_label.text = vip_info.ResetWCNum.ToString();
        reset_daily_label.text = vip_info.ResetDailyQuestNum.ToString();
        mail_cap_label.text = vip_info.MailBoxCap.ToString();
        mail_send_label.text = vip_info.SendMailTop.ToString();

        // Arrows are cleared before each fill, so a reused item never keeps arrows from an earlier
        // call. Only the branch below turns them back on.
        march_up.SetActive(false);
        research_wait_up.SetActive(false);
        train_wait_up.SetActive(false);
        make_wait_up.SetActive(false);
        build_queue_up.SetActive(false);
        reset_vp_up.SetActive(false);
        reset_wc_up.SetActive(false);
        reset_daily_up.SetActive(false);

        // Only the level directly above the player's is compared. For example, a VIP 2 player sees
        // arrows on the VIP3 column alone.
        if (vip_info.VipLevel == CommonData.player_online_info.Vip + 1)
        {
            // The current level's record is the baseline. An arrow shows only when the new value
            // is strictly greater, so equal values get none.
            VipRightInfo old_vip_info = U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip);
            if (vip_info.MarchNum > old_vip_info.MarchNum)
            {
                march_up.SetActive(true);
            }
            if (vip_info.RsearchWaitNum > old_vip_info.RsearchWaitNum)
            {
                research_wait_up.SetActive(true);
            }
            if (vip_info.TrainSoldierWaitNum > old_vip_info.TrainSoldierWaitNum)
            {
                train_wait_up.SetActive(true);
            }
            if (vip_info.MakeItemWaitNum > old_vip_info.MakeItemWaitNum)
            {
                make_wait_up.SetActive(true);
            }
            if (vip_info.BuyBuildQueue > old_vip_info.BuyBuildQueue)
            {
                build_queue_up.SetActive(true);
            }
            if (vip_info.ResetVPNum > old_vip_info.ResetVPNum)
            {
                reset_vp_up.SetActive(true);
            }
            if (vip_info.ResetWCNum > old_vip_info.ResetWCNum)
            {
                reset_wc_up.SetActive(true);
            }
            if (vip_info.ResetDailyQuestNum > old_vip_info.ResetDailyQuestNum)
            {
                reset_daily_up.SetActive(true);
            }
        }
    }
}

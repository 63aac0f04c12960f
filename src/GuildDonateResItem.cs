/*
 * One row in the donation resource list. For a resource type it shows the cost of the next
 * donation tier, the owned amount, the contribution points and any medal reward, and enables or
 * disables the two donate buttons. InitialData must run first, because the button handlers send
 * the type and tech id it stores. A tech id of 0 sends the donation to the guild level rather than
 * to a tech.
 */
using UnityEngine;

public class GuildDonateResItem : MonoBehaviour
{
    public UISprite res_icon;
    public UILabel need_label;
    public UILabel need_diamond_label;
    public UILabel point_label;
    public GameObject medal_obj;
    public UILabel medal_label;
    public UIImageButton donate_btn;
    public UIImageButton diamond_donate_btn;

    /// <summary>
    /// The resource type this row donates. InitialData fills it in the range 1 to 4.
    /// </summary>
    public uint now_res_type;
    /// <summary>
    /// Zero means a guild-level donation; any other value is the tech's table id.
    /// </summary>
    public uint tech_excel_id;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(uint res_type, uint tech_id)
    {
        now_res_type = res_type;
        tech_excel_id = tech_id;
        GAMECMD.GuildResDonationUnit guild_donation;
        // The default unit is kept when the map has no entry for this type. Its nTimes2 is then 0,
        // so the first tier is looked up.
        guild_donation = new GAMECMD.GuildResDonationUnit();
        if (GuildManager.instance.guild_donation_map.Contains(res_type))
        {
            guild_donation = (GAMECMD.GuildResDonationUnit)GuildManager.instance.guild_donation_map[res_type];
        }
        res_icon.spriteName = U3dCmn.GetResIconName(res_type);
        //convert
        GuildDonationInfo donate_info = U3dCmn.GetGuildDonationInfo(guild_donation.nTimes2 + 1);
        // A DonateNum of 0 is treated as no further donation: both buttons are disabled, tip 197
        // is shown, and the method returns before anything else is set.
        if (donate_info.DonateNum == 0)
        {
            donate_btn.GetComponent<Collider>().enabled = false;
            donate_btn.target.spriteName = "button_disable";
            diamond_donate_btn.GetComponent<Collider>().enabled = false;
            diamond_donate_btn.target.spriteName = "button_disable";
            medal_obj.SetActive(false);
            need_label.text = U3dCmn.GetWarnErrTipFromMB(197);
            need_diamond_label.text = string.Empty;
            point_label.text = string.Empty;
            return;
        }
        else
        {
            // The diamond button depends only on a tier existing, not on how much resource the
            // player owns.
            diamond_donate_btn.GetComponent<Collider>().enabled = true;
            diamond_donate_btn.target.spriteName = "button2";
        }
        uint res_need_num = donate_info.ResCost;
        uint own_num = U3dCmn.GetOwnResNumByType( res_type );
        bool res_short = false;
        string res_str = string.Empty;
        // When the cost exceeds the owned amount, the owned count is wrapped in NGUI color tags to
        // show red. res_short then disables the resource button further down.
        if (res_need_num > own_num)
        {
            res_str += "[FF0000]" + U3dCmn.GetNumStr(own_num) + "[-]";
            res_short = true;
        }
        else
        {
            res_str += U3dCmn.GetNumStr(own_num);
        }
        need_label.text = res_str + "/" + U3dCmn.GetNumStr(res_need_num);

        need_diamond_label.text = donate_info.DiamondCost.ToString();
        point_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(194), donate_info.DevAdd);
        uint medal_num = 0;
        // RewardItem is split on '*', and only a two-part value gives a medal count, taken from
        // the second part. Any other shape leaves 0 and hides the medal.
        string[] medal_str = donate_info.RewardItem.Split('*');
        if (medal_str.Length == 2)
        {
            medal_num = uint.Parse(medal_str[1]);
        }
        if (medal_num > 0)
        {
            medal_obj.SetActive(true);
            medal_label.text = "+" + medal_num;
        }
        else
        {
            medal_obj.SetActive(false);
        }
        
        if (!res_short)
        {
            donate_btn.GetComponent<Collider>().enabled = true;
            donate_btn.target.spriteName = "button1";
        }
        else
        {
            donate_btn.GetComponent<Collider>().enabled = false;
            donate_btn.target.spriteName = "button_disable";
        }
    }

    void DonateRes()
    {
        if (tech_excel_id == 0)
        {
            // The second argument selects the payment: 0 pays in resource here, and DonateDiamond
            // passes 1.
            GuildManager.instance.DonateGuildUpgrade(now_res_type, 0);
        }
        else
        {
            GuildManager.instance.DonateGuildTech(tech_excel_id, now_res_type, 0);
        }
    }
    void DonateDiamond()
    {
        if (tech_excel_id == 0)
        {
            GuildManager.instance.DonateGuildUpgrade(now_res_type, 1);
        }
        else
        {
            GuildManager.instance.DonateGuildTech(tech_excel_id, now_res_type, 1);
        }
    }
}

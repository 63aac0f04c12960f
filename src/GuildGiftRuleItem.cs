/*
 * One row of the gift rules, showing a box picture with "+1" and the total diamonds for one
 * recharge entry.
 */
using UnityEngine;

public class GuildGiftRuleItem : MonoBehaviour
{
    public UISprite box_icon;
    public UILabel box_num_label;
    public UISprite gem_icon;
    public UILabel gem_num_label;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(RechargeDiamond info)
    {
        box_icon.spriteName = info.GiftPic;
        box_num_label.text = "+1";
        gem_icon.spriteName = U3dCmn.GetDiamondIconName();
        // The shown diamonds are the base amount plus the bonus amount.
        gem_num_label.text = (info.DiamondNum + info.GiftDiamondNum).ToString();
    }
}

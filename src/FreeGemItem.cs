/*
 * Row for one free-gem offer: InitialData copies the offer's id, icon and text, and GetGem
 * dispatches on that id to a sharing, login, link, video or offer-wall call.
 */
using UnityEngine;

public class FreeGemItem : MonoBehaviour
{
    public uint item_id;
    public UISprite logo_icon;
    public UILabel item_desc;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void InitialData(FreeGemInfo info)
    {
        item_id = info.ExcelID;
        logo_icon.spriteName = info.IconName;
        item_desc.text = info.RewardDesc;
    }

    //领取对应的物品
    public void GetGem()
    {
        // Only id 2 sends the claim request from here; the other listed ids just open their
        // service, and unlisted ids do nothing.
        if(item_id == 1)
        {
            FBManager.ShareForFacebook();
        }
        else if(item_id == 7)
        {
            FBManager.LoginFacebook();
        }
        else if (item_id == 2)
        {
            PlayerInfoManager.OpenAppUrl();
            FreeGemManager.Instance.ReqClaimFreeGem(item_id);
        }
        else if (item_id == 3 || item_id == 4)
        {
            bool isOpen = AdColonyManager.ShowV4VC();

            // If the video cannot be shown, a warning tip appears instead.
            if (!isOpen)
            {
                U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(335));
            }
        }
        else if (item_id == 5)
        {
            TapjoyManager.ShowOfferWall();
        }
    }
}

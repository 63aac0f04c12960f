/*
 * Popup offering two ways to get past a full build queue: buy another queue, or finish the
 * building at once for diamonds. OpenWindow spawns it from a prefab at the current UI depth.
 * InitialData must then be called to store the building's ids and level and fill in both prices.
 * Each purchase handler sends its request through BuildingManager, then destroys the window and
 * gives its depth back.
 */
using UnityEngine;

public class LackBuildQueueWin : MonoBehaviour
{
    public UIImageButton buy_queue_btn;
    public UIImageButton instant_build_btn;
    public UILabel buy_queue_price;
    public UILabel instant_build_price;
    public UILabel pop_text;

    /// <summary>
    /// Stored by InitialData so InstantBuild can send the request later; they stay zero if
    /// InitialData was never called.
    /// </summary>
    uint now_excel_id;
    uint now_level;
    uint now_auto_id;

    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }
	
    public static GameObject OpenWindow()
    {
        GameObject windowobj = U3dCmn.GetObjFromPrefab("PopWindow/LackBuildQueueWin");
        if (windowobj != null)
        {
            windowobj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
        }

        return windowobj;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }

    public void InitialData(uint excel_id, uint level, uint auto_id)
    {
        now_excel_id = excel_id;
        now_level = level;
        now_auto_id = auto_id;

        pop_text.text = U3dCmn.GetWarnErrTipFromMB(60);

        // Looks up level + 1 because the diamond price shown is for reaching the next level; e.g.
        // a level-3 building shows the level-4 entry's price.
        BuildingInfo structbuildinfo = U3dCmn.GetBuildingInfoFromMb((int)excel_id, (int)(level + 1));
        uint buildqueueprice = U3dCmn.GetBuildingQueuePrice(CommonData.player_online_info.AddBuildNum + 1);
        buy_queue_price.text = buildqueueprice.ToString();

        instant_build_price.text = structbuildinfo.DiamondPrice.ToString();
    }

    void BuyBuildQueue()
    {
        BuildingManager.instance.SureBuyBuildQueue(null);
        DismissPanel();
    }

    void InstantBuild()
    {
        BuildingManager.instance.ReqInstantBuild(now_excel_id, now_auto_id);
        DismissPanel();
    }
}

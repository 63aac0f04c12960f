/*
 * Window listing claimable free diamond rewards. Awake scales it for iPhone or iPad, and Start
 * asks FreeGemManager for reward statuses. InitialData clears the grid and walks the reward table
 * in key order, skipping entries by platform and store build. For each remaining entry it adds a
 * FreeGemItem row when the server status marks it on and fetchable. For a few entries the server
 * did not report, a common definition flag decides instead. OpenWindow takes a depth from
 * CommonData and DismissPanel releases it.
 */
using UnityEngine;
using System.Collections;

public class FreeGemWin : MonoBehaviour
{
    public GameObject reward_item;
    public UIDraggablePanel reward_panel;
    public UIGrid reward_grid;
    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start()
    {
        FreeGemManager.Instance.ReqFreeGemData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("FreeGem/FreeGemWin");
        if (obj != null)
        {
            // DismissPanel hands this same z back to CommonData.SubDepth, so the window's z is
            // what ties the two calls together.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }
    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(this.gameObject);
    }

    public void InitialData()
    {
        // Sorting the keys fixes the row order. Rows are named from the loop index i, so skipped
        // entries leave gaps in the names, e.g. item00 then item02.
        ArrayList rank_keys = new ArrayList(CommonMB.FreeGemInfo_Map.Keys);
        rank_keys.Sort();
        // Old rows are removed first because InitialData runs again after every claim.
        U3dCmn.DeleteChildObj(reward_grid.gameObject); 
        for (int i = 0, max = rank_keys.Count; i < max; i++)
        { 
            FreeGemInfo free_gem_info = (FreeGemInfo)CommonMB.FreeGemInfo_Map[rank_keys[i]];
            // iPhone hides IDs 1, 5, 6 and 7, Android hides 7, and Amazon store builds hide 5 and
            // 6, before any status is checked.
            if(Application.platform == RuntimePlatform.IPhonePlayer && (free_gem_info.ExcelID == 1 || free_gem_info.ExcelID == 7 || free_gem_info.ExcelID == 5 || free_gem_info.ExcelID == 6))
            {
                continue;
            }
            if (Application.platform == RuntimePlatform.Android && free_gem_info.ExcelID == 7)
            {
                continue;
            }            
            if(CommonData.VERSION == CMNCMD.VERSION_TYPE.AMAZON_STORE && (free_gem_info.ExcelID == 5 || free_gem_info.ExcelID == 6))
            {
                continue;
            }
            // A server status wins over the fallback branches below. An entry that is reported but
            // switched off or already fetched shows nothing.
            if(FreeGemManager.Instance.FreeGemStatusMap.Contains(free_gem_info.ExcelID))
            {
                GAMECMD.FreeDiamondStatus status = (GAMECMD.FreeDiamondStatus)FreeGemManager.Instance.FreeGemStatusMap[free_gem_info.ExcelID];
                if(status.bOnOff2 == 1 && status.CanFetch4 == 1)
                {
                    GameObject obj = NGUITools.AddChild(reward_grid.gameObject, reward_item);
                    obj.name = string.Format("item{0:D2}", i);
                    obj.GetComponent<FreeGemItem>().InitialData(free_gem_info);
                }                
            }
            else if(free_gem_info.ExcelID == 3)
            {
                // Entry 3 with no server status is shown when either common definition 15 or 16
                // equals 1.
                int is_tencent = U3dCmn.GetCmnDefNum(15); 
                int is_qq = U3dCmn.GetCmnDefNum(16);
                if(is_tencent == 1 || is_qq == 1)
                {
                    GameObject obj = NGUITools.AddChild(reward_grid.gameObject, reward_item);
                    obj.name = string.Format("item{0:D2}", i);
                    obj.GetComponent<FreeGemItem>().InitialData(free_gem_info);
                }                
            }
            else if(free_gem_info.ExcelID == 5)
            {
                // Entry 5 with no server status depends on common definition 17 equalling 1.
                int is_apple_japan = U3dCmn.GetCmnDefNum(17);
                if (is_apple_japan == 1)
                {
                    GameObject obj = NGUITools.AddChild(reward_grid.gameObject, reward_item);
                    obj.name = string.Format("item{0:D2}", i);
                    obj.GetComponent<FreeGemItem>().InitialData(free_gem_info);
                }
            }
            else if(free_gem_info.ExcelID == 6)
            {
                // Entry 6 is also dropped on Google Play builds, then passes the same definition
                // 17 check as entry 5.
                if(CommonData.VERSION == CMNCMD.VERSION_TYPE.GOOGLE_PLAY)
                {
                    continue;
                }
                int is_apple_japan = U3dCmn.GetCmnDefNum(17);
                if (is_apple_japan == 1)
                {
                    GameObject obj = NGUITools.AddChild(reward_grid.gameObject, reward_item);
                    obj.name = string.Format("item{0:D2}", i);
                    obj.GetComponent<FreeGemItem>().InitialData(free_gem_info);
                }
            }
        }
        // Reposition is called once after all rows are added, to lay out the grid.
        reward_grid.Reposition();
    }
}

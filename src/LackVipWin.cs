/*
 * Popup showing caller-supplied text, with buttons that open the VIP info window or the recharge
 * window. OpenWindow spawns it from a prefab at the current UI depth, and DismissPanel returns
 * that depth before destroying it, so the two calls stay paired.
 */
using UnityEngine;

public class LackVipWin : MonoBehaviour
{
    public UILabel pop_text;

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
        GameObject windowobj = U3dCmn.GetObjFromPrefab("PopWindow/LackVipWin");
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

    /// <summary>
    /// Call after OpenWindow; until then the label keeps the prefab's text.
    /// </summary>
    public void InitialData(string content)
    {
        pop_text.text = content;
    }

    public void OpenVipIntro()
    {
        VIPInfoWin.OpenWindow();
    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}

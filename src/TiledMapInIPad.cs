/*
 * In Awake, sets the UI root's reference height per device and shifts the top and bottom bars. On
 * iPad the height becomes 360 and the bars move 20 units apart, top up and bottom down. On iPhone
 * the height is 320, and on iPhone 5 or Android phones both bars move right by the same offset.
 */
using UnityEngine;

public class TiledMapInIPad : MonoBehaviour {

    public Transform TopBar;
    public Transform BottomBar;

	// Use this for initialization
    void Awake()
    {
        float iPadBarYAdj = 0;  // topbar & bottombar => 20.
        float iPhoneMainPanelXAdj = 0;
        UIRoot mUIRoot = GetComponent<UIRoot>();
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            if(mUIRoot != null)
                mUIRoot.manualHeight = 320;
            if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONE5)
                iPhoneMainPanelXAdj = 44.0f;
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
                iPhoneMainPanelXAdj = DeviceUtils.offset;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            iPadBarYAdj = 20;
            if(mUIRoot != null)
                mUIRoot.manualHeight = 360;
        }

        if(TopBar != null)
            TopBar.localPosition += new Vector3(iPhoneMainPanelXAdj, iPadBarYAdj, 0);
        if(BottomBar != null)
            BottomBar.localPosition += new Vector3(iPhoneMainPanelXAdj, -iPadBarYAdj, 0); 
	}
}

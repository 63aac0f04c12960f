/*
 * Maintenance notice that slides in through its position tween; dismissing it quits the
 * application rather than only closing the window.
 */
using UnityEngine;

public class MaintainWin : MonoBehaviour
{
    public TweenPosition popwin_position;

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

    private void RevealPanel()
    {
        popwin_position.Play(true);
    }

    private void DismissPanel()
    {
        Application.Quit();
    }
}

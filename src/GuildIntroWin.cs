/*
 * Edits the guild introduction. InitialData fills the input with the current text, and SaveIntro
 * checks the text's length before passing it to GuildManager to save.
 */
using UnityEngine;

public class GuildIntroWin : MonoBehaviour
{
    public UIInput content_input;

    // Use this for initialization
    void Awake()
    {
        // Uses the same device-based scaling as the other guild windows; other device types keep
        // the prefab's scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

    public static GameObject OpenWindow()
    {
        GameObject res_obj = U3dCmn.GetObjFromPrefab("Guild/GuildIntroWin");
        if (res_obj != null)
        {
            res_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return res_obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }

    public void InitialData(string content)
    {
        content_input.text = content;
    }

    void SaveIntro()
    {
        string new_content = content_input.text;
        // Only text from 1 to 1024 characters is sent. Empty or longer text shows a warning and
        // returns without saving.
        if (new_content.Length < 1)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(107));
            return;
        }

        if (new_content.Length > 1024)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(110));
            return;
        }

        GuildManager.instance.SaveGuildIntro(new_content);
    }
}

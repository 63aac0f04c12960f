/*
 * Window for writing a GM or guild mail: OpenWindow builds it from a prefab at a depth from
 * CommonData, SendMailMessage passes the input text to MessageManager by mail_type, and
 * DismissPanel gives that depth back before destroying the window.
 */
using UnityEngine;

public class WriteSpecialMessageWin : MonoBehaviour
{
    public enum SpecialMailType
    {
        GM = 1,
        GUILD = 2
    }

    public UIInput title_input;
    public UIInput content_input;
    public ulong char_id;
    public SpecialMailType mail_type;

    public ulong guild_id;

    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
            transform.localScale = CommonData.iphonescale;
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
            transform.localScale = CommonData.ipadscale;
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Message/WriteSpecialMessageWin");
        // When the prefab cannot be loaded, null is returned, which callers must check.
        if (obj != null)
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());

        return obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(this.gameObject);
    }

    void OnSubmit()
    {
    }

    void SendMailMessage()
    {
        // GM mail sends only the content, and any other mail_type value sends nothing.
        if (mail_type == SpecialMailType.GM)
            MessageManager.instance.SendGMMail(content_input.text);
        else if (mail_type == SpecialMailType.GUILD)
            MessageManager.instance.SendGuildMail(title_input.text, content_input.text);
    }
}

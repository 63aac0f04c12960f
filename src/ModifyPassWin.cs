/*
 * Lets a logged-in player change their account password. NewPassInputCheck and
 * ConfirmPassInputCheck wipe a field whose text fails U3dCmn.CheckPassFormat and show its hint
 * object, and the matching Input methods hide that hint again. ModifyPass checks that the new
 * fields match and that an old password is given, then sends MD5 hashes of both under the current
 * account name. ModifyPassRst reads the reply buffer, and on success stores the new hash in
 * CommonData and PlayerPrefs and closes the window.
 */
using UnityEngine;
using GAMECMD;

public class ModifyPassWin : MonoBehaviour
{
    public UIInput new_pass;

    public UIInput confirm_pass;

    public UIInput old_pass;

    public GameObject describe_pass_new;

    public GameObject describe_pass_confirm;
    
    public ModifyPassWin()
    {
    }

    /// <summary>
    /// Only iPhone and iPad get a fixed scale from CommonData; any other device type keeps the
    /// prefab's own scale.
    /// </summary>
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

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Builds the window from the Setting/ModifyPassWin prefab at z taken from
    /// CommonData.GetDepth(); a null from GetObjFromPrefab is returned as is.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Setting/ModifyPassWin");

        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return obj;
    }


    /// <summary>
    /// Hands the z it got from GetDepth in OpenWindow back to SubDepth before destroying the
    /// object, so each open is paired with a close.
    /// </summary>
    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }



    void NewPassInput()
    {
        describe_pass_new.SetActive(false);
    }

    /// <summary>
    /// An empty field shows the hint; a non-empty one hides it, then if the format check fails the
    /// text is wiped and the hint shown again, so a rejected password does not stay in the field.
    /// </summary>
    void NewPassInputCheck()
    {
        if (new_pass.text.Length > 0)
        {
            describe_pass_new.SetActive(false);

            if (!U3dCmn.CheckPassFormat(new_pass.text))
            {
                new_pass.text = string.Empty;
                describe_pass_new.SetActive(true);
            }
        }
        else
        {
            describe_pass_new.SetActive(true);
        }
    }


    void ConfirmPassInput()
    {
        describe_pass_confirm.SetActive(false);
    }

    void ConfirmPassInputCheck()
    {
        if (confirm_pass.text.Length > 0)
        {
            describe_pass_confirm.SetActive(false);

            if (!U3dCmn.CheckPassFormat(confirm_pass.text))
            {
                confirm_pass.text = string.Empty;
                describe_pass_confirm.SetActive(true);
            }
        }
        else
        {
            describe_pass_confirm.SetActive(true);
        }
    }


    void ModifyPass()
    {
        // If either new password fails the format check, nothing is sent and no warning appears.
        if (U3dCmn.CheckPassFormat(new_pass.text) && U3dCmn.CheckPassFormat(confirm_pass.text))
        {
            if (new_pass.text != confirm_pass.text)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(18));
                return;
            }

            if (old_pass.text.Length <= 0)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(20));
                return;
            }

            MD5 md5 = new MD5();

            CTS_GAMECMD_REGISTER_ACCOUNT_T reg_send_data = default(CTS_GAMECMD_REGISTER_ACCOUNT_T);

            reg_send_data.nCmd1 = (byte)CS_CMD.LOGIN_ACK;
            reg_send_data.nGameCmd2 = (uint)LOGIN_GAMECMD.MODIFY_ACCOUNT_GAMECMD;

            reg_send_data.szAccount4 = DataConvert.StrToBytes(CommonData.player_online_info.AccountName);
            // Passwords go out as the MD5 string of their bytes, and each length field is the byte
            // count of that hashed string, not of the typed text.
            reg_send_data.szPass6 = DataConvert.StrToBytes(md5.CalcMD5String(DataConvert.StrToBytes(new_pass.text)));
            reg_send_data.nPassLen5 = reg_send_data.szPass6.Length;

            reg_send_data.szOldPass8 = DataConvert.StrToBytes(md5.CalcMD5String(DataConvert.StrToBytes(old_pass.text)));
            reg_send_data.nOldPassLen7 = reg_send_data.szOldPass8.Length;

            TcpMsger.SendLogicData(reg_send_data);

            LoadingManager.instance.AddLoadingCmd((uint)LOGIN_GAMECMD.MODIFY_ACCOUNT_GAMECMD);
        }
    }


    void ModifyPassRst(byte[] buff)
    {
        STC_GAMECMD_REGISTER_ACCOUNT_T reg_rst = DataConvert.ByteToStruct<STC_GAMECMD_REGISTER_ACCOUNT_T>(buff);

        // Zero means success; a password-error code reuses tip 20, the same one shown for an empty
        // old password; any other code does nothing and leaves the window open.
        if (reg_rst.nRst1 == 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(22));

            MD5 md5 = new MD5();
            CommonData.player_online_info.AccountPass = md5.CalcMD5String(DataConvert.StrToBytes(new_pass.text));

            PlayerPrefs.SetString("AccountName", CommonData.player_online_info.AccountName);
            PlayerPrefs.SetString("AccountPass", CommonData.player_online_info.AccountPass);

            DismissPanel();
        }
        else if (reg_rst.nRst1 == (int)REGACC_RST.REGACC_RST_PASSERR)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(20));
        }
    }
}

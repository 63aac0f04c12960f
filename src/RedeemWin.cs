/*
 * Window where the player enters a redeem code: ReqRedeem sends the code as plain bytes, and
 * ReqRedeemRst turns the reply's result code into a message, closing the window only on success.
 * Like the other setting windows, it is scaled for iPhone or iPad, opened at a CommonData depth
 * and gives that depth back when dismissed.
 */
using UnityEngine;
using GAMECMD;

public class RedeemWin : MonoBehaviour
{
    public UIInput code_input;

    public RedeemWin()
    {
    }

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


    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Setting/RedeemWin");

        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return obj;
    }


    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }



    public void ReqRedeem()
    {
       // An empty code is not sent; tip 355 is shown instead.
       if(code_input.text.Length > 0)
       {
            string card_password = code_input.text;

            CTS_GAMECMD_USE_CARD_T send_data;

            send_data.nCmd1 = (byte)CS_CMD.LOGIN_ACK;
            send_data.nGameCmd2 = (uint)LOGIN_GAMECMD.REQ_REDEEM;
            // Unlike the password windows, the code is sent as typed, without hashing.
            send_data.szCard4 = DataConvert.StrToBytes(card_password);

            TcpMsger.SendLogicData(send_data);

            LoadingManager.instance.AddLoadingCmd((uint)LOGIN_GAMECMD.REQ_REDEEM);
        }
        else
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(355));
        }
    }

    public void ReqRedeemRst(byte[] buff)
    {
        STC_GAMECMD_USE_CARD_T use_card_rst = DataConvert.ByteToStruct<STC_GAMECMD_USE_CARD_T>(buff);

        // On success the input is cleared and the window destroyed before prompt 358 appears; the
        // two limit codes share tip 359, a missing card gets 357, and every other code falls back
        // to 356.
        if (use_card_rst.nRst1 == 0)
        {
            code_input.text = string.Empty;

            DismissPanel();

            U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(358));
        }
        else if(use_card_rst.nRst1 == (int)USEEXI_CARD_RST.USEEXI_CARD_LIMIT_20 || use_card_rst.nRst1 == (int)USEEXI_CARD_RST.USEEXI_CARD_LIMIT_21)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(359));
        }
        else if (use_card_rst.nRst1 == (int)USEEXI_CARD_RST.USEEXI_CARD_ERRNOEXI_10)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(357));
        }
        else
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(356));
        }
    }
}

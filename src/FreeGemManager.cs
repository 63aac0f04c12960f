/*
 * Keeps the client's view of free diamond rewards. ReqFreeGemData and ReqClaimFreeGem each send a
 * request command and register the same command code with LoadingManager, and the matching Rst
 * methods decode the server's reply. The status reply rebuilds FreeGemStatusMap keyed by excel ID
 * and, on iPhone, shows or hides the building's free gem button. The claim reply credits the
 * diamonds and clears that entry's fetch flag. Both replies then message FreeGemWin to run
 * InitialData, which reads FreeGemStatusMap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
using CMNCMD;
using System;

public class FreeGemManager : MonoBehaviour
{
    
    //instance
    private static FreeGemManager _instance;
    /// <summary>
    /// Maps each reward's nExcelID1 to its FreeDiamondStatus. It is replaced wholesale on each
    /// status reply and patched one entry at a time on each claim.
    /// </summary>
    public Hashtable FreeGemStatusMap = new Hashtable();
    //contructor
    private FreeGemManager()
    {
    }

    static FreeGemManager()
    {
        _instance = new FreeGemManager();
    }

    public static FreeGemManager Instance
    {
        get
        {
            return _instance;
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

    #region 每日免费

    /// <summary>
    /// 发消息请求免费数据
    /// </summary>
    public void ReqFreeGemData()
    {
        CTS_GAMECMD_GET_FREE_DIAMOND_STATUS_T req;
        req.nCmd1 = 6;
        req.nGameCmd2 = 23001u;
        TcpMsger.SendLogicData<CTS_GAMECMD_GET_FREE_DIAMOND_STATUS_T>(req);
        LoadingManager.instance.AddLoadingCmd(23001);
    }

    /// <summary>
    /// 收到请求免费数据
    /// </summary>
    /// <param name="buff"></param>
    public void ReqFreeGemDataRst(byte[] buff)
    {
        STC_GAMECMD_GET_FREE_DIAMOND_STATUS_T stc = DataConvert.ByteToStruct<STC_GAMECMD_GET_FREE_DIAMOND_STATUS_T>(buff);
        if (stc.nRst1 == 0)
        {
            // The reply is a fixed header followed by nNum2 packed FreeDiamondStatus records, so
            // the header's size is the offset where the array starts. For example, a 40-byte
            // buffer with an 8-byte header leaves 32 bytes for the records.
            int struct_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_FREE_DIAMOND_STATUS_T>();
            int data_size = buff.Length - struct_size;
            byte[] data_buff = new byte[data_size];
            Array.Copy(buff, struct_size, data_buff, 0, data_size);
            FreeDiamondStatus[] info = DataConvert.ByteToStructArray<FreeDiamondStatus>(data_buff, stc.nNum2);
            FreeGemStatusMap.Clear();
            bool gotGemAvaiable = false;
            for (int i = 0; i < info.Length; i++)
            {
                // Hashtable.Add throws on a key that is already present, so two records with the
                // same excel ID in one reply would end the loop there.
                FreeGemStatusMap.Add(info[i].nExcelID1, info[i]);
                // The button counts as available only when the entry with excel ID 2 is both
                // switched on and fetchable.
                if (info[i].nExcelID1 == 2 && info[i].bOnOff2 == 1 && info[i].CanFetch4 == 1)
                {
                    gotGemAvaiable = true;
                }
            }
            // On other platforms the button's state is left as it was.
            if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                if(!gotGemAvaiable)
                {
                    BuildingManager.instance.FreeGemBtn.SetActive(false);
                }
                else
                {
                    BuildingManager.instance.FreeGemBtn.SetActive(true);
                }
            }
            U3dCmn.SendMessage("FreeGem/FreeGemWin", "InitialData", null);
        }
    }



    /// <summary>
    /// 发送请求领取钻石类型
    /// </summary>
    /// <param name="excel_id"></param>
    public void ReqClaimFreeGem(uint excel_id)
    {
        CTS_GAMECMD_FETCH_FREE_DIAMOND_T req;
        req.nCmd1 = 6;
        req.nGameCmd2 = 23002u;
        req.nExcelID3 = excel_id;
        TcpMsger.SendLogicData<CTS_GAMECMD_FETCH_FREE_DIAMOND_T>(req);
        LoadingManager.instance.AddLoadingCmd(23002);
    }

    /// <summary>
    /// 请求领取钻石返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqClaimFreeGemRst(byte[] buff)
    {
        STC_GAMECMD_FETCH_FREE_DIAMOND_T stc = DataConvert.ByteToStruct<STC_GAMECMD_FETCH_FREE_DIAMOND_T>(buff);
        if (stc.nRst1 == 0)
        {            
            PlayerInfoManager.instance.AddDiamonds(stc.nDiamond3);

            // Only an entry already present from a status reply is updated. A claim for an unknown
            // ID still credits diamonds.
            if(FreeGemStatusMap.Contains(stc.nExcelID2))
            {
                FreeDiamondStatus tempGem = (FreeDiamondStatus)FreeGemStatusMap[stc.nExcelID2];
                tempGem.CanFetch4 = 0;
                // Writing the changed value back keeps the map that FreeGemWin reads in step with
                // the claim, so the claimed row drops out on refresh.
                FreeGemStatusMap[stc.nExcelID2] = tempGem;
            }
            U3dCmn.SendMessage("FreeGem/FreeGemWin", "InitialData", null);
            // Tip 334 receives the credited diamond amount as its first argument.
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(334), stc.nDiamond3)); 
        }        
    }

    #endregion
}
